// Stand-in for Unity's scene graph: UnityEngine.Object (Unity's "== null" after Destroy), GameObject, Component,
// Behaviour, MonoBehaviour, ScriptableObject, Transform and RectTransform, with Instantiate (deep copy of a hierarchy
// and its serialized fields) and the placeholder-prefab rule (see PLAN.md): on a GameObject marked as a placeholder
// (EngineLoop.MarkPlaceholder or "placeholder": true in an asset), on its copies, on their children and on copies of
// those children, Find/FindChild of a missing path creates it, GetComponent<T>() of a missing concrete T adds it, and a component added there gets
// its null serialized references filled with placeholders named after the field.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;
		string m_Name = "";

		public string name
		{
			get { GameObject go = this as GameObject ?? (this as Component)?.m_GameObject; return (object)go != null ? go.m_Name : m_Name; }
			set { GameObject go = this as GameObject ?? (this as Component)?.m_GameObject; if ((object)go != null) go.m_Name = value; else m_Name = value; }
		}

		public HideFlags hideFlags { get; set; }

		static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return this == (Object)other;
		}

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return Scene.Clone(original); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Scene.Clone(original); }

		// Destroyed at the end of the frame, as in Unity (OnDisable, then OnDestroy).
		public static void Destroy(Object obj)
		{
			if ((object)obj != null && !obj.m_Destroyed)
				Scene.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.m_GameObject;
			if ((object)go != null)
				go.transform.root.m_GameObject.m_DontDestroy = true;
		}

		// Components of active GameObjects in the scene.
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Scene.objects.ToArray())
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				if (go is T g) found.Add(g);
				foreach (Component c in go.m_Components)
					if (!c.m_Destroyed && c is T t) found.Add(t);
			}
			return found.ToArray();
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			Scene.Send(so, Scene.Msg.Awake);
			Scene.Send(so, Scene.Msg.OnEnable);
			return so;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal string m_Name;
		internal bool m_Active = true;
		internal bool m_IsAsset;       // part of a loaded prefab asset, not of the scene
		internal bool m_Placeholder;
		internal bool m_DontDestroy;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			m_Name = name;
			m_IsAsset = Scene.loadingAsset > 0;
			// Every GameObject gets a RectTransform here, so casting its transform to
			// RectTransform always succeeds, while Unity gives a plain GameObject a Transform.
			m_Transform = new RectTransform();
			Attach(m_Transform);
			if (!m_IsAsset)
				Scene.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }

		// Calls the method on every MonoBehaviour of this object that has it (a device plugin's UnitySendMessage).
		internal void SendMessage(string methodName, object value)
		{
			if (!Receive(methodName, value))
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal bool Receive(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in m_Components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
				MethodInfo m = Scene.FindMethod(c.GetType(), methodName, value == null ? Type.EmptyTypes : new[] { value.GetType() });
				if (m == null) continue;
				received = true;
				Scene.Invoke(c, m, value == null ? null : new[] { value });
			}
			return received;
		}
		public int layer { get; set; }
		public bool activeSelf { get { return m_Active; } }

		public bool activeInHierarchy { get { return activeChain && !m_IsAsset && !m_Destroyed; } }

		// Active with all its parents (also inside a prefab asset, for the lookups that skip inactive objects).
		internal bool activeChain
		{
			get
			{
				for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_Active) return false;
				return true;
			}
		}

		internal bool inPlaceholder
		{
			get
			{
				for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
					if (t.m_GameObject.m_Placeholder) return true;
				return false;
			}
		}

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			bool before = activeInHierarchy;
			m_Active = value;
			bool after = activeInHierarchy;
			if (before != after)
				Scene.Propagate(this, after);
		}

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>()
		{
			Component c = GetComponent(typeof(T));
			if ((object)c == null && inPlaceholder && typeof(Component).IsAssignableFrom(typeof(T)) && !typeof(T).IsAbstract)
				c = AddComponent(typeof(T));
			return c is T t ? t : default(T);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			// Only the first type named by each RequireComponent is added here, while Unity adds
			// every type the attribute names.
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!r.m_Type0.IsAbstract && GetComponent(r.m_Type0) == null)
					AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (inPlaceholder)
				Scene.FillPlaceholders(c);
			if (activeInHierarchy)
				Scene.Activate(c);
			return c;
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			if (!includeInactive && !activeChain) return default(T);
			Component c = GetComponent(typeof(T));
			if ((object)c != null) return (T)(object)c;
			foreach (Transform child in m_Transform.m_Children)
			{
				T found = child.m_GameObject.GetComponentInChildren<T>(includeInactive);
				if (found != null) return found;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeChain) return;
			foreach (Component c in go.m_Components)
				if (!c.m_Destroyed && c is T t) list.Add(t);
			foreach (Transform child in go.m_Transform.m_Children)
				Collect(child.m_GameObject, includeInactive, list);
		}

		public T GetComponentInParent<T>()
		{
			// Inactive GameObjects, this one included, are searched too, while Unity's
			// GetComponentInParent() without includeInactive returns only components on active
			// GameObjects.
			for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
			{
				Component c = t.m_GameObject.GetComponent(typeof(T));
				if ((object)c != null) return (T)(object)c;
			}
			return default(T);
		}

		// An active GameObject by name, or by path from a root object when the name holds '/'.
		public static GameObject Find(string name)
		{
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			foreach (GameObject go in Scene.objects.ToArray())
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				if (slash < 0)
				{
					if (go.m_Name == path) return go;
				}
				else if ((object)go.m_Transform.m_Parent == null && go.m_Name == path.Substring(0, slash))
				{
					Transform t = go.m_Transform.Find(path.Substring(slash + 1));
					if ((object)t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return (object)m_GameObject != null ? m_GameObject.m_Transform : null; } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

		// Calls the method on every MonoBehaviour of this object and of its ancestors that has it.
		public void SendMessageUpwards(string methodName, object value)
		{
			bool received = false;
			for (Transform t = transform; (object)t != null; t = t.m_Parent)
				received |= t.m_GameObject.Receive(methodName, value);
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Behaviour : Component
	{
		[SerializeField] internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if ((object)mb != null && mb.m_Awake && m_GameObject.activeInHierarchy)
					Scene.Send(mb, value ? Scene.Msg.OnEnable : Scene.Msg.OnDisable);
			}
		}

		public bool isActiveAndEnabled { get { return m_Enabled && (object)m_GameObject != null && m_GameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awake;
		internal bool m_Started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return EngineLoop.StartCoroutine(this, routine);
		}

		public void StopCoroutine(IEnumerator routine) { EngineLoop.StopCoroutines(this, routine); }

		public void StopAllCoroutines() { EngineLoop.StopCoroutines(this, null); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();
		[SerializeField] internal Vector3 m_LocalPosition;
		[SerializeField] internal Quaternion m_LocalRotation = Quaternion.identity;
		[SerializeField] internal Vector3 m_LocalScale = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale);
				return (object)m_Parent == null ? local : m_Parent.localToWorldMatrix * local;
			}
		}

		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		public Vector3 position
		{
			get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.localToWorldMatrix.MultiplyPoint3x4(m_LocalPosition); }
			set { m_LocalPosition = (object)m_Parent == null ? value : m_Parent.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}

		public Quaternion rotation
		{
			get { return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = (object)m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		internal Vector3 lossyScale
		{
			get { return (object)m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }

		internal Transform root { get { Transform t = this; while ((object)t.m_Parent != null) t = t.m_Parent; return t; } }

		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p == (object)m_Parent) return;
			bool before = m_GameObject.activeInHierarchy;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if ((object)m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = p;
			if ((object)p != null) p.m_Children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = (object)p == null ? Vector3.one : p.lossyScale;
				m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			bool after = m_GameObject.activeInHierarchy;
			if (before != after)
				Scene.Propagate(m_GameObject, after);
		}

		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		public int childCount { get { return m_Children.Count; } }

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= m_Children.Count)
				throw new UnityException("Transform child out of bounds");
			return m_Children[index];
		}

		public void SetSiblingIndex(int index)
		{
			// A root transform keeps its place here, while Unity reorders it among the scene's
			// root objects.
			if ((object)m_Parent == null) return;
			List<Transform> siblings = m_Parent.m_Children;
			siblings.Remove(this);
			siblings.Insert(Math.Max(0, Math.Min(index, siblings.Count)), this);
		}

		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		// A child by name or by '/' path of names; a trailing '/' names the same child.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				Transform next = null;
				foreach (Transform c in t.m_Children)
					if (!c.m_Destroyed && c.m_GameObject.m_Name == part) { next = c; break; }
				if ((object)next == null)
				{
					if (!t.m_GameObject.inPlaceholder) return null;
					GameObject go = new GameObject(part);
					go.m_IsAsset = t.m_GameObject.m_IsAsset;
					if (go.m_IsAsset) Scene.objects.Remove(go);
					go.m_Transform.SetParent(t, false);
					next = go.m_Transform;
				}
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		/// <summary>
		/// Enumerates a copy of the children taken when the loop starts, so children added, removed
		/// or reparented during a foreach do not change it; Unity's enumerator reads the live
		/// children by index on each step.
		/// </summary>
		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }
	}

	// Anchors and pivot stay at the centre of the parent, so anchoredPosition is the local x and y.
	public sealed class RectTransform : Transform
	{
		[SerializeField] internal Vector2 m_SizeDelta = new Vector2(100f, 100f);

		public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }

		public Vector2 anchoredPosition
		{
			get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
			set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
		}

		public Vector2 offsetMin
		{
			get { return anchoredPosition - m_SizeDelta * 0.5f; }
			set { Vector2 d = value - offsetMin; m_SizeDelta = m_SizeDelta - d; anchoredPosition = anchoredPosition + d * 0.5f; }
		}

		public Vector2 offsetMax
		{
			get { return anchoredPosition + m_SizeDelta * 0.5f; }
			set { Vector2 d = value - offsetMax; m_SizeDelta = m_SizeDelta + d; anchoredPosition = anchoredPosition + d * 0.5f; }
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	// The scene: its objects, the Unity messages, activation, destruction, cloning and placeholders.
	internal static class Scene
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static int loadingAsset;
		internal static List<MonoBehaviour> deferred;   // activations held back while a scene is built
		static int fillDepth;

		internal enum Msg { Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnApplicationQuit, OnApplicationFocus }
		static readonly Dictionary<Type, MethodInfo[]> messages = new Dictionary<Type, MethodInfo[]>();

		internal static MethodInfo FindMethod(Type type, string name, Type[] args)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
				if (m != null) return m;
			}
			return null;
		}

		static MethodInfo Message(Object o, Msg msg)
		{
			MethodInfo[] all;
			if (!messages.TryGetValue(o.GetType(), out all))
			{
				string[] names = Enum.GetNames(typeof(Msg));
				all = new MethodInfo[names.Length];
				for (int i = 0; i < names.Length; i++)
					all[i] = FindMethod(o.GetType(), names[i], i == (int)Msg.OnApplicationFocus ? new[] { typeof(bool) } : Type.EmptyTypes);
				messages[o.GetType()] = all;
			}
			return all[(int)msg];
		}

		internal static bool Has(Object o, Msg msg) { return Message(o, msg) != null; }

		internal static void Send(Object o, Msg msg, params object[] args)
		{
			MethodInfo m = Message(o, msg);
			if (m == null) return;
			object r = Invoke(o, m, args.Length == 0 ? null : args);
			if (msg == Msg.Start && r is IEnumerator e && o is MonoBehaviour mb)
				mb.StartCoroutine(e);
		}

		// As in Unity, an exception in a message is logged and the frame goes on.
		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				EngineLoop.LogException(e);
				return null;
			}
		}

		// Awake (once) and OnEnable for a component whose GameObject is active in the scene.
		internal static void Activate(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb == null || mb.m_Destroyed) return;
			if (deferred != null) { deferred.Add(mb); return; }
			if (!mb.m_Awake)
			{
				mb.m_Awake = true;
				behaviours.Add(mb);
				Send(mb, Msg.Awake);
			}
			if (mb.m_Enabled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
				Send(mb, Msg.OnEnable);
		}

		// The GameObject became active or inactive in the hierarchy: its components and its active children follow; once
		// they are awake, its Animators enter their entry state.
		internal static void Propagate(GameObject go, bool active)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (active)
					Activate(c);
				else if (c is MonoBehaviour mb && mb.m_Awake)
				{
					EngineLoop.StopCoroutines(mb, null);
					if (mb.m_Enabled) Send(mb, Msg.OnDisable);
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				if (child.m_GameObject.m_Active)
					Propagate(child.m_GameObject, active);
			if (active)
				foreach (Component c in go.m_Components.ToArray())
					if (c is Animator animator) animator.Enter();
		}

		internal static void ProcessDestroyQueue()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queue)
				{
					if (o.m_Destroyed) continue;
					// Only GameObjects and non-Transform components get OnDisable and OnDestroy
					// here; a queued Transform is passed over without the error Unity logs for it,
					// and a ScriptableObject is only marked destroyed, while Unity sends it
					// OnDisable and OnDestroy.
					if (o is GameObject go)
					{
						bool active = go.activeInHierarchy;
						if ((object)go.m_Transform.m_Parent != null) go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
						Kill(go, active);
					}
					else if (o is Component c && !(c is Transform))
					{
						KillComponent(c, (object)c.m_GameObject != null && c.m_GameObject.activeInHierarchy);
						c.m_GameObject.m_Components.Remove(c);
					}
					else if (!(o is Component))
						o.m_Destroyed = true;
				}
			}
		}

		static void KillComponent(Component c, bool active)
		{
			if (c is MonoBehaviour mb && mb.m_Awake)
			{
				EngineLoop.StopCoroutines(mb, null);
				if (active && mb.m_Enabled) Send(mb, Msg.OnDisable);
				Send(mb, Msg.OnDestroy);
			}
			c.m_Destroyed = true;
		}

		static void Kill(GameObject go, bool active)
		{
			foreach (Component c in go.m_Components.ToArray())
				KillComponent(c, active);
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				Kill(child.m_GameObject, active && child.m_GameObject.m_Active);
			go.m_Destroyed = true;
			objects.Remove(go);
		}

		// Unloads the scene: every root object not kept by DontDestroyOnLoad is destroyed.
		internal static void DestroyScene()
		{
			foreach (GameObject go in objects.ToArray())
				if ((object)go.m_Transform.m_Parent == null && !go.m_DontDestroy)
					Object.Destroy(go);
			ProcessDestroyQueue();
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original)
		{
			if ((object)original == null || original.m_Destroyed)
				throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject src = original as GameObject ?? (original as Component)?.m_GameObject;
			if ((object)src == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				map[original] = copy;
				CopyFields(original, copy, map);
				copy.name = original.name + "(Clone)";
				if (copy is ScriptableObject) { Send(copy, Msg.Awake); Send(copy, Msg.OnEnable); }
				return copy;
			}
			GameObject root = CloneTree(src, null, map);
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component)
					CopyFields(p.Key, p.Value, map);
			root.m_Name = src.m_Name + "(Clone)";
			if (root.activeInHierarchy)
				Propagate(root, true);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.m_Name);
			go.m_Active = src.m_Active;
			// A copy of a placeholder's child (a list's row prefab, a template) is itself a placeholder.
			go.m_Placeholder = src.m_Placeholder || (object)parent == null && src.inPlaceholder;
			go.layer = src.layer;
			map[src] = go;
			map[src.m_Transform] = go.m_Transform;
			go.m_Transform.m_Parent = parent;
			if ((object)parent != null) parent.m_Children.Add(go.m_Transform);
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.m_Transform.m_Children)
				CloneTree(child.m_GameObject, go.m_Transform, map);
			return go;
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && Serializable(f.FieldType))
						yield return f;
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			// Arrays and lists whose elements are themselves arrays or lists pass here, so their
			// fields are copied, while Unity's serializer skips such nested containers.
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsGenericType || t.Assembly == typeof(object).Assembly) return false;
			// Any struct passes here, while Unity serializes a struct of the game's own only when
			// it is marked [Serializable].
			return t.IsValueType || t.IsSerializable;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
				f.SetValue(dst, CloneValue(f.GetValue(src), map, 0));
		}

		static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
		{
			// A null field stays null in the copy, while Unity's serializer gives the copy an
			// empty string, array or list, or a new instance of a plain class.
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object o) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map, depth), i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) copy.Add(CloneValue(e, map, depth));
				return copy;
			}
			// Past seven nested levels of plain classes the copy gets the original's own instance,
			// so both share it, while Unity's serializer does not share such a value between an
			// original and its copy.
			if (v.GetType().IsValueType || depth > 7) return v;
			object c = Activator.CreateInstance(v.GetType(), true);
			foreach (FieldInfo f in SerializedFields(v.GetType()))
				f.SetValue(c, CloneValue(f.GetValue(v), map, depth + 1));
			return c;
		}

		// ---- Placeholders ----

		// Null serialized references of a component added under a placeholder become placeholders named after
		// the field: child objects for GameObject and Component fields, the asset EngineLoop.PlaceholderAsset names
		// or else blank objects for art and other assets, empty arrays and lists, "" for strings.
		internal static void FillPlaceholders(Component c)
		{
			if (fillDepth > 3) return;
			fillDepth++;
			try
			{
				foreach (FieldInfo f in SerializedFields(c.GetType()))
				{
					object v = f.GetValue(c);
					if (v is Object ov ? ov.m_Destroyed == false : v != null) continue;
					// The stand-in's own references to other components (a Toggle's group) start empty, as in Unity.
					if (c.GetType().Assembly == typeof(Object).Assembly && typeof(Component).IsAssignableFrom(f.FieldType)) continue;
					object p = Placeholder(f.FieldType, f.Name, c.m_GameObject);
					if (p != null) f.SetValue(c, p);
				}
			}
			finally { fillDepth--; }
		}

		static object Placeholder(Type t, string name, GameObject owner)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
			if (!typeof(Object).IsAssignableFrom(t))
				return t.IsClass && Serializable(t) && t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : null;
			if (t.IsAbstract) return null;
			if (t == typeof(GameObject) || t == typeof(Object) || typeof(Component).IsAssignableFrom(t))
			{
				GameObject go = (GameObject)owner.m_Transform.Find(name)?.m_GameObject;
				if ((object)go == null) return null;
				if (t == typeof(GameObject) || t == typeof(Object)) return go;
				if (typeof(Transform).IsAssignableFrom(t)) return go.m_Transform;
				return go.GetComponent(t) ?? go.AddComponent(t);
			}
			Object asset = EngineLoop.PlaceholderAsset?.Invoke(t, name);
			if (t.IsInstanceOfType(asset)) return asset;
			if (typeof(ScriptableObject).IsAssignableFrom(t))
			{
				ScriptableObject so = ScriptableObject.CreateInstance(t);
				so.name = name;
				// As Unity's serializer, no array, list or string of it is left null.
				foreach (FieldInfo f in SerializedFields(t))
					if (f.GetValue(so) == null && !typeof(Object).IsAssignableFrom(f.FieldType))
						f.SetValue(so, Placeholder(f.FieldType, f.Name, owner));
				return so;
			}
			Object blank = (Object)Activator.CreateInstance(t, true);
			blank.name = name;
			return blank;
		}
	}
}
