// Stand-in for the Unity engine: Component
using System;

namespace UnityEngine {
	public class Component : Object {
		[NoCopy] internal GameObject m_GameObject;
		[NoCopy] internal bool awoken, enableCalled;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.m_Transform; } }
		public Renderer renderer { get { return m_GameObject.renderer; } }
		public Collider collider { get { return m_GameObject.collider; } }
		public AudioSource audio { get { return m_GameObject.audio; } }
		public Camera camera { get { return m_GameObject.camera; } }
		public GUITexture guiTexture { get { return m_GameObject.guiTexture; } }
		public Rigidbody rigidbody { get { return m_GameObject.rigidbody; } }

		internal override string GetName() { return (object)m_GameObject != null ? m_GameObject.name : base.GetName(); }
		internal override void SetName(string value) { if ((object)m_GameObject != null) m_GameObject.name = value; else base.SetName(value); }

		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

		// the engine's own components react to being enabled / disabled (e.g. AudioSource.playOnAwake)
		internal virtual bool lifecycleEnabled { get { return true; } }
		internal virtual void EngineEnable() { }
		internal virtual void EngineDisable() { }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public Component[] GetComponents(Type type) { return m_GameObject.GetComponents(type); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public Component GetComponentInChildren(Type type) { return m_GameObject.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type) { return m_GameObject.GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return m_GameObject.GetComponentsInChildren(type, includeInactive); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
		public Component GetComponentInParent(Type type) { return m_GameObject.GetComponentInParent(type); }
		public T[] GetComponentsInParent<T>() { return m_GameObject.GetComponentsInParent<T>(false); }
		public T[] GetComponentsInParent<T>(bool includeInactive) { return m_GameObject.GetComponentsInParent<T>(includeInactive); }

		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
		public void BroadcastMessage(string methodName) { m_GameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { m_GameObject.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, parameter, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, options); }
		public void SendMessageUpwards(string methodName) { m_GameObject.SendMessageUpwards(methodName); }
		public void SendMessageUpwards(string methodName, object value) { m_GameObject.SendMessageUpwards(methodName, value); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessageUpwards(methodName, value, options); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { m_GameObject.SendMessageUpwards(methodName, options); }
	}
}
