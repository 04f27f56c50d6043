// Stand-in for the OpenFeint leaderboard plug-in: no network, each call writes a line of what was sent.
using UnityEngine;

public class OpenFeint
{
	public static void SubmitHighScore(long score, string displayText, long leaderboardId, bool silently)
	{
		Engine.write("leaderboard " + leaderboardId + ": " + score + " \"" + displayText + "\"");
	}

	public static void SetDashboardOrientation(DeviceOrientation orientation)
	{
		Engine.write("leaderboard dashboard: " + orientation);
	}
}
