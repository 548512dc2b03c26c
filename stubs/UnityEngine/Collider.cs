// Stand-in for the Unity engine: Collider (a world axis-aligned box)
namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		// the box around the collider in world space
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; (object)t != null; t = t.m_Parent) {
					Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
					if ((object)rb != null) return rb;
				}
				return null;
			}
		}

		internal bool live { get { return !destroyed && enabled && (object)m_GameObject != null && m_GameObject.activeInHierarchy; } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			float d;
			if (!live || !Physics.HitBox(this, ray, out d) || d > distance) return false;
			hitInfo = new RaycastHit { distance = d, collider = this };
			return true;
		}
	}
}
