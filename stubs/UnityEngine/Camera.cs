// Stand-in for the Unity engine: Camera (projection math for the screen / world conversions; draws nothing)
namespace UnityEngine {
	public sealed class Camera : Behaviour {
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public int cullingMask = -1;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture;

		// the enabled camera tagged "MainCamera" (first made)
		public static Camera main {
			get {
				foreach (Camera c in Engine.cameras) if (!c.destroyed && c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		public Rect pixelRect {
			get { float w = ScreenW, h = ScreenH; return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h); }
		}
		float ScreenW { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		float ScreenH { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		public float aspect { get { Rect r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; } }
		/// <summary>
		/// Does nothing, unlike Unity, which renders the camera's view into its target.
		/// </summary>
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

		public Ray ViewportPointToRay(Vector3 p) {
			Vector3 near = ViewportToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			return new Ray(near, orthographic ? transform.forward : near - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(ScreenToViewportPoint(p)); }
	}
}
