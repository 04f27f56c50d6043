// Stand-in for UnityEngine.Application: levels load at the end of the frame through the engine.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }
		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }

		public static void LoadLevel(string name) { Engine.loadLevel(name); }

		public static void Quit()
		{
			Engine.quit = true;
			Engine.write("quit");
		}
	}
}
