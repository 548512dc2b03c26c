// Stand-in for the Unity engine: Coroutine (state kept by the coroutine scheduler)
using System.Collections;

namespace UnityEngine {
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal bool done;
		internal object waitFor;
		internal int waitFrame;
		internal float waitUntil;
	}
}
