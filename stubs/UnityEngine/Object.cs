// Stand-in for Unity 3's UnityEngine: Object, GameObject, Component, Transform, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public class Object
	{
		static int nextId = 1;
		string objName = "";
		internal int id = nextId++;
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }
		internal static int NewId() { return nextId++; }

		// A destroyed object (or a null reference) counts as false and compares equal to null, as in Unity.
		public static implicit operator bool(Object o) { return !IsNull(o); }
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return id; }

		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The thing you want to instantiate is null.");
			// Only GameObjects can be copied: any other Object fails this cast. Unity's
			// Instantiate also copies a component (with its object) or an asset.
			return Cloner.Clone((GameObject)original);
		}

		// Removed at the end of the current frame (see Engine.Frame).
		public static void Destroy(GameObject obj)
		{
			// Takes whole GameObjects only. Unity's Destroy also removes a single component and
			// accepts a delay.
			if (!IsNull(obj)) Engine.toDestroy.Add(obj);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		readonly Transform trans;
		bool selfActive = true;
		string objName;

		public string tag = "Untagged";
		// Not part of Unity: a prefab (like a Unity asset) is not in the scene - nothing finds it, it gets no messages and
		// no physics - but Instantiate makes ordinary scene objects from it. Its children count as prefab parts too.
		public bool isPrefab;

		public GameObject(string name)
		{
			objName = name;
			trans = new Transform();
			trans.go = this;
			components.Add(trans);
			Engine.objects.Add(this);
		}

		public override string name { get { return objName; } set { objName = value; } }
		public Transform transform { get { return trans; } }

		// Unity 3: setting active affects this object only; an object counts as active in the scene when it and all its
		// parents are active (and it is not part of a prefab).
		public bool active
		{
			get { return selfActive; }
			set { selfActive = value; }
		}
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed) return false;
				for (Transform t = trans; t != null; t = t.parent)
					if (!t.go.selfActive || t.go.isPrefab) return false;
				return true;
			}
		}

		public T AddComponent<T>() where T : Component
		{
			T c = Activator.CreateInstance<T>();
			c.go = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components) if (c is T && !c.destroyed) return (T)c;
			return null;
		}
		// Self first, then the children (depth first); only objects active in the scene.
		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var list = new List<T>();
			CollectInChildren(this, list);
			return list.ToArray();
		}
		static void CollectInChildren<T>(GameObject go, List<T> list) where T : Component
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components) if (c is T && !c.destroyed) list.Add((T)c);
			foreach (Transform child in go.trans.children) CollectInChildren(child.go, list);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		// Messages reach every MonoBehaviour of the object, enabled or not, active or not (the game resets and reactivates
		// inactive objects this way).
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Messages.Send(this, methodName, value, false) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, object value)
		{
			if (!Broadcast(this, methodName, value)) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		static bool Broadcast(GameObject go, string methodName, object value)
		{
			bool any = Messages.Send(go, methodName, value, false);
			foreach (Transform child in go.trans.children.ToArray()) any |= Broadcast(child.go, methodName, value);
			return any;
		}

		// Only objects active in the scene are found.
		public static GameObject Find(string name)
		{
			// Matches the name only. Unity's Find also takes a path such as "Parent/Child".
			foreach (GameObject go in Engine.objects)
				if (go.objName == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null here, and an empty array in
			// FindGameObjectsWithTag. Unity throws for an undefined tag.
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public override string name { get { return go == null ? "" : go.name; } set { if (go != null) go.name = value; } }
		/// <summary>
		/// Read-only here. Unity's Component.tag can also be set.
		/// </summary>
		public string tag { get { return go.tag; } }

		public Rigidbody rigidbody { get { return go.GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
		public Collider collider { get { return go.GetComponent<Collider>(); } }
		public Animation animation { get { return go.GetComponent<Animation>(); } }
		public AudioSource audio { get { return go.GetComponent<AudioSource>(); } }
		public ParticleEmitter particleEmitter { get { return go.GetComponent<ParticleEmitter>(); } }
		public ConstantForce constantForce { get { return go.GetComponent<ConstantForce>(); } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }

		public void BroadcastMessage(string methodName, object value) { go.BroadcastMessage(methodName, value); }

		// Called on the copy made by Instantiate, before references are remapped: deep-copy private engine state here.
		internal virtual void OnCloned() { }
	}

	// Positions: world = parent's world position + localPosition (the parent's rotation and scale are ignored).
	// Rotation is kept per transform as set (no hierarchy). localScale is the object's own scale; colliders use it
	// (parents' scales are not multiplied in).
	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		// Setting the parent keeps the world position, as in Unity.
		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 world = position;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Scenes are not loaded here: every AsyncOperation is done at once.
	public class AsyncOperation { }

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal double waitUntil = double.NegativeInfinity;
		internal Coroutine waitFor;
		internal int lastStepFrame = -1;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal override void OnCloned() { awoken = false; started = false; }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
		public bool IsInvoking(string methodName) { return Engine.invokes.Exists(i => i.owner == this && i.method == methodName); }

		// The coroutine runs at once up to its first yield, then in the frame loop's coroutine pass.
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Messages.Find(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			IEnumerator routine = Messages.Call(this, m, null) as IEnumerator;
			if (routine == null) return null;
			return Engine.StartCoroutine(this, routine);
		}
	}

	// Finds and calls message methods by name: on the component's type, then its bases, any visibility.
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static MethodInfo Find(Type type, string name)
		{
			MethodInfo found;
			if (cache.TryGetValue((type, name), out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Flags))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; break; }
			cache[(type, name)] = found;
			return found;
		}

		// Calls m with the message's value (or the parameter's default when there is none); returns what it returns.
		// An exception in the game's method is logged and the frame goes on, as in Unity (unless Engine.ThrowExceptions).
		internal static object Call(object target, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				object arg = value;
				if (arg == null) arg = pt.IsValueType ? Activator.CreateInstance(pt) : null;
				else if (!pt.IsInstanceOfType(arg))
				{
					try { arg = Convert.ChangeType(arg, pt); }
					catch (Exception) { Debug.LogError("Failed to call function " + m.Name + " of class " + target.GetType().Name + ": wrong argument"); return null; }
				}
				args = new object[] { arg };
			}
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				if (Engine.ThrowExceptions) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				Engine.Log(e.InnerException.GetType().FullName + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
				return null;
			}
		}

		// Sends to every MonoBehaviour on the object (onlyEnabled: enabled ones only). True when a receiver was found.
		internal static bool Send(GameObject go, string name, object value, bool onlyEnabled)
		{
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed || (onlyEnabled && !mb.enabled)) continue;
				MethodInfo m = Find(mb.GetType(), name);
				if (m == null) continue;
				any = true;
				Deliver(mb, m, value);
			}
			return any;
		}

		// A message method that returns an IEnumerator runs as a coroutine, as in Unity.
		internal static void Deliver(MonoBehaviour mb, MethodInfo m, object value)
		{
			IEnumerator routine = Call(mb, m, value) as IEnumerator;
			if (routine != null) Engine.StartCoroutine(mb, routine);
		}
	}

	// Instantiate: copies a GameObject with its children and components; references inside the copied hierarchy
	// (fields holding a GameObject or Component of it, or arrays of them) are pointed at the copy's counterparts.
	internal static class Cloner
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			var copies = new List<Component>();
			GameObject root = CopyTree(original, null, map, copies);
			root.name = original.name + "(Clone)";
			root.transform.localPosition = original.transform.position;
			foreach (Component c in copies) Remap(c, map);
			// as in Unity, the copy is awake when Instantiate returns
			foreach (Component c in copies)
				if (c is MonoBehaviour) Engine.Awake((MonoBehaviour)c);
			return root;
		}

		static GameObject CopyTree(GameObject src, Transform newParent, Dictionary<Object, Object> map, List<Component> copies)
		{
			var dst = new GameObject(src.name);
			dst.tag = src.tag;
			dst.active = src.active;
			map[src] = dst;
			map[src.transform] = dst.transform;
			Transform st = src.transform, dt = dst.transform;
			dt.localPosition = st.localPosition;
			dt.localScale = st.localScale;
			dt.rotation = st.rotation;
			if (newParent != null) { dt.parentT = newParent; newParent.children.Add(dt); }
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)memberwiseClone.Invoke(c, null);
				copy.id = Object.NewId();
				copy.go = dst;
				copy.OnCloned();
				dst.components.Add(copy);
				map[c] = copy;
				copies.Add(copy);
			}
			foreach (Transform child in st.children.ToArray())
				if (!child.destroyed) CopyTree(child.gameObject, dt, map, copies);
			return dst;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Flags))
				{
					if (f.IsInitOnly) continue;
					object v = f.GetValue(c);
					if (v is Object)
					{
						Object mapped;
						if (map.TryGetValue((Object)v, out mapped)) f.SetValue(c, mapped);
					}
					else if (v is Array)
					{
						Array arr = (Array)((Array)v).Clone();
						if (arr.Rank == 1 && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
							for (int i = 0; i < arr.Length; i++)
							{
								Object e = arr.GetValue(i) as Object, mapped;
								if (!ReferenceEquals(e, null) && map.TryGetValue(e, out mapped)) arr.SetValue(mapped, i);
							}
						f.SetValue(c, arr);
					}
				}
		}
	}
}
