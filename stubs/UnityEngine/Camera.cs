// Stands in for the Unity engine: Camera, projecting plainly (perspective from the transform and
// fieldOfView, or orthographic) onto its rect of the fixed screen.
namespace UnityEngine
{

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; } = 0.3f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (var go in Engine.Objects())
				{
					if (!go.activeInHierarchy) continue;
					foreach (var c in go.mComponents)
						if (c is Camera cam && cam.enabled)
						{
							if (go.tag == "MainCamera") return cam;
							if (first == null) first = cam;
						}
				}
				return first;
			}
		}
		public static Camera current { get { return main; } }

		public Rect pixelRect { get { var r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); } }
		public float aspect { get { var r = pixelRect; return r.height == 0f ? 1f : r.width / r.height; } }

		// Half extents of the view at distance 1 (perspective) or of the whole view (orthographic).
		Vector2 Half(float z)
		{
			float h = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * aspect, h);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			var h = Half(v.z);
			var r = pixelRect;
			float vx = h.x == 0f ? 0.5f : 0.5f + v.x / h.x * 0.5f, vy = h.y == 0f ? 0.5f : 0.5f + v.y / h.y * 0.5f;
			return new Vector3(r.x + vx * r.width, r.y + vy * r.height, v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			var r = pixelRect;
			float vx = r.width == 0f ? 0f : (s.x - r.x) / r.width, vy = r.height == 0f ? 0f : (s.y - r.y) / r.height;
			var h = Half(s.z);
			var v = new Vector3((vx * 2f - 1f) * h.x, (vy * 2f - 1f) * h.y, s.z);
			return transform.position + transform.rotation * v;
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			var o = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
			var d = orthographic ? transform.forward : ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane + 1f)) - o;
			return new Ray(o, d);
		}
		// World to camera space (camera looks down -z there, as in Unity).
		public Matrix4x4 worldToCameraMatrix
		{
			get { return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse; }
		}
	}
}
