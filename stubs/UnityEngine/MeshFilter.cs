// Stand-in for the Unity engine: MeshFilter (mesh gives this filter its own copy, as Unity)
namespace UnityEngine {
	public sealed class MeshFilter : Component {
		public Mesh sharedMesh;
		[NoCopy] Mesh ownMesh;

		public Mesh mesh {
			get {
				if (sharedMesh == null) return null;
				if (!ReferenceEquals(sharedMesh, ownMesh)) {
					ownMesh = (Mesh)Object.Instantiate(sharedMesh);
					ownMesh.name = sharedMesh.name + " Instance";
					sharedMesh = ownMesh;
				}
				return ownMesh;
			}
			set { sharedMesh = value; ownMesh = value; }
		}
	}
}
