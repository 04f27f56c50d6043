// Stand-in for UnityEngine.Physics, Ray and RaycastHit: rays along the camera's +z.
namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;

		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>Every active collider the ray crosses, triggers too, but none on layer 2.</summary>
		public static RaycastHit[] RaycastAll(Ray ray) { return Engine.raycast(ray).ToArray(); }
	}

	public static class LayerMask
	{
		public static int NameToLayer(string layerName) { return "Ignore Raycast" == layerName ? 2 : "Default" == layerName ? 0 : -1; }
	}
}
