// Stand-in for the Unity player loop: the frame loop that the console host and the tests drive in
// fixed game-time frames, message dispatch by name, coroutines, Invoke, end-of-frame Destroy, the
// back key, OnApplicationPause, and the settings (save folder, server address).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Headless
{
	public static class Host
	{
		/// <summary>
		/// Every Step advances game time by exactly 1/60 s, so timings here depend only on frame
		/// counts; Unity's frame time follows the real time each frame takes.
		/// </summary>
		public const float FrameTime = 1f / 60f;

		static readonly List<GameObject> sObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		static readonly List<Object> sDestroyQueue = new List<Object>();
		static readonly List<Coroutine> sEndOfFrame = new List<Coroutine>();
		static readonly Dictionary<(Type, string, int), MethodInfo> sMethods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static float time;
		internal static int frameCount;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> sKeysNext = new HashSet<KeyCode>();

		/// <summary>What Debug printed, in order; tests read it.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>Called after Reset so that stand-ins can clear what they keep.</summary>
		public static event Action OnReset;

		/// <summary>Folder of the PlayerPrefs file (setting GAME_SAVE_DIR).</summary>
		public static string SaveFolder = Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? System.IO.Path.Combine(Environment.CurrentDirectory, "save");
		/// <summary>host:port of the servers stand-in that the code's hosts are pointed at (setting GAME_SERVER).</summary>
		public static string ServerAddress = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "127.0.0.1:5080";

		internal class Invocation
		{
			public string method;
			public float due, rate;
		}

		// ---------- frames ----------
		public static void Step()
		{
			time += FrameTime;
			frameCount++;
			keysDown.Clear();
			keysDown.UnionWith(sKeysNext);
			sKeysNext.Clear();

			foreach (var mb in sBehaviours.ToList())
				if (!mb.started && mb.awoken && Alive(mb) && mb.isActiveAndEnabled)
				{
					mb.started = true;
					Send(mb, "Start");
				}

			foreach (var mb in Running()) Send(mb, "Update");

			foreach (var mb in sBehaviours.ToList())
				foreach (var inv in mb.invokes.ToList())
				{
					if (inv.due > time + 1e-4f || !Alive(mb)) continue;
					if (inv.rate < 0) mb.invokes.Remove(inv); else inv.due += Math.Max(inv.rate, FrameTime);
					var m = FindMethod(mb.GetType(), inv.method, 0);
					try { m.Invoke(mb, null); } catch (TargetInvocationException ex) { LogException(ex.InnerException); }
				}

			foreach (var mb in sBehaviours.ToList())
				foreach (var co in mb.coroutines.ToList())
				{
					if (co.done || co.yieldFrame >= frameCount || !Alive(mb)) continue;
					object w = co.waitingOn;
					if (w is WaitForEndOfFrame) continue;
					// Here WaitForSeconds is measured in these fixed steps, so a coroutine resumes
					// on the first Step whose time reaches the target: 0.1 s yields wait 6 frames,
					// since 0.1 / (1/60) is 6.
					if (w is WaitForSeconds && time + 1e-4f < co.resumeTime) continue;
					if (w is WWW www && !www.isDone) continue;
					if (w is Coroutine inner && !inner.done) continue;
					RunCoroutine(co);
				}

			foreach (var mb in Running()) Send(mb, "LateUpdate");

			foreach (var co in sEndOfFrame.ToList())
			{
				sEndOfFrame.Remove(co);
				if (!co.done && Alive(co.owner)) RunCoroutine(co);
			}

			FlushDestroy();
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-3);
			for (int i = 0; i < frames; i++) Step();
		}

		public static void PressKey(KeyCode key) { sKeysNext.Add(key); }

		public static void Pause(bool paused)
		{
			foreach (var mb in Running()) Send(mb, "OnApplicationPause", paused);
		}

		/// <summary>Destroys every object and forgets the game's state kept in static events and object caches, as a new launch would.</summary>
		public static void Reset(string saveFolder = null)
		{
			foreach (var go in sObjects.ToList()) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
			sObjects.Clear(); sBehaviours.Clear(); sDestroyQueue.Clear(); sEndOfFrame.Clear();
			keysDown.Clear(); sKeysNext.Clear(); Log.Clear();
			time = 0; frameCount = 0;
			if (saveFolder != null) SaveFolder = saveFolder;
			PlayerPrefs.Reload();
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && !IsFramework(a)))
				foreach (var t in SafeTypes(asm).Where(t => !t.ContainsGenericParameters))
					foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
						if (!f.IsLiteral && !f.IsInitOnly && (typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(Object).IsAssignableFrom(f.FieldType)) && f.DeclaringType != typeof(Host))
							f.SetValue(null, null);
			OnReset?.Invoke();
		}

		static bool IsFramework(Assembly a)
		{
			string n = a.GetName().Name;
			return n.StartsWith("System") || n.StartsWith("Microsoft") || n.StartsWith("xunit") || n == "mscorlib" || n == "netstandard" || n.StartsWith("testhost");
		}

		static IEnumerable<Type> SafeTypes(Assembly a)
		{
			try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
		}

		// ---------- objects ----------
		internal static void Register(GameObject go) { sObjects.Add(go); }

		/// <summary>Active components of a type, oldest first.</summary>
		public static IEnumerable<Component> ActiveComponents(Type type)
		{
			return sObjects.Where(o => !o.destroyed && o.activeInHierarchy)
				.SelectMany(o => o.components).Where(c => !c.destroyed && type.IsInstanceOfType(c))
				.OrderBy(c => c.id).ToList();
		}

		/// <summary>An active object named so, or whose path ends with the given path, under `under` when given: the oldest, or the newest.</summary>
		public static GameObject FindInScene(GameObject under, string path, bool newest = false)
		{
			string suffix = "/" + path.Trim('/');
			var found = sObjects.Where(o => !o.destroyed && o.activeInHierarchy)
				.Where(o => ("/" + o.transform.Path()).EndsWith(suffix))
				.Where(o => under == null || IsUnder(o.transform, under.transform));
			return newest ? found.LastOrDefault() : found.FirstOrDefault();
		}

		public static bool IsUnder(Transform t, Transform root)
		{
			for (; t != null; t = t.parentT) if (t == root) return true;
			return false;
		}

		/// <summary>Places blank scene objects along a path under `under` (or at the root) and returns the last.</summary>
		public static GameObject PlaceBlank(GameObject under, string path)
		{
			Transform t = under == null ? null : under.transform;
			GameObject go = null;
			foreach (string part in path.Trim('/').Split('/'))
			{
				Transform next = t == null ? null : t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
				go = next != null ? next.gameObject : t != null ? Placeholders.BlankChild(t, part) : new GameObject(part) { placeholder = true };
				t = go.transform;
			}
			return go;
		}

		static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.owner != null && !mb.owner.destroyed; }

		static IEnumerable<MonoBehaviour> Running()
		{
			return sBehaviours.Where(mb => mb.started && Alive(mb) && mb.isActiveAndEnabled).ToList();
		}

		internal static void ComponentAdded(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			sBehaviours.Add(mb);
			if (c.owner.activeInHierarchy) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
			if (mb.enabled && Alive(mb) && mb.owner.activeInHierarchy) Send(mb, "OnEnable");
		}

		/// <summary>Awake and OnEnable for the scripts under go; with onlyNew, only those not yet awake.</summary>
		internal static void SendEnable(GameObject go, bool onlyNew = false)
		{
			foreach (var t in go.transform.SelfAndDescendants())
			{
				if (!t.gameObject.activeInHierarchy) continue;
				foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
					if (!mb.destroyed && !(onlyNew && mb.awoken)) Wake(mb);
			}
		}

		internal static void SendDisable(GameObject go)
		{
			foreach (var t in go.transform.SelfAndDescendants())
			{
				if (!t.gameObject.activeInHierarchy) continue;
				foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
				{
					if (mb.destroyed || !mb.awoken) continue;
					if (mb.enabled) Send(mb, "OnDisable");
					mb.StopAllCoroutines();
				}
			}
		}

		internal static void QueueDestroy(Object obj) { if (!sDestroyQueue.Contains(obj)) sDestroyQueue.Add(obj); }

		internal static void FlushDestroy()
		{
			while (sDestroyQueue.Count > 0)
			{
				var obj = sDestroyQueue[0];
				sDestroyQueue.RemoveAt(0);
				if (obj.destroyed) continue;
				if (obj is GameObject go) DestroyObject(go);
				else if (obj is Transform tr) DestroyObject(tr.gameObject);
				else if (obj is Component c) DestroyComponent(c);
				else obj.destroyed = true;
			}
		}

		static void DestroyObject(GameObject go)
		{
			if (go.activeInHierarchy) SendDisable(go);
			foreach (var t in go.transform.SelfAndDescendants().Reverse())
			{
				foreach (var c in t.gameObject.components.ToList())
				{
					if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
					c.destroyed = true;
				}
				t.gameObject.destroyed = true;
				sObjects.Remove(t.gameObject);
			}
			if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
			sBehaviours.RemoveAll(b => b.destroyed);
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb.awoken && mb.enabled && mb.owner.activeInHierarchy) Send(mb, "OnDisable");
				if (mb.awoken) Send(mb, "OnDestroy");
				sBehaviours.Remove(mb);
			}
			c.destroyed = true;
			c.owner.components.Remove(c);
		}

		// ---------- messages ----------
		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			var key = (type, name, argCount);
			if (sMethods.TryGetValue(key, out var found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition);
			sMethods[key] = found;
			return found;
		}

		internal static void Send(MonoBehaviour mb, string message, params object[] args)
		{
			var m = FindMethod(mb.GetType(), message, args.Length);
			if (m == null) return;
			try
			{
				object r = m.Invoke(mb, args.Length == 0 ? null : args);
				if (r is IEnumerator e) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { LogException(ex.InnerException); }
		}

		internal static void LogException(Exception ex)
		{
			// Only the exception type, message and first stack-trace line are written in this
			// stub; Unity's Debug.LogException logs the full stack trace.
			string where = ex.StackTrace?.Split('\n').FirstOrDefault()?.Trim() ?? "";
			Debug.Write(ex.GetType().Name + ": " + ex.Message + " " + where);
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float rate)
		{
			if (FindMethod(mb.GetType(), method, 0) == null)
			{
				Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
				return;
			}
			mb.invokes.Add(new Invocation { method = method, due = time + delay, rate = rate });
		}

		// ---------- coroutines ----------
		internal static void RunCoroutine(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { LogException(ex); co.Stop(); return; }
				if (co.done) return;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { co.Stop(); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested && !(y is WWW)) { co.stack.Push(nested); continue; }
				co.waitingOn = y;
				co.yieldFrame = frameCount;
				if (y is WaitForSeconds w) co.resumeTime = time + w.seconds;
				if (y is WaitForEndOfFrame) sEndOfFrame.Add(co);
				return;
			}
		}
	}
}
