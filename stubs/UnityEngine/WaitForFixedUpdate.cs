// Stand-in for the Unity engine: WaitForFixedUpdate (resumes in the next frame)
namespace UnityEngine {
	public sealed class WaitForFixedUpdate : YieldInstruction { }
}
