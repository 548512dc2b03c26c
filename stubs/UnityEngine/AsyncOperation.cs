// Stand-in for the Unity engine: AsyncOperation (done at once: what the stand-in loads is loaded immediately)
namespace UnityEngine {
	public class AsyncOperation : YieldInstruction {
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : 0f; } }
		public AsyncOperation() { isDone = true; }
	}
}
