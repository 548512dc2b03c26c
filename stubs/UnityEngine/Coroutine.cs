// Stand-in for the Unity engine: Coroutine (state kept by the coroutine scheduler)
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal object waitFor;
		internal int waitFrame;
		internal float waitUntil;
	}
}
