// Stand-in for UnityEngine.Time: scaled game time, advanced by the engine's frame loop.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale = 1;
		public static int frameCount { get; private set; }

		internal static void advance(float frameTime)
		{
			deltaTime = frameTime * timeScale;
			time += deltaTime;
			frameCount++;
		}

		internal static void reset()
		{
			time = 0;
			deltaTime = 0;
			timeScale = 1;
			frameCount = 0;
		}
	}
}
