// Stand-in for UnityEngine.Debug: each message is a log line.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Engine.write("log: " + message); }
	}
}
