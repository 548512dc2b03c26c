// Stand-in for the Unity engine: Rigidbody (marks the object that receives its colliders' messages; no dynamics)
namespace UnityEngine {
	public sealed class Rigidbody : Component {
		public bool isKinematic;
		public bool useGravity = true;
	}
}
