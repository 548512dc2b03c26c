// Stand-in for the Unity engine: GUITexture (settings kept, nothing drawn)
namespace UnityEngine {
	public sealed class GUITexture : Behaviour {
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
		public Rect pixelInset;
	}
}
