/*
 * Plays level 1 around the camp and checks its income, its upgrade, the hero's levels and respawn,
 * the aquilifer's loot runs, victory and the saved counters and achievements. Each test starts
 * from Play.saved(); some then set PlayerPrefs keys before loading the level. Time passes through
 * Play.more waits, and loops poll in fixed steps with a cap, so a missed event fails an assert
 * rather than hanging.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CampTests
{
	public CampTests() { Play.saved(); }

	private static int param(AchievementsIntParameter p) { return AchievementsParamCounter.getIntParam(p); }

	private static GameObject[] named(string name) { return Engine.sceneObjects().Where(go => go.name == name).ToArray(); }

	/// <summary>
	/// Turns the object's world position into rounded screen pixels as a tap command.
	/// </summary>
	private static string tapOn(GameObject go)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
		return "tap " + Mathf.RoundToInt(p.x) + " " + Mathf.RoundToInt(p.y);
	}

	[Fact]
	public void theCampPaysWholeCoinsAtItsRateAndAnUpgradeRaisesItsLivesExperienceAndNumber()
	{
		List<string> lines = Play.level1(Play.NORMAL, "wait 1");
		int gold = GameGlobals.getGold();
		// Over 10 s the level 1 camp pays exactly 2 whole coins.
		Play.more("wait 10");
		Assert.Equal(gold + 2, GameGlobals.getGold());
		Assert.Equal(10, GameGlobals.getLifes());
		lines = Play.more("tap 410 140", "show");
		Assert.Contains("sprite Camp \"range circle\" at (410, 140)", lines);
		Assert.Contains("texture UpgradeIcon(Clone) \"upgrade icon\" (x:362, y:124, width:32, height:32) RGBA(0.5, 0.5, 0.5, 0.5)", lines);
		Assert.Contains("text Price \"450\" at (366, 124)", lines);
		Assert.Contains(lines, l => l.StartsWith("texture EagleIcon"));
		gold = GameGlobals.getGold();
		// 378 is the middle of the 32-wide upgrade icon at x:362.
		lines = Play.more("tap 378 140", "wait 0.3", "show");
		Assert.Equal(gold - 450, GameGlobals.getGold());
		Assert.Contains("text Lives \"15\" at (90, 300) font \"hud font 12\"", lines);
		Assert.Contains("text Experience \"650\" at (170, 300) font \"hud font 12\"", lines);
		// After the 450 upgrade: lives 15, experience 650 and a flag reading II at level 2.
		Assert.Contains("sprite LevelFlag \"II\" at (410, 180)", lines);
		Assert.Equal(2, GameGlobals.getCampLevel());

		// At camp level 5 the camp pays 3 coins in 3 s and gives 30 lives.
		PlayerPrefs.SetInt("CampLevel", 5);
		Play.level1(Play.NORMAL, "wait 0.5");
		gold = GameGlobals.getGold();
		Play.more("wait 3");
		Assert.Equal(gold + 3, GameGlobals.getGold());
		Assert.Equal(30, GameGlobals.getLifes());
	}

	[Fact]
	public void theHeroFightsByTheCampLevelsUpWithExperienceAndComesBackAfterDying()
	{
		PlayerPrefs.SetInt("HeroExp", 6990);
		Play.saved("1Level", 1);
		// Set again after Play.saved; level 1 then starts with 6990 and hero level 1, and kills in
		// the run raise it to 2.
		PlayerPrefs.SetInt("HeroExp", 6990);
		Play.level1(Play.HARD);
		UnitController hero = (UnitController)GameObject.Find("Hero(Clone)").GetComponent(typeof(UnitController));
		Assert.Equal(new[] { 90, 40, 2 }, new[] { hero.getHealth(), hero.getDamage(), hero.getAggro() });
		bool held = false;
		int goneAt = -1, backAt = -1;
		// At most 160 half-second steps, 80 s, stopping once the hero is back; goneAt and backAt
		// are step indices.
		for (int i = 0; i < 160 && backAt < 0; i++)
		{
			Play.more("wait 0.5");
			// held turns true once two or more enemies are aggroed at the same time.
			held |= ((EnemyController[])Object.FindObjectsOfType(typeof(EnemyController))).Count(e => e.isAggred()) >= 2;
			if (goneAt < 0 && !GameObject.Find("Hero(Clone)")) goneAt = i;
			if (goneAt >= 0 && GameObject.Find("Hero(Clone)")) backAt = i;
		}
		Assert.True(held);
		Assert.Equal(2, GameGlobals.getHeroLevel());
		Assert.Equal(2, param(AchievementsIntParameter.HERO_LEVELS_OBTAINED));
		// Steps between death and return, times 0.5 s, give a respawn of about 10 s.
		Assert.InRange((backAt - goneAt) * 0.5f, 9.5f, 10.5f);
		hero = (UnitController)GameObject.Find("Hero(Clone)").GetComponent(typeof(UnitController));
		// Level 2 gives 95 health and 50 damage, against 90 and 40 at level 1.
		Assert.Equal(new[] { 95, 50, 2 }, new[] { hero.getHealth(), hero.getDamage(), hero.getAggro() });
	}

	[Fact]
	public void tappedLootIsFetchedInOrderAlongTheGraphThroughTheTeleportAndUntappedLootVanishes()
	{
		Play.level1(Play.NORMAL, "tap 80 275", "tap 170 30", "wait 0.3", "tap 270 210", "tap 170 30", "wait 0.3");
		GameObject aquilifer = GameObject.Find("Aquilifer(Clone)");
		Vector3 home = aquilifer.transform.position;
		List<GameObject> tapped = new List<GameObject>(), gathered = new List<GameObject>();
		Dictionary<GameObject, int> seen = new Dictionary<GameObject, int>();
		int collected = param(AchievementsIntParameter.LOOTS_COLLECTED), lifetime = -1;
		bool hidden = false;
		// Runs up to 60 s, until two tapped loots are gathered and the aquilifer is back within 2
		// units of home.
		for (int i = 0; i < 300 && (gathered.Count < 2 || Vector3.Distance(aquilifer.transform.position, home) > 2); i++)
		{
			Play.more("wait 0.2");
			// z = 1000 marks the aquilifer passing through the teleport.
			hidden |= 1000 == aquilifer.transform.position.z;
			foreach (GameObject loot in named("GoldLoot(Clone)").Concat(named("ExperienceLoot(Clone)")))
				if (!seen.ContainsKey(loot))
				{
					seen[loot] = i;
					// Just the first two new loots are tapped, in the order they appear.
					if (tapped.Count < 2)
					{
						Play.more(tapOn(loot));
						tapped.Add(loot);
					}
				}
			// A tapped loot joins gathered once destroyed, so gathered holds the pickup order that
			// the assert compares with the tap order.
			gathered.AddRange(tapped.Where(l => !l && !gathered.Contains(l)));
		}
		Dictionary<GameObject, int> fresh = new Dictionary<GameObject, int>();
		for (int i = 0; i < 300 && lifetime < 0; i++)
		{
			Play.more("wait 0.2");
			foreach (GameObject loot in named("GoldLoot(Clone)").Concat(named("ExperienceLoot(Clone)")))
				if (!seen.ContainsKey(loot) && !fresh.ContainsKey(loot)) fresh[loot] = i;
			// The first untapped loot to vanish sets lifetime, in 0.2 s steps since it appeared.
			foreach (KeyValuePair<GameObject, int> s in fresh)
				if (!s.Key && lifetime < 0) lifetime = i - s.Value;
		}
		Assert.Equal(tapped, gathered);
		Assert.True(hidden);
		Assert.Equal(collected + 2, param(AchievementsIntParameter.LOOTS_COLLECTED));
		Assert.True(Vector3.Distance(aquilifer.transform.position, home) <= 2);
		// Untapped loot lasts 2.8 to 3.4 s.
		Assert.InRange(lifetime * 0.2f, 2.8f, 3.4f);

		// An aquilifer standing past its camp's waypoints starts with no home edge.
		CampController camp = (CampController)GameObject.Find("Camp").GetComponent(typeof(CampController));
		Transform past = (Transform)Object.Instantiate(camp.aquiliferUnit, new Vector3(300, -40, 0), Quaternion.identity);
		// Parenting to the camp keeps the world position (300, -40).
		past.parent = camp.transform;
		((AquiliferUnit)past.GetComponent(typeof(AquiliferUnit))).setWaypoints(camp.waypoints);
		((UnitAnimator)past.GetComponent(typeof(UnitAnimator))).initAnimations();
		// The test passes if this frame runs without throwing.
		Play.more("wait 0.1");
	}

	[Fact]
	public void clearingTheLastWaveWinsSavesTheResultOpensTheRaceAndTheMapShowsIt()
	{
		List<string> lines = Play.level1(Play.EASY);
		// Waits up to 90 s for the fanfare, collecting every line so the leaderboard post is kept.
		for (int i = 0; i < 900 && !lines.Contains("sound: victory fanfare"); i++) lines.AddRange(Play.more("wait 0.1"));
		int exp = GameGlobals.getExp();
		Assert.Contains("leaderboard 590304: " + exp + " \"Your experience is " + exp + "\"", lines);
		Assert.Equal(exp, PlayerPrefs.GetInt("HeroExp"));
		Assert.Equal(1, PlayerPrefs.GetInt("CampLevel"));
		Assert.Equal(2, new LevelsSerializer().loadLevelsInfo()["1Level"]);
		Assert.Equal(1, PlayerPrefs.GetInt("ACHIEVEMENT_747382"));
		Assert.Equal((int)Race.CELTIC, PlayerPrefs.GetInt("RacesDestroyed"));
		lines = Play.more("show");
		Assert.Contains(lines, l => l.StartsWith("texture Victory \"victory\""));
		// The map loads between 4.3 and 4.7 s after the fanfare was seen.
		lines = Play.more("wait 4.3");
		Assert.DoesNotContain("scene: Map", lines);
		lines = Play.more("wait 0.4", "show");
		Assert.Contains("sprite 1Level \"1 stars\" at (120, 142)", lines);
		Assert.Contains("sprite 2Level \"opened\" at (240, 200)", lines);
		lines = Play.more("wait 1", "tap 120 160", Play.EASY, "wait 0.5", "tap 240 160", "tap 240 160", "tap 140 90", "show");
		Assert.Contains(lines, l => l.StartsWith("texture MixedTowerIcon"));
	}

	[Fact]
	public void countersAreSavedAndCappedAndTheirThresholdsOpenAchievementsThatTheScreenShows()
	{
		// Five short of the 10000000 cap, so gold earned in 30 s reaches it and stops there.
		PlayerPrefs.SetInt("GoldsEarned", 9999995);
		List<string> lines = Play.level1(Play.NORMAL, "wait 30");
		Assert.Equal(1, PlayerPrefs.GetInt("WavesFinished"));
		Assert.Equal(1, PlayerPrefs.GetInt("ACHIEVEMENT_663812"));
		Assert.Equal(10000000, PlayerPrefs.GetInt("GoldsEarned"));
		lines = Play.more("tap 455 295", "tap 240 110", "wait 1", "tap 410 25", "wait 0.1", "show");
		Assert.Contains("leaderboard 590344: 10000000 \"Gold earned: 10000000\"", lines);
		Assert.Equal("silver medal", lines.Find(l => l.StartsWith("material Icon")).Split('"')[1]);
		Assert.Contains("mesh TotalScore \"10\" at (390, 300)", lines);

		// Three levels saved with 1, 1 and 3 open achievement 747412 but not 747422 on the first
		// tap.
		Play.saved("1Level", 1, "2Level", 1, "3Level", 3);
		Play.run("tap 240 160");
		Assert.Equal(1, PlayerPrefs.GetInt("ACHIEVEMENT_747412"));
		Assert.Equal(0, PlayerPrefs.GetInt("ACHIEVEMENT_747422"));
	}
}
