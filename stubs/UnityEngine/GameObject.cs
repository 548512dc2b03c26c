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

		public GameObject(string name) {
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			components.Add(m_Transform);
			Engine.RegisterGameObject(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		/// <summary>
		/// Any string is accepted here, and null becomes "Untagged", whereas Unity throws for a tag
		/// that is not defined in its tag list.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
		/// <summary>
		/// This is a plain string compare, so a tag that is not defined just gives false in this
		/// stub, whereas Unity reports an error for it.
		/// </summary>
		public bool CompareTag(string tag) { return m_Tag == tag; }

		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy {
			get {
				if (!m_Active) return false;
				Transform p = m_Transform.m_Parent;
				return (object)p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value) {
			if (m_Active == value || destroyed) return;
			m_Active = value;
			Engine.RefreshActivation(this);
		}

		public T AddComponent<T>() where T : Component { return (T)Engine.AddComponent(this, typeof(T)); }

		public T GetComponent<T>() {
			foreach (Component c in components) if (c is T && !c.destroyed) return (T)(object)c;
			return default(T);
		}
		public Component GetComponent(Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		// Only objects active in the hierarchy are searched unless includeInactive (as Unity)
		public T GetComponentInChildren<T>() {
			List<T> list = new List<T>();
			CollectInChildren(list, false, true);
			return list.Count > 0 ? list[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<T> list = new List<T>();
			CollectInChildren(list, includeInactive, false);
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

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.SendMessage(this, methodName, value, true, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { Engine.SendMessage(this, methodName, null, false, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Engine.BroadcastMessage(this, methodName, null, false, options); }
	}
}
