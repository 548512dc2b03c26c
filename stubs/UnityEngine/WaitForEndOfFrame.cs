// Stand-in for the Unity engine: WaitForEndOfFrame (resumes in the next frame)
namespace UnityEngine {
	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
