// Stand-in for the Unity engine: Renderer (materials kept; reading material gives this renderer its own copy)
namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;
		[NoCopy] Material ownMaterial;

		public Material material {
			get {
				if (sharedMaterial == null) return null;
				if (!ReferenceEquals(sharedMaterial, ownMaterial)) {
					ownMaterial = new Material(sharedMaterial);
					ownMaterial.name = sharedMaterial.name + " (Instance)";
					sharedMaterial = ownMaterial;
				}
				return ownMaterial;
			}
		}
	}
}
