// Stand-in for the Unity engine: YieldInstruction (what a coroutine may yield)
namespace UnityEngine {
	public class YieldInstruction { }
}
