// Stand-in for the Unity engine: Component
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

		internal override string GetName() { return (object)m_GameObject != null ? m_GameObject.name : base.GetName(); }
		internal override void SetName(string value) { if ((object)m_GameObject != null) m_GameObject.name = value; else base.SetName(value); }
		public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

		// the engine's own components react to being enabled / disabled (e.g. AudioSource.playOnAwake)
		internal virtual bool lifecycleEnabled { get { return true; } }
		internal virtual void EngineEnable() { }
		internal virtual void EngineDisable() { }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, options); }
	}
}
