using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs the player on commands, as a person types them, and reads what it printed.
/// </summary>
public static class Play
{
	public static List<string> run(params string[] commands) { return runWith(new string[0], commands); }

	public static List<string> runWith(string[] args, params string[] commands)
	{
		List<string> lines = new List<string>();
		Player.run(args, commands, lines.Add);
		Assert.Empty(Engine.errors);
		return lines;
	}

	/// <summary>Fresh saved state, with the given saved level results.</summary>
	public static void saved(params object[] levelAndScore)
	{
		PlayerPrefs.DeleteAll();
		System.Collections.Hashtable levels = new System.Collections.Hashtable();
		for (int i = 0; i < levelAndScore.Length; i += 2)
		{
			levels[levelAndScore[i]] = levelAndScore[i + 1];
			PlayerPrefs.SetInt("LEVEL_PROGRESS_" + levelAndScore[i], (int)levelAndScore[i + 1]);
		}
		PlayerPrefs.SetString("LEVEL_PROGRESS_HASH", new LevelsInfoTools(levels).getMD5());
	}

	/// <summary>The lines of the last `show`.</summary>
	public static List<string> screen(List<string> lines)
	{
		int start = lines.FindLastIndex(l => l.StartsWith("screen: "));
		return lines.Skip(start).TakeWhile((l, i) => 0 == i || !l.StartsWith("screen: ")).ToList();
	}

	public static string line(List<string> lines, string start) { return lines.FirstOrDefault(l => l.StartsWith(start)); }
}
