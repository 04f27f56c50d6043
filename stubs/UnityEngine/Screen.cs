// Stand-in for UnityEngine.Screen and the orientation types; the host sets the size.
namespace UnityEngine
{
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public static class Screen
	{
		/// <summary>
		/// Writable here; read-only in Unity.
		/// </summary>
		public static int width = 480;
		public static int height = 320;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	public static class iPhoneKeyboard
	{
		public static bool autorotateToPortrait = true;
		public static bool autorotateToPortraitUpsideDown = true;
		public static bool autorotateToLandscapeLeft = true;
		public static bool autorotateToLandscapeRight = true;
	}
}
