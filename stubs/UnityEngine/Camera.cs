// Stand-in for UnityEngine.Camera: orthographic, looking along +z at its transform's x and y.
namespace UnityEngine
{
	public class Camera : Component
	{
		public float orthographicSize = 160;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.activeObjects())
					if ("MainCamera" == go.tag && go.GetComponent(typeof(Camera))) return (Camera)go.GetComponent(typeof(Camera));
				return null;
			}
		}

		public float pixelWidth { get { return Screen.width; } }
		public float pixelHeight { get { return Screen.height; } }

		private float worldPerPixel { get { return 2 * orthographicSize / pixelHeight; } }

		/// <summary>
		/// This is always orthographic and ignores rotation, unlike Unity, which also applies the
		/// transform's rotation, and a perspective projection when one is set.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - 0.5f * pixelWidth) * worldPerPixel, c.y + (p.y - 0.5f * pixelHeight) * worldPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / worldPerPixel + 0.5f * pixelWidth, (p.y - c.y) / worldPerPixel + 0.5f * pixelHeight, p.z - c.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 p) { return new Vector3(p.x * pixelWidth, p.y * pixelHeight, p.z); }

		public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(ViewportToScreenPoint(p)); }

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			return new Ray(origin, new Vector3(0, 0, 1));
		}
	}
}
