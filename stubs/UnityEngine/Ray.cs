// Stand-in for the Unity engine: Ray and RaycastHit
namespace UnityEngine {
	public struct Ray {
		Vector3 m_Origin, m_Direction;

		public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }

		public Vector3 origin { get { return m_Origin; } }
		public Vector3 direction { get { return m_Direction; } }
	}

	public struct RaycastHit {
		public float distance { get; set; }
		public Collider collider { get; set; }
		/// <summary>
		/// Collider's transform; Unity prefers the attached Rigidbody's transform.
		/// </summary>
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}
}
