// Stand-in for the Unity engine: GameObject (active state, components, messages)
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_Active = true;
		internal bool dontDestroyOnLoad;
		string m_Tag = "Untagged";

		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			components.Add(m_Transform);
			Engine.RegisterGameObject(this);
		}
		public GameObject(string name, params Type[] components) : this(name) {
			foreach (Type t in components) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
		public bool CompareTag(string tag) { return m_Tag == tag; }

		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy {
			get {
				if (!m_Active) return false;
				Transform p = m_Transform.m_Parent;
				return (object)p == null || p.gameObject.activeInHierarchy;
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value) {
			if (m_Active == value || destroyed) return;
			m_Active = value;
			Engine.RefreshActivation(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) { return Engine.AddComponent(this, componentType); }

		public T GetComponent<T>() {
			foreach (Component c in components) if (c is T && !c.destroyed) return (T)(object)c;
			return default(T);
		}
		public Component GetComponent(Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public Component GetComponent(string type) {
			foreach (Component c in components) if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>() {
			List<T> list = new List<T>();
			foreach (Component c in components) if (c is T && !c.destroyed) list.Add((T)(object)c);
			return list.ToArray();
		}
		public Component[] GetComponents(Type type) {
			List<Component> list = new List<Component>();
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) list.Add(c);
			return list.ToArray();
		}

		// Only objects active in the hierarchy are searched unless includeInactive (as Unity)
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) {
			List<T> list = new List<T>();
			CollectInChildren(list, includeInactive, true);
			return list.Count > 0 ? list[0] : default(T);
		}
		public Component GetComponentInChildren(Type type) {
			foreach (Component c in GetComponentsInChildren<Component>(false)) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<T> list = new List<T>();
			CollectInChildren(list, includeInactive, false);
			return list.ToArray();
		}
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) {
			List<Component> list = new List<Component>();
			foreach (Component c in GetComponentsInChildren<Component>(includeInactive)) if (type.IsInstanceOfType(c)) list.Add(c);
			return list.ToArray();
		}
		internal bool CollectInChildren<T>(List<T> list, bool includeInactive, bool firstOnly) {
			if (!includeInactive && !activeInHierarchy) return false;
			foreach (Component c in components) {
				if (c is T && !c.destroyed) {
					list.Add((T)(object)c);
					if (firstOnly) return true;
				}
			}
			foreach (Transform child in m_Transform.children.ToArray()) {
				if (child.gameObject.CollectInChildren(list, includeInactive, firstOnly) && firstOnly) return true;
			}
			return false;
		}
		public T GetComponentInParent<T>() {
			for (Transform t = m_Transform; (object)t != null; t = t.m_Parent) {
				if (!t.gameObject.activeInHierarchy) continue;
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}
		public Component GetComponentInParent(Type type) {
			for (Transform t = m_Transform; (object)t != null; t = t.m_Parent) {
				if (!t.gameObject.activeInHierarchy) continue;
				Component c = t.gameObject.GetComponent(type);
				if ((object)c != null) return c;
			}
			return null;
		}
		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
		public T[] GetComponentsInParent<T>(bool includeInactive) {
			List<T> list = new List<T>();
			for (Transform t = m_Transform; (object)t != null; t = t.m_Parent) {
				if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
				list.AddRange(t.gameObject.GetComponents<T>());
			}
			return list.ToArray();
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.SendMessage(this, methodName, value, true, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { Engine.SendMessage(this, methodName, null, false, options); }
		public void BroadcastMessage(string methodName) { Engine.BroadcastMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { Engine.BroadcastMessage(this, methodName, parameter, true, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { Engine.BroadcastMessage(this, methodName, parameter, true, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Engine.BroadcastMessage(this, methodName, null, false, options); }
		public void SendMessageUpwards(string methodName) { Engine.SendMessageUpwards(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value) { Engine.SendMessageUpwards(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { Engine.SendMessageUpwards(this, methodName, value, true, options); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { Engine.SendMessageUpwards(this, methodName, null, false, options); }

		// Active objects only; a name with '/' is a path from a root object
		public static GameObject Find(string name) {
			if (name == null) return null;
			string path = name.TrimStart('/');
			string first = path, rest = null;
			int slash = path.IndexOf('/');
			if (slash >= 0) { first = path.Substring(0, slash); rest = path.Substring(slash + 1); }
			foreach (GameObject go in Engine.LiveGameObjects()) {
				if (!go.activeInHierarchy) continue;
				if (rest == null) {
					if (go.name == first) return go;
				} else if ((object)go.transform.m_Parent == null && go.name == first) {
					Transform t = go.transform.Find(rest);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (GameObject go in Engine.LiveGameObjects()) if (go.activeInHierarchy && go.m_Tag == tag) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.LiveGameObjects()) if (go.activeInHierarchy && go.m_Tag == tag) list.Add(go);
			return list.ToArray();
		}
	}
}
