// Stand-in for the scenes and prefabs that are not written (DESIGN.md): a scene or a prefab is a root
// object named after it, carrying the script class of that name; every serialized field of such a script
// gets a blank object named after the field, and the object gets what src/Scenes.txt says it holds. Also
// Instantiate's copy of an object and its children.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Headless
{
	public static class Placeholders
	{
		/// <summary>Length of every serialized array: the smallest that the scripts' fixed indexes need (Btn_Share[4]).</summary>
		public const int ArrayLength = 5;

		static readonly Dictionary<string, GameObject> sPrefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();

		/// <summary>The lines of Scenes.txt (copied beside the build): a script's field path, = or +, and the values.</summary>
		static readonly List<(string[] path, char op, string[] values)> sContent = new List<(string[], char, string[])>();

		static Placeholders()
		{
			Host.OnReset += () => sPrefabs.Clear();
			string file = Path.Combine(AppContext.BaseDirectory, "Scenes.txt");
			if (!File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				int op = line.IndexOfAny(new[] { '=', '+' });
				if (op < 0 || line.TrimStart().StartsWith("#")) continue;
				sContent.Add((line.Substring(0, op).Trim().Split('.'), line[op], line.Substring(op + 1).Split((char[])null, StringSplitOptions.RemoveEmptyEntries)));
			}
		}

		/// <summary>A script class by its name, from the loaded assemblies and those they reference.</summary>
		public static Type FindType(string name)
		{
			if (sTypes.TryGetValue(name, out Type found)) return found;
			var seen = new HashSet<string>();
			var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
			while (queue.Count > 0)
			{
				Assembly a = queue.Dequeue();
				if (!seen.Add(a.FullName)) continue;
				found = a.GetType(name, false);
				if (found != null && typeof(Component).IsAssignableFrom(found)) return sTypes[name] = found;
				foreach (AssemblyName r in a.GetReferencedAssemblies())
					if (!seen.Contains(r.FullName) && !r.Name.StartsWith("System") && !r.Name.StartsWith("Microsoft"))
						try { queue.Enqueue(Assembly.Load(r)); } catch (System.IO.FileNotFoundException) { }
			}
			return null;
		}

		/// <summary>Builds a scene: an active root named after it with the script of that name, its fields filled.</summary>
		public static GameObject Scene(string name)
		{
			var root = new GameObject(name) { placeholder = true, activeSelfFlag = false };
			Type type = FindType(name);
			if (type != null) Fill(root.AddComponent(type), new HashSet<Type>());
			root.SetActive(true);
			return root;
		}

		/// <summary>A prefab loaded by Resources path: an asset object, never in the scene until Instantiate copies it.</summary>
		public static GameObject Prefab(string path, Type type)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			string key = path + "|" + type;
			if (sPrefabs.TryGetValue(key, out var cached) && cached != null) return cached;
			var root = new GameObject(name, true) { placeholder = true };
			type = type ?? FindType(name);
			if (type != null) Fill(root.AddComponent(type), new HashSet<Type>());
			return sPrefabs[key] = root;
		}

		internal static GameObject BlankChild(Transform parent, string name)
		{
			var go = new GameObject(name, parent.gameObject.asset) { placeholder = true, activeSelfFlag = false };
			go.transform.SetParent(parent);
			go.activeSelfFlag = true;
			if (go.activeInHierarchy) Host.SendEnable(go);
			return go;
		}

		internal static Component AddBlank(GameObject go, Type type)
		{
			bool active = go.activeSelfFlag;
			go.activeSelfFlag = false;
			Component c = go.AddComponent(type);
			Fill(c, new HashSet<Type>());
			go.activeSelfFlag = active;
			if (go.activeInHierarchy) Host.SendEnable(go, true);
			return c;
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0) return false;
			return f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
		}

		static IEnumerable<FieldInfo> SerializedFields(Type t)
		{
			for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsSerialized(f)) yield return f;
		}

		static bool IsScript(Type t) { return typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != typeof(Placeholders).Assembly; }

		/// <summary>
		/// Gives every empty serialized GameObject / component field (or array of them) a blank object named after it,
		/// then what Scenes.txt says this script's scene holds: "Script.field = names" (an array's length and its
		/// elements' names, or an inspector value), "Script.field.member = names" (a member of each element),
		/// "Script + scripts" and "Script.field + scripts" (the scripts that object carries).
		/// </summary>
		static void Fill(Component owner, HashSet<Type> path)
		{
			if (!path.Add(owner.GetType())) return;
			string script = owner.GetType().Name;
			foreach (FieldInfo f in SerializedFields(owner.GetType()))
			{
				string[] names = sContent.Where(c => c.op == '=' && c.path.Length == 2 && c.path[0] == script && c.path[1] == f.Name).Select(c => c.values).FirstOrDefault();
				Type ft = f.FieldType;
				if (!ft.IsArray && !Fillable(ft) && names != null) f.SetValue(owner, Convert.ChangeType(string.Join(" ", names), ft, CultureInfo.InvariantCulture));
				if (f.GetValue(owner) != null) continue;
				if (ft.IsArray && Fillable(ft.GetElementType()))
				{
					Array arr = Array.CreateInstance(ft.GetElementType(), names == null ? ArrayLength : names.Length);
					for (int i = 0; i < arr.Length; i++) arr.SetValue(Blank(owner, names == null ? f.Name + "_" + i : names[i], ft.GetElementType(), path), i);
					f.SetValue(owner, arr);
				}
				else if (Fillable(ft)) f.SetValue(owner, Blank(owner, f.Name, ft, path));
			}
			foreach (var c in sContent.Where(c => c.path[0] == script && (c.op == '+' || c.path.Length == 3)))
			{
				List<object> held = c.path.Length == 1 ? new List<object> { owner.gameObject } : Held(owner, c.path[1]);
				for (int i = 0; i < held.Count; i++)
					if (c.op == '=') ((Object)Held(held[i], c.path[2])[0]).name = c.values[i];
					else foreach (string carried in c.values) AddBlank(held[i] as GameObject ?? ((Component)held[i]).gameObject, FindType(carried));
			}
			path.Remove(owner.GetType());
		}

		/// <summary>What a field holds: its elements for an array.</summary>
		static List<object> Held(object owner, string field)
		{
			object value = owner.GetType().GetField(field).GetValue(owner);
			return value is Array arr ? arr.Cast<object>().ToList() : new List<object> { value };
		}

		static bool Fillable(Type t)
		{
			return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Component));
		}

		static object Blank(Component owner, string name, Type type, HashSet<Type> path)
		{
			var go = new GameObject(name, owner.gameObject.asset) { placeholder = true, activeSelfFlag = false };
			go.transform.SetParent(owner.transform);
			object result = go;
			if (type == typeof(Transform)) result = go.transform;
			else if (type != typeof(GameObject))
			{
				Component c = go.AddComponent(type);
				if (IsScript(type)) Fill(c, path);
				result = c;
			}
			go.activeSelfFlag = true;
			return result;
		}

		// ---------- Instantiate ----------
		internal static GameObject Clone(GameObject source)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			copy.activeSelfFlag = source.activeSelfFlag;
			if (copy.activeInHierarchy) Host.SendEnable(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { placeholder = source.placeholder, activeSelfFlag = false };
			if (parent != null) go.transform.SetParent(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(go);
				go.components.Add(copy);
				Host.ComponentAdded(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children.ToList()) CloneTree(child.gameObject, go.transform, map);
			if (parent != null) go.activeSelfFlag = source.activeSelfFlag;
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || (IsScript(t) && !IsSerialized(f))) continue;
					object v = f.GetValue(from);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
					else if (v is Array arr && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
					{
						Array a2 = (Array)arr.Clone();
						for (int i = 0; i < a2.Length; i++)
							if (a2.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) a2.SetValue(m, i);
						v = a2;
					}
					f.SetValue(to, v);
				}
		}
	}
}
