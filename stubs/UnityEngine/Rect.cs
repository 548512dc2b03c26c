// Stand-in for the Unity engine: Rect
namespace UnityEngine {
	public struct Rect {
		public float x, y, width, height;

		public Rect(float left, float top, float width, float height) { x = left; y = top; this.width = width; this.height = height; }
		public Rect(Rect source) { x = source.x; y = source.y; width = source.width; height = source.height; }

		public static Rect MinMaxRect(float left, float top, float right, float bottom) { return new Rect(left, top, right - left, bottom - top); }

		public float xMin { get { return x; } set { float m = xMax; x = value; width = m - x; } }
		public float yMin { get { return y; } set { float m = yMax; y = value; height = m - y; } }
		public float xMax { get { return x + width; } set { width = value - x; } }
		public float yMax { get { return y + height; } set { height = value - y; } }
		public Vector2 center { get { return new Vector2(x + width / 2f, y + height / 2f); } set { x = value.x - width / 2f; y = value.y - height / 2f; } }
		public Vector2 position { get { return new Vector2(x, y); } set { x = value.x; y = value.y; } }
		public Vector2 size { get { return new Vector2(width, height); } set { width = value.x; height = value.y; } }

		public void Set(float left, float top, float width, float height) { x = left; y = top; this.width = width; this.height = height; }
		public bool Contains(Vector2 point) { return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax; }
		public bool Contains(Vector3 point) { return Contains((Vector2)point); }
		public bool Overlaps(Rect other) { return other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax; }

		public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
		public static bool operator !=(Rect a, Rect b) { return !(a == b); }
		public override bool Equals(object other) { return other is Rect && this == (Rect)other; }
		public override int GetHashCode() { return x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1); }
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
	}
}
