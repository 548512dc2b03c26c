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

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }

		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while ((object)t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
		public void SetParent(Transform parent) { SetParent(parent, true); }
		public void SetParent(Transform newParent, bool worldPositionStays) {
			if (ReferenceEquals(newParent, m_Parent)) return;
			for (Transform t = newParent; (object)t != null; t = t.m_Parent) if (ReferenceEquals(t, this)) return;
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			if ((object)m_Parent != null) m_Parent.children.Remove(this);
			m_Parent = newParent;
			if ((object)newParent != null) newParent.children.Add(this);
			if (worldPositionStays) {
				position = p;
				rotation = r;
				Vector3 ps = (object)newParent == null ? Vector3.one : newParent.lossyScale;
				m_LocalScale = new Vector3(ps.x != 0f ? s.x / ps.x : s.x, ps.y != 0f ? s.y / ps.y : s.y, ps.z != 0f ? s.z / ps.z : s.z);
			}
			Engine.RefreshActivation(gameObject);
		}
		public void DetachChildren() { foreach (Transform c in children.ToArray()) c.SetParent(null, true); }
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
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 v = (object)m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
			v = Quaternion.Inverse(m_LocalRotation) * (v - m_LocalPosition);
			return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
		}
		public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }
		static float Div(float a, float b) { return b != 0f ? a / b : 0f; }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public Vector3 TransformDirection(float x, float y, float z) { return rotation * new Vector3(x, y, z); }
		public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }
		public Vector3 InverseTransformDirection(float x, float y, float z) { return InverseTransformDirection(new Vector3(x, y, z)); }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo) {
			if (relativeTo == Space.World) position += translation;
			else position += TransformDirection(translation);
		}
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
		public void Translate(Vector3 translation, Transform relativeTo) {
			if ((object)relativeTo != null) position += relativeTo.TransformDirection(translation);
			else position += translation;
		}

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }
		public void Rotate(Vector3 eulerAngles, Space relativeTo) {
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) m_LocalRotation = m_LocalRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }
		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) { Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo); }
		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
		public void Rotate(Vector3 axis, float angle, Space relativeTo) {
			if (relativeTo == Space.Self) m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis);
			else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1E-12f) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}
}
