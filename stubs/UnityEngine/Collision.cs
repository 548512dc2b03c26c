// Stand-in for the Unity engine: Collision (what OnCollisionEnter receives)
namespace UnityEngine {
	public class Collision {
		internal Collider m_Collider;
		public GameObject gameObject { get { return m_Collider != null ? m_Collider.gameObject : null; } }
	}
}
