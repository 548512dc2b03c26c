// Stand-in for the Unity engine: BoxCollider (center and size in local space; the world box encloses its corners)
namespace UnityEngine {
	public sealed class BoxCollider : Collider {
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public override Bounds bounds {
			get {
				Transform t = transform;
				Vector3 h = size * 0.5f;
				Bounds b = new Bounds(t.TransformPoint(center - h), Vector3.zero);
				for (int i = 1; i < 8; i++) {
					Vector3 c = new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z);
					b.Encapsulate(t.TransformPoint(center + c));
				}
				return b;
			}
		}
	}
}
