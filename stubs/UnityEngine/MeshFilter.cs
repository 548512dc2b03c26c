// Stand-in for the Unity engine: MeshFilter (keeps its mesh, nothing drawn)
namespace UnityEngine {
	public sealed class MeshFilter : Component {
		public Mesh sharedMesh;
	}
}
