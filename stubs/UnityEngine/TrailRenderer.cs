// Stand-in for the Unity engine: TrailRenderer (settings kept, nothing drawn)
namespace UnityEngine {
	public sealed class TrailRenderer : Renderer {
	}
}
