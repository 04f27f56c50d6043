/*
 * Exercises LevelsSerializer directly on an engine whose only loaded scene is 1Level, so each save
 * is recorded under that level's name. The tests check which score replaces a stored one and that
 * a stored hash guards the values.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class ProgressTests
{
	public ProgressTests()
	{
		// Resetting the engine and clearing PlayerPrefs keeps every test independent of the ones
		// before it.
		Engine.reset();
		PlayerPrefs.DeleteAll();
		Engine.addScene("1Level", () => { });
		Engine.start("1Level");
	}

	/// <summary>
	/// Boxed value read back for 1Level; Assert.Equal compares it with an int literal through
	/// object equality.
	/// </summary>
	private static object saved() { return new LevelsSerializer().loadLevelsInfo()["1Level"]; }

	[Fact]
	public void savedProgressLoadsBackAndOnlyAHigherScoreReplacesIt()
	{
		new LevelsSerializer().saveLevelsInfo(GameDifficulty.NORMAL, LevelState.COMPLETED);
		Assert.Equal(3, saved());
		// EASY with PERFECT_COMPLETED gives a lower score here, so the stored 3 stays.
		new LevelsSerializer().saveLevelsInfo(GameDifficulty.EASY, LevelState.PERFECT_COMPLETED);
		Assert.Equal(3, saved());
		// HARD COMPLETED gives 5, which is higher than 3 and so replaces it.
		new LevelsSerializer().saveLevelsInfo(GameDifficulty.HARD, LevelState.COMPLETED);
		Assert.Equal(5, saved());
	}

	[Fact]
	public void aValueChangedBehindTheHashLoadsAsNoProgress()
	{
		new LevelsSerializer().saveLevelsInfo(GameDifficulty.EASY, LevelState.COMPLETED);
		// Writing the pref directly leaves LEVEL_PROGRESS_HASH stale, so the load rejects all the
		// progress.
		PlayerPrefs.SetInt("LEVEL_PROGRESS_1Level", 6);
		Assert.Empty(new LevelsSerializer().loadLevelsInfo());
	}
}
