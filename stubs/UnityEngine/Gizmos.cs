// Stand-in for UnityEngine.Gizmos: what is drawn is recorded for the host to list.
namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to) { Engine.drawn.Add("line " + from + " " + to + " " + color); }

		public static void DrawWireCube(Vector3 center, Vector3 size) { Engine.drawn.Add("wire cube " + center + " size " + size + " " + color); }

		public static void DrawSphere(Vector3 center, float radius) { Engine.drawn.Add("sphere " + center + " radius " + radius + " " + color); }
	}
}
