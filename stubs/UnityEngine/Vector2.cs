// Stand-in for the Unity engine: Vector2
namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
	}
}
