// Stand-in for the Unity engine: Mesh (nothing drawn)
namespace UnityEngine {
	public sealed class Mesh : Object { }
}
