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

	private static List<string> lines;

	public static List<string> runWith(string[] args, params string[] commands)
	{
		lines = new List<string>();
		Player.start(args, l => lines.Add(l));
		more(commands);
		return new List<string>(lines);
	}

	/// <summary>Goes on with the running game: what it printed for these commands.</summary>
	public static List<string> more(params string[] commands)
	{
		int from = lines.Count;
		Player.play(commands);
		Assert.Empty(Engine.errors);
		return lines.GetRange(from, lines.Count - from);
	}

	public const string EASY = "tap 240 210", NORMAL = "tap 240 160", HARD = "tap 240 110";

	/// <summary>From the title to level 1 on a difficulty, past its two help slides, then the commands.</summary>
	public static List<string> level1(string difficulty, params string[] commands)
	{
		return run(new[] { "tap 240 160", "wait 1", "tap 120 160", difficulty, "wait 0.5", "tap 240 160", "tap 240 160" }.Concat(commands).ToArray());
	}

	public static int count(List<string> lines, string start) { return lines.Count(l => l.StartsWith(start)); }

	/// <summary>Fresh saved state, with the given saved level results, as a newly installed game has.</summary>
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
		GameGlobals.resetState();
	}

	/// <summary>The lines of the last `show`.</summary>
	public static List<string> screen(List<string> lines)
	{
		int start = lines.FindLastIndex(l => l.StartsWith("screen: "));
		return lines.Skip(start).TakeWhile((l, i) => 0 == i || !l.StartsWith("screen: ")).ToList();
	}

	public static string line(List<string> lines, string start) { return lines.FirstOrDefault(l => l.StartsWith(start)); }
}
