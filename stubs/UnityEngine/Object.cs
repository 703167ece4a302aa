// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// Transform): fake null for destroyed objects, Destroy at the end of the frame, the hierarchy, and the
// placeholders that stand in for the scenes and prefabs that are not written (see DESIGN.md).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Headless;

namespace UnityEngine
{
	public class Object
	{
		static long sNextId;
		internal readonly long id = ++sNextId;
		internal bool destroyed;
		string mName = "";

		public virtual string name { get { return mName; } set { mName = value ?? ""; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : (o == null && destroyed); }
		public override int GetHashCode() { return id.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			Host.QueueDestroy(obj);
		}

		public static Object FindObjectOfType(Type type)
		{
			return Host.ActiveComponents(type).FirstOrDefault();
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			if (original is GameObject go) return (T)(Object)Placeholders.Clone(go);
			if (original is Component c)
			{
				GameObject copy = Placeholders.Clone(c.gameObject);
				int index = c.gameObject.components.IndexOf(c);
				return (T)(Object)copy.components[index];
			}
			// An object that is neither a GameObject nor a Component comes back as the same
			// instance in this stub; Unity's Instantiate returns a new copy.
			return original;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool placeholder;
		internal bool asset;
		readonly Transform mTransform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool isAsset)
		{
			this.name = name;
			asset = isAsset;
			mTransform = new Transform();
			mTransform.Attach(this);
			components.Add(mTransform);
			Host.Register(this);
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || asset) return false;
				for (Transform t = mTransform; t != null; t = t.parentT)
					if (!t.gameObject.activeSelfFlag) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			if (!value)
			{
				bool wasActive = activeInHierarchy;
				if (wasActive) Host.SendDisable(this);
				activeSelfFlag = false;
			}
			else
			{
				activeSelfFlag = true;
				if (activeInHierarchy) Host.SendEnable(this);
			}
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			Host.ComponentAdded(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			// On a placeholder object a missing concrete component is created blank and returned
			// in this stub, where Unity returns null.
			if (placeholder && !type.IsAbstract && typeof(Component).IsAssignableFrom(type) && type != typeof(Transform))
				return Placeholders.AddBlank(this, type);
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public static GameObject Find(string name) { return Host.FindInScene(null, name); }
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal virtual void Attach(GameObject go) { owner = go; }

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner == null ? null : owner.transform; } }
		public override string name { get { return owner == null ? base.name : owner.name; } set { if (owner == null) base.name = value; else owner.name = value; } }

		public Component GetComponent(Type type) { return owner == null ? null : owner.GetComponent(type); }
		public T GetComponent<T>() { return owner == null ? default(T) : owner.GetComponent<T>(); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;
		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				if (this is MonoBehaviour mb && owner != null && owner.activeInHierarchy && mb.awoken)
					Host.Send(mb, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return mEnabled && owner != null && owner.activeInHierarchy; } }
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 position
		{
			// The world position here is only the sum of local positions up the hierarchy,
			// ignoring every parent's scale and rotation, which Unity applies.
			get { Vector3 p = localPosition; for (Transform t = parentT; t != null; t = t.parentT) p = p + t.localPosition; return p; }
		}

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform newParent) { SetParent(newParent, true); }
		/// <summary>
		/// worldPositionStays is ignored in this stub: localPosition never changes, whereas Unity
		/// with true adjusts it so the world position is kept.
		/// </summary>
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			bool wasActive = gameObject.activeInHierarchy;
			bool isActive = gameObject.activeSelf && (newParent == null || newParent.gameObject.activeInHierarchy);
			if (wasActive && !isActive) Host.SendDisable(gameObject);
			if (parentT != null) parentT.children.Remove(this);
			parentT = newParent;
			if (newParent != null) newParent.children.Add(this);
			if (!wasActive && isActive) Host.SendEnable(gameObject);
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
				if (next == null)
				{
					// Under a placeholder a missing child is created blank in this stub; Unity's
					// Transform.Find returns null.
					if (!t.gameObject.placeholder) return null;
					next = Placeholders.BlankChild(t, part).transform;
				}
				t = next;
			}
			return t;
		}

		internal IEnumerable<Transform> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform c in children.ToList())
				foreach (Transform d in c.SelfAndDescendants()) yield return d;
		}

		internal string Path() { return parentT == null ? name : parentT.Path() + "/" + name; }
	}
}
