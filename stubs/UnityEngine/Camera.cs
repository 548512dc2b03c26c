// Stand-in for the Unity engine: Camera (projection math for the screen / world conversions; draws nothing)
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Camera : Behaviour {
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public int cullingMask = -1;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture;
		[NoCopy] float m_Aspect = -1f;

		// the enabled camera tagged "MainCamera" (first made)
		public static Camera main {
			get {
				foreach (Camera c in Engine.cameras) if (!c.destroyed && c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		public static Camera current { get { return main; } }
		public static Camera[] allCameras {
			get {
				List<Camera> list = new List<Camera>();
				foreach (Camera c in Engine.cameras) if (!c.destroyed && c.enabled && c.gameObject.activeInHierarchy) list.Add(c);
				return list.ToArray();
			}
		}

		public Rect pixelRect {
			get { float w = ScreenW, h = ScreenH; return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h); }
			set { float w = ScreenW, h = ScreenH; rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h); }
		}
		float ScreenW { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		float ScreenH { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		public float aspect {
			get { if (m_Aspect > 0f) return m_Aspect; Rect r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; }
			set { m_Aspect = value; }
		}
		public void Render() { }

		public Vector3 ScreenToViewportPoint(Vector3 p) { Rect r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
		public Vector3 ViewportToScreenPoint(Vector3 p) { Rect r = pixelRect; return new Vector3(r.x + p.x * r.width, r.y + p.y * r.height, p.z); }

		// viewport (0..1) and a distance along the view direction to world
		public Vector3 ViewportToWorldPoint(Vector3 p) {
			float nx = p.x * 2f - 1f, ny = p.y * 2f - 1f;
			Transform t = transform;
			if (orthographic) return t.position + t.right * (nx * orthographicSize * aspect) + t.up * (ny * orthographicSize) + t.forward * p.z;
			float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 dir = t.forward + t.right * (nx * tan * aspect) + t.up * (ny * tan);
			return t.position + dir * p.z;
		}
		public Vector3 WorldToViewportPoint(Vector3 p) {
			Transform t = transform;
			Vector3 local = Quaternion.Inverse(t.rotation) * (p - t.position);
			if (orthographic) return new Vector3((local.x / (orthographicSize * aspect) + 1f) * 0.5f, (local.y / orthographicSize + 1f) * 0.5f, local.z);
			float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float z = local.z != 0f ? local.z : 1E-6f;
			return new Vector3((local.x / (z * tan * aspect) + 1f) * 0.5f, (local.y / (z * tan) + 1f) * 0.5f, local.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }

		public Ray ViewportPointToRay(Vector3 p) {
			if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward);
			Vector3 near = ViewportToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			return new Ray(near, near - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(ScreenToViewportPoint(p)); }

		internal static void Reset() { }
	}
}
