// Stand-in for the Unity engine: Mesh (data kept, nothing drawn)
namespace UnityEngine {
	public sealed class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public Bounds bounds;

		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }
		public void RecalculateNormals() { normals = new Vector3[vertices.Length]; }
		public void RecalculateBounds() {
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			bounds = b;
		}
	}
}
