// Stand-in for the Unity engine: RenderTexture (nothing is drawn into it)
namespace UnityEngine {
	public sealed class RenderTexture : Texture {
		public static RenderTexture active;
		public int depth;
		public RenderTexture(int width, int height, int depth) { m_Width = width; m_Height = height; this.depth = depth; }
	}
}
