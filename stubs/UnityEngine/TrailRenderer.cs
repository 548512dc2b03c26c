// Stand-in for the Unity engine: TrailRenderer (settings kept, nothing drawn)
namespace UnityEngine {
	public sealed class TrailRenderer : Renderer {
		public float time = 5f;
		public float startWidth = 1f;
		public float endWidth = 1f;
	}
}
