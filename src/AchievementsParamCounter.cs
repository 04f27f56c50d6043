/*
 * Keeps persistent integer counters of player actions and opens achievements when a counter
 * reaches a threshold. Counters and achievement sets live in static arrays indexed by casting
 * AchievementsIntParameter to int, so gameplay code can call the static incIntParameter or
 * setIntParameter from anywhere. Each of those calls clamps the value, writes it to PlayerPrefs
 * and runs check on every achievement in that counter's set. Awake must run first: it loads the
 * stored counters and fills the sets. On the map scene it also refreshes achievement progress and
 * submits the gold total to a leaderboard.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Controls achievements flow. Manages and counts all related parameters.
/// </summary>
[System.Serializable]
public class AchievementsParamCounter : MonoBehaviour {
	/// <summary>
	/// This is the upper clamp for every counter, applied on both increment and set. There is no
	/// lower clamp, so negative values pass through unchanged.
	/// </summary>
	private static int INT_PARAM_MAX = 10000000;
	/// <summary>
	/// These strings are also the PlayerPrefs keys. Their order must match the numeric values of
	/// AchievementsIntParameter, because those values index this array, intParameters and
	/// achievements alike.
	/// </summary>
	private static string[] INT_PARAMETER_KEYS = new string[] {
		"WavesFinished",
		"TowersBuilt",
		"EnemiesKilled",
		"LootsCollected",
		"GoldsEarned",
		"HeroLevelsObtained",
		"CelticBossesKilled",
		"FarTowersBuilt",
		"MixedTowersBuilt",
		"NearTowersBuilt",
		"SassanidBossesKilled",
		"CarthaginianBossesKilled",
		"BossesKilled",
		"CarthaginianLevelsCompleted",
		"CelticLevelsCompleted",
		"SassanidLevelsCompleted",
		"AllLevelsEasy",
		"AllLevelsNormal",
		"AllLevelsHard",
		"UnitsDead",
		"TowersSold"			
	};
	/// <summary>
	/// Awake refreshes progress and submits the leaderboard score only when this scene is loaded.
	/// </summary>
	private static string MAP_LEVEL_NAME = "Map";
	/// <summary>
	/// This is the prefix of the text sent with the gold score; 1500 gold gives "Gold earned:
	/// 1500".
	/// </summary>
	private static string GOLD_HIGHSCORE_MSG = "Gold earned: ";
	/// <summary>
	/// This identifier is passed with the gold score submission to pick the leaderboard.
	/// </summary>
	private static int GOLD_LEADERBOARD_ID = 590344;
	
	// Achievements counters
	private static int[] intParameters = new int[INT_PARAMETER_KEYS.Length];
	// Achievements sets
	private static ArrayList[] achievements = new ArrayList[INT_PARAMETER_KEYS.Length];	

	/// <summary>
	/// Rebuilds all static state each time the component wakes. Until it has run, every entry of
	/// achievements is null, which is why the increment, set and progress methods skip null sets
	/// instead of failing.
	/// </summary>
	public virtual void  Awake () {
		var parametersCount = INT_PARAMETER_KEYS.Length;
		for (var i = 0; i < parametersCount; i ++){
			// PlayerPrefs.GetInt returns 0 for a key that was never written, so a fresh install
			// starts every counter at zero.
			intParameters[i] = PlayerPrefs.GetInt(INT_PARAMETER_KEYS[i]);
			// A new list on each wake replaces the previous set, so loading the scene again does
			// not duplicate achievements.
			achievements[i] = new ArrayList();
		}
		// These three counters restart at zero in memory on every wake, while PlayerPrefs keeps
		// the old value until the next increment overwrites it. Their thresholds of 10 and 15
		// therefore have to be reached within one lifetime of this component.
		intParameters[(int)AchievementsIntParameter.FAR_TOWERS_BUILT] = 0;
		intParameters[(int)AchievementsIntParameter.MIXED_TOWERS_BUILT] = 0;
		intParameters[(int)AchievementsIntParameter.NEAR_TOWERS_BUILT] = 0;
		
		// WavesFinished
		achievements[(int)AchievementsIntParameter.WAVES_FINISHED].Add(
			new GeneralIntAchievement("663812", AchievementsIntParameter.WAVES_FINISHED, 1, true));
		// Each set holds the thresholds for one counter, and check tests every entry. A counter
		// jumping from 0 to 100 therefore opens the 1, 10 and 100 achievements in the same call.
		achievements[(int)AchievementsIntParameter.WAVES_FINISHED].Add(
			new GeneralIntAchievement("663822", AchievementsIntParameter.WAVES_FINISHED, 10, true));
		achievements[(int)AchievementsIntParameter.WAVES_FINISHED].Add(
			new GeneralIntAchievement("692332", AchievementsIntParameter.WAVES_FINISHED, 100, true));
		// TowersBuilt
		achievements[(int)AchievementsIntParameter.TOWERS_BUILT].Add(
			new GeneralIntAchievement("663832", AchievementsIntParameter.TOWERS_BUILT, 10, true));
		// The last constructor argument goes to AchievementBase as updateState. It is true for the
		// waves, towers built, enemies, loot, gold and boss-kill sets and false for all the
		// others.
		achievements[(int)AchievementsIntParameter.TOWERS_BUILT].Add(
			new GeneralIntAchievement("663862", AchievementsIntParameter.TOWERS_BUILT, 50, true));
		achievements[(int)AchievementsIntParameter.TOWERS_BUILT].Add(
			new GeneralIntAchievement("692342", AchievementsIntParameter.TOWERS_BUILT, 100, true));
		achievements[(int)AchievementsIntParameter.TOWERS_BUILT].Add(
			new GeneralIntAchievement("742862", AchievementsIntParameter.TOWERS_BUILT, 500, true));
		// FarTowersBuilt
		achievements[(int)AchievementsIntParameter.FAR_TOWERS_BUILT].Add(
			new GeneralIntAchievement("692352", AchievementsIntParameter.FAR_TOWERS_BUILT, 10, false));
		// MixedTowersBuilt
		achievements[(int)AchievementsIntParameter.MIXED_TOWERS_BUILT].Add(
			new GeneralIntAchievement("692372", AchievementsIntParameter.MIXED_TOWERS_BUILT, 10, false));
		// NearTowersBuilt
		achievements[(int)AchievementsIntParameter.NEAR_TOWERS_BUILT].Add(
			new GeneralIntAchievement("692392", AchievementsIntParameter.NEAR_TOWERS_BUILT, 10, false));
		// FarTowersBuilt
		achievements[(int)AchievementsIntParameter.FAR_TOWERS_BUILT].Add(
			new GeneralIntAchievement("692362", AchievementsIntParameter.FAR_TOWERS_BUILT, 15, false));
		// MixedTowersBuilt
		achievements[(int)AchievementsIntParameter.MIXED_TOWERS_BUILT].Add(
			new GeneralIntAchievement("692382", AchievementsIntParameter.MIXED_TOWERS_BUILT, 15, false));
		// NearTowersBuilt
		achievements[(int)AchievementsIntParameter.NEAR_TOWERS_BUILT].Add(
			new GeneralIntAchievement("692402", AchievementsIntParameter.NEAR_TOWERS_BUILT, 15, false));
		// TowersSold
		achievements[(int)AchievementsIntParameter.TOWERS_SOLD].Add(
			new GeneralIntAchievement("747862", AchievementsIntParameter.TOWERS_SOLD, 10, false));
		// The sold-tower thresholds of 10, 50 and 100 share one counter, so they open one after
		// another as that single count grows.
		achievements[(int)AchievementsIntParameter.TOWERS_SOLD].Add(
			new GeneralIntAchievement("747872", AchievementsIntParameter.TOWERS_SOLD, 50, false));
		achievements[(int)AchievementsIntParameter.TOWERS_SOLD].Add(
			new GeneralIntAchievement("747882", AchievementsIntParameter.TOWERS_SOLD, 100, false));
		// EnemiesKilled
		achievements[(int)AchievementsIntParameter.ENEMIES_KILLED].Add(
			new GeneralIntAchievement("663842", AchievementsIntParameter.ENEMIES_KILLED, 10, true));
		achievements[(int)AchievementsIntParameter.ENEMIES_KILLED].Add(
			new GeneralIntAchievement("663852", AchievementsIntParameter.ENEMIES_KILLED, 100, true));
		achievements[(int)AchievementsIntParameter.ENEMIES_KILLED].Add(
			new GeneralIntAchievement("692412", AchievementsIntParameter.ENEMIES_KILLED, 1000, true));
		// LootsCollected
		achievements[(int)AchievementsIntParameter.LOOTS_COLLECTED].Add(
			new GeneralIntAchievement("663872", AchievementsIntParameter.LOOTS_COLLECTED, 10, true));
		achievements[(int)AchievementsIntParameter.LOOTS_COLLECTED].Add(
			new GeneralIntAchievement("663882", AchievementsIntParameter.LOOTS_COLLECTED, 50, true));
		achievements[(int)AchievementsIntParameter.LOOTS_COLLECTED].Add(
			new GeneralIntAchievement("663892", AchievementsIntParameter.LOOTS_COLLECTED, 100, true));
		achievements[(int)AchievementsIntParameter.LOOTS_COLLECTED].Add(
			new GeneralIntAchievement("692422", AchievementsIntParameter.LOOTS_COLLECTED, 500, true));
		// Loot thresholds step through 10, 50, 100, 500 and 1000. On the map scene, updateProgress
		// reports progress toward each one the counter has not yet reached.
		achievements[(int)AchievementsIntParameter.LOOTS_COLLECTED].Add(
			new GeneralIntAchievement("692432", AchievementsIntParameter.LOOTS_COLLECTED, 1000, true));
		// GoldsEarned
		achievements[(int)AchievementsIntParameter.GOLDS_EARNED].Add(
			new GeneralIntAchievement("663902", AchievementsIntParameter.GOLDS_EARNED, 1000, true));
		// The gold thresholds compare against the cumulative GoldsEarned counter, which is the
		// same value updateLeaderBoards submits.
		achievements[(int)AchievementsIntParameter.GOLDS_EARNED].Add(
			new GeneralIntAchievement("692442", AchievementsIntParameter.GOLDS_EARNED, 10000, true));
		achievements[(int)AchievementsIntParameter.GOLDS_EARNED].Add(
			new GeneralIntAchievement("692452", AchievementsIntParameter.GOLDS_EARNED, 20000, true));
		achievements[(int)AchievementsIntParameter.GOLDS_EARNED].Add(
			new GeneralIntAchievement("692462", AchievementsIntParameter.GOLDS_EARNED, 50000, true));
		// HeroLevelsObtained
		// HeroExp2
		achievements[(int)AchievementsIntParameter.HERO_LEVELS_OBTAINED].Add(
			new GeneralIntAchievement("692502", AchievementsIntParameter.HERO_LEVELS_OBTAINED, 2, false));
		//HeroExp3
		achievements[(int)AchievementsIntParameter.HERO_LEVELS_OBTAINED].Add(
			new GeneralIntAchievement("692512", AchievementsIntParameter.HERO_LEVELS_OBTAINED, 3, false));
		// HeroExp4
		achievements[(int)AchievementsIntParameter.HERO_LEVELS_OBTAINED].Add(
			new GeneralIntAchievement("692542", AchievementsIntParameter.HERO_LEVELS_OBTAINED, 4, false));
		// HeroExp5
		achievements[(int)AchievementsIntParameter.HERO_LEVELS_OBTAINED].Add(
			new GeneralIntAchievement("692562", AchievementsIntParameter.HERO_LEVELS_OBTAINED, 5, false));
		// HeroExp6
		achievements[(int)AchievementsIntParameter.HERO_LEVELS_OBTAINED].Add(
			new GeneralIntAchievement("692582", AchievementsIntParameter.HERO_LEVELS_OBTAINED, 6, false));
		// HeroExp7
		achievements[(int)AchievementsIntParameter.HERO_LEVELS_OBTAINED].Add(
			new GeneralIntAchievement("692592", AchievementsIntParameter.HERO_LEVELS_OBTAINED, 7, false));
		// HeroExp8
		achievements[(int)AchievementsIntParameter.HERO_LEVELS_OBTAINED].Add(
			new GeneralIntAchievement("692602", AchievementsIntParameter.HERO_LEVELS_OBTAINED, 8, false));
		// HeroExp9
		achievements[(int)AchievementsIntParameter.HERO_LEVELS_OBTAINED].Add(
			new GeneralIntAchievement("692612", AchievementsIntParameter.HERO_LEVELS_OBTAINED, 9, false));
		// BossesKilled
		achievements[(int)AchievementsIntParameter.BOSSES_KILLED].Add(
			new GeneralIntAchievement("742842", AchievementsIntParameter.BOSSES_KILLED, 50, true));
		// BossesKilled is its own counter. Nothing here derives it from the three per-region boss
		// counters, so it grows only through its own increments.
		achievements[(int)AchievementsIntParameter.BOSSES_KILLED].Add(
			new GeneralIntAchievement("742852", AchievementsIntParameter.BOSSES_KILLED, 100, true));

		// CelticBossesKilled
		achievements[(int)AchievementsIntParameter.CELTIC_BOSSES_KILLED].Add(
			new GeneralIntAchievement("692652", AchievementsIntParameter.CELTIC_BOSSES_KILLED, 5, true));
		achievements[(int)AchievementsIntParameter.CELTIC_BOSSES_KILLED].Add(
			new GeneralIntAchievement("692692", AchievementsIntParameter.CELTIC_BOSSES_KILLED, 10, true));
		achievements[(int)AchievementsIntParameter.CELTIC_BOSSES_KILLED].Add(
			new GeneralIntAchievement("692702", AchievementsIntParameter.CELTIC_BOSSES_KILLED, 20, true));	
		// SassanidBossesKilled
		achievements[(int)AchievementsIntParameter.SASSANID_BOSSES_KILLED].Add(
			new GeneralIntAchievement("742722", AchievementsIntParameter.SASSANID_BOSSES_KILLED, 5, true));
		achievements[(int)AchievementsIntParameter.SASSANID_BOSSES_KILLED].Add(
			new GeneralIntAchievement("742742", AchievementsIntParameter.SASSANID_BOSSES_KILLED, 10, true));
		achievements[(int)AchievementsIntParameter.SASSANID_BOSSES_KILLED].Add(
			new GeneralIntAchievement("742762", AchievementsIntParameter.SASSANID_BOSSES_KILLED, 20, true));
		// CarthaginianBossesKilled
		achievements[(int)AchievementsIntParameter.CARTHAGINIAN_BOSSES_KILLED].Add(
			new GeneralIntAchievement("742812", AchievementsIntParameter.CARTHAGINIAN_BOSSES_KILLED, 5, true));
		achievements[(int)AchievementsIntParameter.CARTHAGINIAN_BOSSES_KILLED].Add(
			new GeneralIntAchievement("742822", AchievementsIntParameter.CARTHAGINIAN_BOSSES_KILLED, 10, true));
		achievements[(int)AchievementsIntParameter.CARTHAGINIAN_BOSSES_KILLED].Add(
			new GeneralIntAchievement("742832", AchievementsIntParameter.CARTHAGINIAN_BOSSES_KILLED, 20, true));
		// CarthaginianLevelsCompleted
		achievements[(int)AchievementsIntParameter.CARTHAGINIAN_LEVELS_COMPLETED].Add(
			new GeneralIntAchievement("747372", AchievementsIntParameter.CARTHAGINIAN_LEVELS_COMPLETED, 1, false));
		// CelticLevelsCompleted
		achievements[(int)AchievementsIntParameter.CELTIC_LEVELS_COMPLETED].Add(
			new GeneralIntAchievement("747382", AchievementsIntParameter.CELTIC_LEVELS_COMPLETED, 1, false));
		// SassanidLevelsCompleted
		achievements[(int)AchievementsIntParameter.SASSANID_LEVELS_COMPLETED].Add(
			new GeneralIntAchievement("747392", AchievementsIntParameter.SASSANID_LEVELS_COMPLETED, 1, false));
		// AllLevelsEasy
		achievements[(int)AchievementsIntParameter.ALL_LEVELS_EASY].Add(
			new GeneralIntAchievement("747412", AchievementsIntParameter.ALL_LEVELS_EASY, 1, false));
		// AllLevelsNormal
		achievements[(int)AchievementsIntParameter.ALL_LEVELS_NORMAL].Add(
			new GeneralIntAchievement("747422", AchievementsIntParameter.ALL_LEVELS_NORMAL, 1, false));
		// AllLevelsHard
		achievements[(int)AchievementsIntParameter.ALL_LEVELS_HARD].Add(
			new GeneralIntAchievement("747432", AchievementsIntParameter.ALL_LEVELS_HARD, 1, false));
		// UnitsLost
		achievements[(int)AchievementsIntParameter.UNITS_DEAD].Add(
			new GeneralIntAchievement("747832", AchievementsIntParameter.UNITS_DEAD, 100, false));
		// The UnitsDead thresholds are 100, 1000 and 5000. Every threshold in this method lies
		// below the 10,000,000 clamp, so all of them stay reachable.
		achievements[(int)AchievementsIntParameter.UNITS_DEAD].Add(
			new GeneralIntAchievement("747842", AchievementsIntParameter.UNITS_DEAD, 1000, false));
		achievements[(int)AchievementsIntParameter.UNITS_DEAD].Add(
			new GeneralIntAchievement("747852", AchievementsIntParameter.UNITS_DEAD, 5000, false));
		
		
		// Application.loadedLevelName is the current scene's name. Progress and the leaderboard
		// are handled only on the map scene, and only after every set above exists.
		if (MAP_LEVEL_NAME == Application.loadedLevelName){
			updateAllAchievementsProgress();		
			updateLeaderBoards();
		}
	}
	
	/**
	 * Inc param by value at 1
	 */
	public static  void  incIntParameter ( AchievementsIntParameter param  ){
		// This is a single-step shortcut for the overload below.
		incIntParameter(param, 1);
	}
	
	/**
	 * Inc param by specified value
	 */
	public static  void  incIntParameter ( AchievementsIntParameter param ,   int incValue  ){
		// The value is added first and then clamped. For example, 9,999,998 plus 5 gives
		// 10,000,003, which is stored as 10,000,000. Because the stored value never exceeds the
		// clamp, small increments cannot overflow int.
		intParameters[(int)param] += incValue;
		if (intParameters[(int)param] > INT_PARAM_MAX){
			intParameters[(int)param] = INT_PARAM_MAX;
		}
		// The value is written on every call, so the counter survives scene changes and restarts
		// without a separate save step.
		PlayerPrefs.SetInt(INT_PARAMETER_KEYS[(int)param], intParameters[(int)param]);
		var achievementSet = achievements[(int)param];
		// A set is null only before Awake has filled it, and the counter has already been saved by
		// then.
		if (null == achievementSet)
			return;
		var counter = achievementSet.Count;
		for (var i = 0; i < counter; i ++){
			var achievement = achievementSet[i] as AchievementBase;
			// Every threshold in the set is checked on each change, not only the next unreached
			// one.
			achievement.check();
		}
	}
	
	/**
	 * Set param by value
	 */
	public static  void  setIntParameter ( AchievementsIntParameter param ,   int value  ){
		// This overwrites rather than adds, then clamps, saves and checks the set the same way
		// incIntParameter does.
		intParameters[(int)param] = value;
		if (intParameters[(int)param] > INT_PARAM_MAX){
			intParameters[(int)param] = INT_PARAM_MAX;
		}
		PlayerPrefs.SetInt(INT_PARAMETER_KEYS[(int)param], intParameters[(int)param]);
		var achievementSet = achievements[(int)param];
		if (null == achievementSet)
			return;
		var counter = achievementSet.Count;
		for (var i = 0; i < counter; i ++){
			var achievement = achievementSet[i] as AchievementBase;
			achievement.check();
		}
	}
	
	/**
	 * Returns param value
	 */
	public static  int  getIntParam ( AchievementsIntParameter param  ){
		// This reads the in-memory value, which is 0 for every counter until Awake has loaded
		// them.
		return intParameters[(int)param];
	}
	
	/// <summary>
	/// Asks each achievement to refresh its progress from the current counters. For
	/// GeneralIntAchievement, this reports a percentage only while the counter is still below its
	/// threshold.
	/// </summary>
	private void  updateAllAchievementsProgress () {
		var counter = achievements.Length;
		for (var i = 0; i < counter; i ++){
			var achievementSet = achievements[i];
			if (null == achievementSet)
			{
				continue;
			}
			var achCounter = achievementSet.Count;
			for (var j = 0; j < achCounter; j ++){
				var achievement = achievementSet[j] as AchievementBase;
				// Sets left null are skipped above, so only sets that Awake has filled reach this
				// call.
				achievement.updateProgress();
			}
		}
	}
	
	private void  updateLeaderBoards () {
		// The gold count is read back from PlayerPrefs with a default of 0 rather than from
		// intParameters. After Awake has loaded the counters, both hold the same value.
		var goldsEarned = PlayerPrefs.GetInt(INT_PARAMETER_KEYS[(int)AchievementsIntParameter.GOLDS_EARNED], 0);
		// The cumulative gold count is sent both as the score and inside the display text.
		OpenFeint.SubmitHighScore(goldsEarned, 
			GOLD_HIGHSCORE_MSG + goldsEarned, GOLD_LEADERBOARD_ID, true);
	}
}
