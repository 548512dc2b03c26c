// Stand-in for the Unity engine: LayerMask (layer names: Unity's built-in ones plus those set with SetLayerName)
namespace UnityEngine {
	public struct LayerMask {
		static readonly string[] names = NewNames();
		int m_Mask;

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

		public static int NameToLayer(string layerName) {
			for (int i = 0; i < 32; i++) if (names[i] == layerName) return i;
			return -1;
		}
		// not in Unity (the project's layer names live in its settings): the host names the user layers 8..31
		public static void SetLayerName(int layer, string name) { names[layer] = name; }

		static string[] NewNames() {
			string[] n = new string[32];
			n[0] = "Default"; n[1] = "TransparentFX"; n[2] = "Ignore Raycast"; n[4] = "Water"; n[5] = "UI";
			return n;
		}
	}
}
