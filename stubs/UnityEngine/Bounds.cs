// Stand-in for the Unity engine: Bounds (axis-aligned box)
namespace UnityEngine {
	public struct Bounds {
		Vector3 m_Center, m_Extents;

		public Bounds(Vector3 center, Vector3 size) { m_Center = center; m_Extents = size * 0.5f; }
		public Vector3 min { get { return m_Center - m_Extents; } }
		public Vector3 max { get { return m_Center + m_Extents; } }

		public void SetMinMax(Vector3 min, Vector3 max) { m_Extents = (max - min) * 0.5f; m_Center = min + m_Extents; }
		public void Encapsulate(Vector3 point) { SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point)); }
		public bool Contains(Vector3 point) {
			Vector3 a = min, b = max;
			return point.x >= a.x && point.y >= a.y && point.z >= a.z && point.x <= b.x && point.y <= b.y && point.z <= b.z;
		}
		public bool IntersectRay(Ray ray, out float distance) {
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			Vector3 a = min, b = max;
			distance = 0f;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin[i], dir = ray.direction[i];
				if (System.Math.Abs(dir) < 1E-12f) {
					if (o < a[i] || o > b[i]) return false;
				} else {
					float t1 = (a[i] - o) / dir, t2 = (b[i] - o) / dir;
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					if (t1 > tmin) tmin = t1;
					if (t2 < tmax) tmax = t2;
					if (tmin > tmax) return false;
				}
			}
			if (tmax < 0f) return false;
			distance = tmin < 0f ? 0f : tmin;
			return true;
		}
	}
}
