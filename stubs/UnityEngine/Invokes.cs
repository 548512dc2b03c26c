// Stand-in for the Unity engine: Invoke / InvokeRepeating schedule (scaled simulated time)
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	internal static class Invokes {
		class Entry {
			public MonoBehaviour owner;
			public string name;
			public double time;
			public float rate;
			public bool repeat, cancelled;
		}
		static readonly List<Entry> entries = new List<Entry>();

		internal static void Add(MonoBehaviour owner, string name, float time, float rate, bool repeat) {
			if (owner.destroyed) return;
			entries.Add(new Entry { owner = owner, name = name, time = Time.s_Time + time, rate = rate, repeat = repeat });
		}

		internal static void Process() {
			int n = entries.Count;
			for (int i = 0; i < n; i++) {
				Entry e = entries[i];
				if (e.cancelled) continue;
				if (e.owner.destroyed) { e.cancelled = true; continue; }
				if (e.time > Time.s_Time + 1e-7) continue;
				if (e.repeat) e.time += e.rate > 0f ? e.rate : (Time.s_Time - e.time);
				else e.cancelled = true;
				MethodInfo m = Engine.FindMethod(e.owner.GetType(), e.name, null, false);
				if (m == null) {
					Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
					e.cancelled = true;
					continue;
				}
				Engine.Invoke(e.owner, m, null);
			}
			entries.RemoveAll(e => e.cancelled);
		}

		internal static void Cancel(MonoBehaviour owner, string name) {
			foreach (Entry e in entries) if (ReferenceEquals(e.owner, owner) && (name == null || e.name == name)) e.cancelled = true;
		}

		internal static void Clear() { entries.Clear(); }
	}
}
