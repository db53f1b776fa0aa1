// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// scene membership, activation with its messages, components, tags, SendMessage and Instantiate.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Objects live in Engine's lists, and Instantiate copies a tree by building new components and
	/// setting their fields by reflection where Unity uses its serializer, so a clone can differ
	/// from Unity's as noted at Instantiate and CopyFieldsTo.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj) Engine.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component).gameObject;
			go.transform.root.gameObject.persistent = true;
		}

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be passed here: a component fails this cast with
			// InvalidCastException, while Unity clones the component's whole object and returns
			// the copied component.
			GameObject source = (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = source.CloneTree(null, map);
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) ((Component)pair.Key).CopyFieldsTo((Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.Activate();
			return copy;
		}

	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool persistent;
		bool active = true;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		internal T Attach<T>(T c) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = Attach(new T());
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && activeInHierarchy) b.Wake();
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (!c.destroyed && c is T) return c as T;
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			var list = new List<T>();
			foreach (Component c in components)
				if (!c.destroyed && c is T) list.Add(c as T);
			return list.ToArray();
		}

		public void SetActive(bool value)
		{
			if (value == active) return;
			active = value;
			if (value) Activate();
			else Deactivate();
		}

		/// <summary>Runs Awake and OnEnable on every object of this tree that became active, parents first.</summary>
		internal void Activate()
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) ((MonoBehaviour)c).Wake();
			foreach (Transform child in transform) child.gameObject.Activate();
		}

		/// <summary>OnDisable, and the end of the coroutines, for every behaviour of this tree that was enabled.</summary>
		internal void Deactivate()
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) ((MonoBehaviour)c).Leave();
			foreach (Transform child in transform) child.gameObject.Deactivate();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.destroyed && b.Message(methodName, value)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// A tag that no object carries gives null in this stub whether or not it is defined, while
		/// Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag; copy.active = active;
			Transform t = transform, ct = copy.transform;
			ct.localPosition = t.localPosition; ct.localRotation = t.localRotation; ct.localScale = t.localScale;
			if (parent != null) ct.SetParent(parent, false);
			map[this] = copy; map[t] = ct;
			foreach (Component c in components)
				if (!(c is Transform) && !c.destroyed) map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (Transform child in t) child.gameObject.CloneTree(ct, map);
			return copy;
		}

		/// <summary>Removes the object and its children from the scene, after OnDisable and OnDestroy.</summary>
		internal void DestroyNow()
		{
			if (destroyed) return;
			Deactivate();
			foreach (Transform child in transform) child.gameObject.DestroyNow();
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awake) b.Message("OnDestroy");
				c.destroyed = true;
			}
			destroyed = true;
			Engine.objects.Remove(this);
			if (transform.parent != null) transform.parent.children.Remove(transform);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Camera camera { get { return gameObject.camera; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		/// <summary>
		/// Instantiate's copy: what a scene would serialize (public fields of the game's scripts, the
		/// state of the engine and plug-in components), with references into the copied tree remapped.
		/// </summary>
		internal void CopyFieldsTo(Component copy, Dictionary<Object, Object> map)
		{
			Assembly engine = typeof(Object).Assembly;
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// For the game's scripts only public fields are copied, so private fields
					// marked SerializeField keep their defaults, unlike Unity; lists, and arrays
					// of anything but Objects, are shared with the original rather than copied as
					// Unity's serializer would.
					bool stateOfEngine = t.Assembly == engine && t != typeof(MonoBehaviour);
					if (typeof(Delegate).IsAssignableFrom(f.FieldType) || !(f.IsPublic || stateOfEngine)) continue;
					f.SetValue(copy, Remap(f.GetValue(this), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o != null) return map.ContainsKey(o) ? map[o] : o;
			Array array = value as Array;
			if (array == null || !typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) return value;
			Array copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
			return copy;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (b != null) b.SendEnabled(value && gameObject.activeInHierarchy);
			}
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
