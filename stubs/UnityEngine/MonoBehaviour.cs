// Stand-in for the Unity engine: MonoBehaviour (coroutines, Invoke)
using System.Collections;
using System.Reflection;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		[NoCopy] internal bool started;
		[NoCopy] internal System.Action updateCall, lateUpdateCall, fixedUpdateCall;


		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return StartCoroutine(methodName, value, true); }
		Coroutine StartCoroutine(string methodName, object value, bool hasValue) {
			MethodInfo m = Engine.FindMethod(GetType(), methodName, hasValue ? value : null, hasValue);
			if (m == null) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if (!m_GameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			object result = m.GetParameters().Length == 1 ? m.Invoke(this, new object[] { value }) : m.Invoke(this, null);
			IEnumerator routine = result as IEnumerator;
			return routine != null ? Coroutines.Start(this, routine, methodName) : null;
		}
		public void StopCoroutine(string methodName) { Coroutines.Stop(this, methodName); }
		public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, routine); }
		public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, routine); }
		public void StopAllCoroutines() { Coroutines.StopAll(this); }

		public void Invoke(string methodName, float time) { Invokes.Add(this, methodName, time, 0f, false); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Invokes.Add(this, methodName, time, repeatRate, true); }
		public void CancelInvoke() { Invokes.Cancel(this, null); }
		public void CancelInvoke(string methodName) { Invokes.Cancel(this, methodName); }
		public bool IsInvoking() { return Invokes.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Invokes.IsInvoking(this, methodName); }
	}
}
