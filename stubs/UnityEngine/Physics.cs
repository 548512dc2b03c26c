// Stand-in for the Unity engine: Physics, plainly: world axis-aligned boxes; each frame newly overlapping colliders
// get OnTriggerEnter(other) (OnCollisionEnter(Collision) when neither is a trigger and one has a non-kinematic
// Rigidbody) on their own object and on the object of their nearest Rigidbody.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Physics {
		struct Pair { public Collider a, b; }
		static Dictionary<long, Pair> touching = new Dictionary<long, Pair>();

		internal static void Reset() { touching = new Dictionary<long, Pair>(); }

		static long Key(Collider a, Collider b) {
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
		}

		internal static void Step() {
			List<Collider> live = new List<Collider>();
			foreach (Collider c in Engine.colliders) if (c.live) live.Add(c);
			int n = live.Count;
			Bounds[] boxes = new Bounds[n];
			Rigidbody[] bodies = new Rigidbody[n];
			int[] order = new int[n];
			float[] minX = new float[n];
			for (int i = 0; i < n; i++) {
				boxes[i] = live[i].bounds;
				bodies[i] = live[i].attachedRigidbody;
				order[i] = i;
				minX[i] = boxes[i].min.x;
			}
			Array.Sort(minX, order);
			Dictionary<long, Pair> now = new Dictionary<long, Pair>();
			for (int oi = 0; oi < n; oi++) {
				int i = order[oi];
				Vector3 amin = boxes[i].min, amax = boxes[i].max;
				for (int oj = oi + 1; oj < n; oj++) {
					int j = order[oj];
					Vector3 bmin = boxes[j].min, bmax = boxes[j].max;
					if (bmin.x >= amax.x) break;
					if (bmax.x <= amin.x || bmin.y >= amax.y || bmax.y <= amin.y || bmin.z >= amax.z || bmax.z <= amin.z) continue;
					Collider a = live[i], b = live[j];
					if (ReferenceEquals(a.m_GameObject, b.m_GameObject)) continue;
					if ((object)bodies[i] != null && ReferenceEquals(bodies[i], bodies[j])) continue;
					now[Key(a, b)] = new Pair { a = a, b = b };
				}
			}
			Dictionary<long, Pair> before = touching;
			touching = now;
			foreach (KeyValuePair<long, Pair> kv in now) {
				if (before.ContainsKey(kv.Key)) continue;
				Pair p = kv.Value;
				if (!p.a.live || !p.b.live) continue;
				if (!p.a.isTrigger && !p.b.isTrigger && (Dynamic(p.a) || Dynamic(p.b))) {
					Send(p.a, "OnCollisionEnter", new Collision { m_Collider = p.b });
					if (p.a.live && p.b.live) Send(p.b, "OnCollisionEnter", new Collision { m_Collider = p.a });
				} else {
					// Every other new overlap gets OnTriggerEnter, even two non-trigger colliders
					// with no Rigidbody, a pair for which Unity sends no message at all.
					Send(p.a, "OnTriggerEnter", p.b);
					if (p.a.live && p.b.live) Send(p.b, "OnTriggerEnter", p.a);
				}
			}
		}

		static bool Dynamic(Collider c) { Rigidbody rb = c.attachedRigidbody; return (object)rb != null && !rb.isKinematic; }

		static void Send(Collider self, string message, object arg) {
			GameObject own = self.m_GameObject;
			Rigidbody rb = self.attachedRigidbody;
			Engine.SendMessage(own, message, arg, true, SendMessageOptions.DontRequireReceiver);
			if ((object)rb != null && !ReferenceEquals(rb.m_GameObject, own) && !rb.destroyed)
				Engine.SendMessage(rb.m_GameObject, message, arg, true, SendMessageOptions.DontRequireReceiver);
		}

		// ---- raycasts (a ray starting inside a box does not hit it, as Unity)

		internal static bool HitBox(Collider c, Ray ray, out float distance) {
			Bounds b = c.bounds;
			distance = 0f;
			if (b.Contains(ray.origin)) return false;
			return b.IntersectRay(ray, out distance);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) {
			Ray ray = new Ray(origin, direction);
			hitInfo = new RaycastHit();
			Collider nearest = null;
			float nearestD = distance;
			foreach (Collider c in Engine.colliders) {
				if (!c.live || (layerMask & (1 << c.m_GameObject.layer)) == 0) continue;
				float d;
				if (HitBox(c, ray, out d) && d <= nearestD) { nearest = c; nearestD = d; }
			}
			if ((object)nearest == null) return false;
			hitInfo = new RaycastHit { distance = nearestD, collider = nearest };
			return true;
		}
	}
}
