// Stand-in for the Unity engine: GameObject (components, active state, tags, find).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> s_Scene = new List<GameObject>();
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_DontDestroy;
		internal readonly bool m_InScene;
		internal int m_SceneHandle = SceneManagement.SceneManager.s_Current;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components) if (GetComponent(t) == null) AddComponent(t);
		}
		// inScene false: an asset (a prefab) that takes no part in the frame loop.
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			m_InScene = inScene;
			AddComponentRaw(typeof(Transform));
			if (inScene) s_Scene.Add(this);
		}

		public Transform transform { get { return (Transform)m_Components[0]; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any int is kept here, while Unity keeps a layer within 0 to 31.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted here, while Unity throws a UnityException when the tag is not
		/// defined in the tag settings.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value; } }
		public bool CompareTag(string tag) { return m_Tag == tag; }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy { get { return m_InScene && !m_Destroyed && m_ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			if (!was && activeInHierarchy) Activate();
			else if (was && !activeInHierarchy) Deactivate();
		}

		// Awake (first time) and OnEnable for every behaviour now live in this hierarchy.
		internal void Activate()
		{
			if (!activeInHierarchy) return;
			foreach (Component c in m_Components.ToArray()) { Behaviour b = c as Behaviour; if (b != null && !b.m_Destroyed) b.Wake(); }
			foreach (Transform child in transform.ChildrenCopy()) if (child.gameObject.m_ActiveSelf) child.gameObject.Activate();
		}
		internal void Deactivate()
		{
			foreach (Component c in m_Components.ToArray()) { Behaviour b = c as Behaviour; if (b != null) b.Sleep(); }
			foreach (Transform child in transform.ChildrenCopy()) if (child.gameObject.m_ActiveSelf) child.gameObject.Deactivate();
		}

		internal void ReplaceTransform(Transform t)
		{
			Transform old = transform;
			t.m_GameObject = this;
			t.CopyLocal(old);
			foreach (Transform c in old.ChildrenCopy()) c.SetParent(t, false);
			Transform p = old.parent;
			if (p != null) { int i = old.GetSiblingIndex(); old.SetParent(null, false); t.SetParent(p, false); t.SetSiblingIndex(i); }
			m_Components[0] = t;
		}

		internal Component AddComponentRaw(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(RectTransform) && !(transform is RectTransform)) { ReplaceTransform(new RectTransform()); return transform; }
			if (typeof(Transform).IsAssignableFrom(componentType)) return null;
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (req != null && GetComponent(req) == null) AddComponent(req);
			Component c = AddComponentRaw(componentType);
			Placeholders.Fill(c);
			Behaviour b = c as Behaviour;
			if (b != null && activeInHierarchy) b.Wake();
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			// On a placeholder object a missing component is added and returned, while Unity's
			// GetComponent never adds one and returns null when none is found.
			if (m_Placeholder && typeof(Component).IsAssignableFrom(type)) return PrefabScript(type) == null ? null : AddComponent(PrefabScript(type));
			return null;
		}
		// A placeholder prefab holds the script of its own name (FBGame_Title.prefab: FBGame_Title) where the asked type is
		// a base of it; null where the asked type is abstract and no such script exists.
		Type PrefabScript(Type type)
		{
			string script = (name ?? "").Replace("(Clone)", "").Trim();
			Type named = script.Length == 0 ? null : type.Assembly.GetType(script);
			if (named != null && type.IsAssignableFrom(named) && !named.IsAbstract) return named;
			return type.IsAbstract ? null : type;
		}
		public T[] GetComponents<T>() { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c); }
		public Component[] GetComponents(Type type)
		{
			List<Component> list = new List<Component>();
			foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) list.Add(c);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			Component[] all = GetComponentsInChildren(type, includeInactive);
			if (all.Length > 0) return all[0];
			return m_Placeholder ? GetComponent(type) : null;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			Collect(type, includeInactive, list);
			return list.ToArray();
		}
		void Collect(Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !m_ActiveSelf) return;
			list.AddRange(GetComponents(type));
			foreach (Transform child in transform.ChildrenCopy()) child.gameObject.Collect(type, includeInactive, list);
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = transform; t != null; t = t.parent) { Component c = t.gameObject.GetComponent(type); if (c != null) return c; }
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in m_Components.ToArray()) if (c is MonoBehaviour) received |= ((MonoBehaviour)c).Receive(methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal override void DestroyNow()
		{
			foreach (Transform child in transform.ChildrenCopy()) child.gameObject.DestroyNow();
			bool live = activeInHierarchy;
			foreach (Component c in m_Components.ToArray()) c.DestroyComponent(live);
			if (transform.parent != null) transform.SetParent(null, false);
			s_Scene.Remove(this);
			m_Destroyed = true;
		}

		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool rooted = name[0] == '/';
			string[] path = name.TrimStart('/').Split('/');
			foreach (GameObject go in s_Scene.ToArray())
			{
				if (!go.activeInHierarchy || (rooted || path.Length > 1) && go.transform.parent != null) continue;
				if (path.Length == 1 && !rooted) { if (go.name == name) return go; continue; }
				if (go.name != path[0]) continue;
				Transform t = go.transform.Find(string.Join("/", path, 1, path.Length - 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			// A Cylinder gets a MeshCollider here, while Unity gives a cylinder primitive a
			// CapsuleCollider, and each type is added only if this assembly defines it.
			foreach (string n in new[] { "UnityEngine.MeshFilter", "UnityEngine.MeshRenderer", "UnityEngine." + (type == PrimitiveType.Sphere ? "Sphere" : type == PrimitiveType.Capsule ? "Capsule" : type == PrimitiveType.Cube ? "Box" : "Mesh") + "Collider" })
			{
				Type t = typeof(GameObject).Assembly.GetType(n);
				if (t != null) go.AddComponent(t);
			}
			return go;
		}
	}

	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
