// Stand-in for the Unity engine: Renderer (materials kept; reading material gives this renderer its own copy)
namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		Material[] m_Materials = new Material[0];
		[NoCopy] Material ownMaterial;

		public Material sharedMaterial {
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
		}
		public Material[] sharedMaterials {
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; }
		}
		public Material material {
			get {
				Material shared = sharedMaterial;
				if (shared == null) return null;
				if (!ReferenceEquals(shared, ownMaterial)) {
					ownMaterial = new Material(shared);
					ownMaterial.name = shared.name + " (Instance)";
					m_Materials[0] = ownMaterial;
				}
				return ownMaterial;
			}
			set { sharedMaterial = value; ownMaterial = value; }
		}
		public Material[] materials {
			get {
				Material m = material;
				return sharedMaterials;
			}
			set { sharedMaterials = value; if (m_Materials.Length > 0) ownMaterial = m_Materials[0]; }
		}
	}
}
