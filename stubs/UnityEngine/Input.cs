// Stand-in for UnityEngine.Input, fed by the host before each frame and cleared after it.
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		/// <summary>The touches of this frame, set by the host.</summary>
		public static Touch[] touches = new Touch[0];
		/// <summary>The key released on this frame, set by the host.</summary>
		public static KeyCode keyUp = KeyCode.None;
		public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;
		public static Vector3 acceleration = Vector3.zero;

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		// A phone's first touch acts as the mouse.
		public static bool GetMouseButtonDown(int button) { return 0 == button && 0 < touches.Length && TouchPhase.Began == touches[0].phase; }

		public static bool GetMouseButtonUp(int button) { return 0 == button && 0 < touches.Length && TouchPhase.Ended == touches[0].phase; }

		public static bool GetKeyUp(KeyCode key) { return key == keyUp; }

		internal static void clear()
		{
			touches = new Touch[0];
			keyUp = KeyCode.None;
		}

		internal static void reset()
		{
			clear();
			deviceOrientation = DeviceOrientation.LandscapeLeft;
			acceleration = Vector3.zero;
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
	}
}
