// Stand-in for the Unity engine: the coroutine scheduler (runs after Update, on scaled simulated time)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	internal static class Coroutines {
		static readonly List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName) {
			if (routine == null || owner.destroyed) return null;
			if (!owner.m_GameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			running.Add(c);
			Advance(c);
			return c;
		}

		// runs the coroutine up to its next wait
		static void Advance(Coroutine c) {
			while (!c.done) {
				bool moved;
				try {
					moved = c.routine.MoveNext();
				} catch (Exception e) {
					Debug.LogException(e);
					c.done = true;
					return;
				}
				if (c.done) return;
				if (!moved) { c.done = true; return; }
				object y = c.routine.Current;
				c.waitFor = null;
				c.waitUntil = -1f;
				c.waitFrame = Time.frameCount;
				if (y is WaitForSeconds) {
					c.waitUntil = Time.time + ((WaitForSeconds)y).m_Seconds;
					return;
				}
				if (y is Coroutine) {
					if (((Coroutine)y).done) continue;
					c.waitFor = y;
					return;
				}
				// Any yielded value other than WaitForSeconds, Coroutine or WWW (WaitForEndOfFrame
				// and WaitForFixedUpdate included) resumes only on the next frame's pass after
				// Update in this stub, whereas Unity resumes those at the end of the same frame or
				// after the fixed step.
				if (y is WWW) c.waitFor = y;
				return;
			}
		}

		static bool Ready(Coroutine c) {
			if (c.waitFor is Coroutine) return ((Coroutine)c.waitFor).done;
			if (c.waitFor is WWW) return ((WWW)c.waitFor).isDone;
			if (c.waitUntil >= 0f) return Time.time >= c.waitUntil && Time.frameCount > c.waitFrame;
			return Time.frameCount > c.waitFrame;
		}

		internal static void Process() {
			int n = running.Count;
			for (int i = 0; i < n; i++) {
				Coroutine c = running[i];
				if (c.done) continue;
				if (c.owner.destroyed) { c.done = true; continue; }
				if (Ready(c)) Advance(c);
			}
			running.RemoveAll(c => c.done);
		}

		internal static void Stop(MonoBehaviour owner, string methodName) {
			foreach (Coroutine c in running) if (ReferenceEquals(c.owner, owner) && c.methodName == methodName) c.done = true;
		}
		internal static void StopAll(MonoBehaviour owner) {
			foreach (Coroutine c in running) if (ReferenceEquals(c.owner, owner)) c.done = true;
		}
		internal static void Clear() {
			foreach (Coroutine c in running) c.done = true;
			running.Clear();
		}
	}
}
