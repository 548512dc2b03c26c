// Stand-in for the Unity engine: Transform (hierarchy, local and world position / rotation / scale)
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		[NoCopy] internal Transform m_Parent;
		[NoCopy] internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 m_LocalPosition = Vector3.zero;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }

		public Vector3 position {
			get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = (object)m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = (object)m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale {
			get { return (object)m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		// the world position, rotation and scale stay
		public Transform parent {
			get { return m_Parent; }
			set {
				if (ReferenceEquals(value, m_Parent)) return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if ((object)m_Parent != null) m_Parent.children.Remove(this);
				m_Parent = value;
				if ((object)value != null) value.children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = (object)value == null ? Vector3.one : value.lossyScale;
				m_LocalScale = new Vector3(ps.x != 0f ? s.x / ps.x : s.x, ps.y != 0f ? s.y / ps.y : s.y, ps.z != 0f ? s.z / ps.z : s.z);
				Engine.RefreshActivation(gameObject);
			}
		}
		public Transform root { get { Transform t = this; while ((object)t.m_Parent != null) t = t.m_Parent; return t; } }
		/// <summary>
		/// This loops over a copy of the children taken at the start, so children added or detached
		/// during the loop do not affect it, unlike Unity, whose enumerator reads the live children
		/// by index.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
		// a path of child names separated by '/'
		public Transform Find(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				if (part.Length == 0) continue;
				Transform found = null;
				foreach (Transform c in t.children) if (c.name == part && !c.destroyed) { found = c; break; }
				if ((object)found == null) return null;
				t = found;
			}
			return t;
		}

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 v = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
			return (object)m_Parent == null ? v : m_Parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 v = (object)m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
			v = Quaternion.Inverse(m_LocalRotation) * (v - m_LocalPosition);
			return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
		}
		static float Div(float a, float b) { return b != 0f ? a / b : 0f; }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo) {
			if (relativeTo == Space.World) position += translation;
			else position += TransformDirection(translation);
		}
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }
		public void Rotate(Vector3 eulerAngles, Space relativeTo) {
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) m_LocalRotation = m_LocalRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }
		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
		public void Rotate(Vector3 axis, float angle, Space relativeTo) {
			if (relativeTo == Space.Self) m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis);
			else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1E-12f) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}
}
