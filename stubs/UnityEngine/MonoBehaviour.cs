// Stand-in for the Unity engine: MonoBehaviour (coroutines, Invoke)
using System.Collections;
using System.Reflection;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		[NoCopy] internal bool started;
		[NoCopy] internal System.Action updateCall, lateUpdateCall, fixedUpdateCall;

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) {
			MethodInfo m = Engine.FindMethod(GetType(), methodName, null, false);
			if (m == null) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			// an iterator method runs nothing until stepped, so Coroutines.Start may still refuse it
			IEnumerator routine = m.Invoke(this, m.GetParameters().Length == 1 ? new object[] { null } : null) as IEnumerator;
			return routine != null ? Coroutines.Start(this, routine, methodName) : null;
		}
		public void StopCoroutine(string methodName) { Coroutines.Stop(this, methodName); }
		public void StopAllCoroutines() { Coroutines.StopAll(this); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Invokes.Add(this, methodName, time, repeatRate, true); }
		public void CancelInvoke() { Invokes.Cancel(this, null); }
	}
}
