/*
 * Plays level 1 on Normal through Play.level1 and taps flags and build-menu icons at fixed screen
 * positions. It then inspects scene components found by object name, the gold in GameGlobals and
 * the achievement counters. The tests cover menu contents and dimming, building with each flag's
 * bonus, race-gated towers, melee combat and unit return, ranged shots, and upgrading and selling.
 * Starting gold is 500, as the tests' sums show.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TowerTests
{
	public TowerTests() { Play.saved(); }

	/// <summary>
	/// Screen positions of the three tower flags and of the three tower icons in the build menu.
	/// </summary>
	private const string MIDDLE_FLAG = "tap 140 90", NEAR_FLAG = "tap 80 275", FAR_FLAG = "tap 270 210";
	private const string MELEE = "tap 170 30", RANGED = "tap 220 30", MIXED = "tap 270 30";

	/// <summary>
	/// Every scene object with exactly this name, mapped to its T component; an object without one
	/// gives a null entry.
	/// </summary>
	private static T[] all<T>(string name) where T : Component
	{
		return Engine.sceneObjects().Where(go => go.name == name).Select(go => (T)go.GetComponent(typeof(T))).ToArray();
	}

	private static int param(AchievementsIntParameter p) { return AchievementsParamCounter.getIntParam(p); }

	[Fact]
	public void aTappedFlagOpensTheTowerMenuAndAnIconBuildsItsTowerWithTheFlagsBonus()
	{
		List<string> lines = Play.level1(Play.NORMAL, MIDDLE_FLAG, "show");
		List<string> s = Play.screen(lines);
		// Affordable icons draw with a 0.5 tint and dimmed ones with 0.2; the mixed tower and
		// abilities icons stay hidden until the Celtic race is opened.
		Assert.Contains("texture MeleeTowerIcon \"MeleeTowerIcon\" (x:150, y:10, width:40, height:40) RGBA(0.5, 0.5, 0.5, 0.5)", s);
		Assert.Contains("text Price \"80\" at (158, 12)", s);
		Assert.Contains("texture RangedTowerIcon \"RangedTowerIcon\" (x:200, y:10, width:40, height:40) RGBA(0.2, 0.2, 0.2, 0.5)", s);
		Assert.DoesNotContain(s, l => l.StartsWith("texture MixedTowerIcon") || l.StartsWith("texture AbilitiesIcon"));

		lines = Play.more(MELEE, "wait 0.1", "show");
		// 500 minus the melee price of 80 leaves 420. At 0.1 seconds the menu is still shown; the
		// tower appears after the next 0.2.
		Assert.Contains("text Gold \"420\" at (10, 300) font \"hud font 12\"", lines);
		Assert.Contains(lines, l => l.StartsWith("texture MeleeTowerIcon"));
		lines = Play.more("wait 0.2", "show");
		Assert.Contains("sprite MeleeTower(Clone) \"MeleeTower\" at (140, 105)", lines);
		Assert.Equal(2, Play.count(lines, "sprite Legionary(Clone)"));
		Assert.DoesNotContain("sprite MiddleFlag \"flag\" at (140, 90) playing ShineAnim", lines);
		Assert.DoesNotContain(lines, l => l.StartsWith("texture MeleeTowerIcon"));
		Assert.Contains(lines, l => l.StartsWith("texture AbilitiesIcon"));
		Assert.Equal(1, param(AchievementsIntParameter.TOWERS_BUILT));
		Assert.Equal(1, param(AchievementsIntParameter.NEAR_TOWERS_BUILT));
		// Melee towers on the middle flag give their two legionaries damage 12.
		Assert.Equal(new[] { 12, 12 }, all<UnitController>("Legionary(Clone)").Select(u => u.getDamage()));

		lines = Play.more(MIDDLE_FLAG, "show");
		Assert.DoesNotContain(lines, l => l.StartsWith("texture MeleeTowerIcon"));
		Assert.Contains(lines, l => l.StartsWith("texture SellIcon(Clone)"));

		Play.more("tap 400 150", NEAR_FLAG, MELEE, "wait 0.3", FAR_FLAG, MELEE, "wait 0.3");
		// Per flag, two units each: middle 12 damage and 60 health, near 17 and 80, far 9 and 50.
		// Three towers cost 3 × 80, so 500 − 240 = 260.
		Assert.Equal(new[] { 12, 12, 17, 17, 9, 9 }, all<UnitController>("Legionary(Clone)").Select(u => u.getDamage()));
		Assert.Equal(new[] { 60, 60, 80, 80, 50, 50 }, all<UnitController>("Legionary(Clone)").Select(u => u.getHealth()));
		Assert.Equal(260, GameGlobals.getGold());
	}

	[Fact]
	public void anIconIsDimmedWhenTheGoldIsShortAndARaceGatedOneShowsOnceItsRaceIsOpened()
	{
		// Opening the Celtic race makes the mixed tower icon appear in the menu.
		PlayerPrefs.SetInt("RacesDestroyed", (int)Race.CELTIC);
		List<string> lines = Play.level1(Play.NORMAL, MIDDLE_FLAG, "show");
		Assert.Contains("texture MixedTowerIcon \"MixedTowerIcon\" (x:250, y:10, width:40, height:40) RGBA(0.5, 0.5, 0.5, 0.5)", lines);
		Assert.Contains("text Price \"120\" at (258, 12)", lines);
		// Tapping a dimmed icon builds nothing and spends nothing.
		Play.more(RANGED, "wait 0.3");
		Assert.Empty(all<CastleController>("RangedTower(Clone)"));
		Assert.Equal(500, GameGlobals.getGold());
		// After these taps gold is 50, below both the 80 and the 120 price, so both icons dim.
		lines = Play.more("tap 300 260", "tap 410 140", "tap 378 140", "wait 0.3", MIDDLE_FLAG, "show");
		Assert.Contains("text Gold \"50\" at (10, 300) font \"hud font 12\"", lines);
		Assert.Contains("texture MeleeTowerIcon \"MeleeTowerIcon\" (x:150, y:10, width:40, height:40) RGBA(0.2, 0.2, 0.2, 0.5)", lines);
		Assert.Contains("texture MixedTowerIcon \"MixedTowerIcon\" (x:250, y:10, width:40, height:40) RGBA(0.2, 0.2, 0.2, 0.5)", lines);
		lines = Play.more(MELEE, "wait 0.3");
		Assert.Empty(all<CastleController>("MeleeTower(Clone)"));
		Assert.Equal(50, GameGlobals.getGold());
	}

	[Fact]
	public void meleeUnitsHoldAndStrikeEnemiesInRangeAndAKilledUnitComesBack()
	{
		Play.level1(Play.NORMAL, FAR_FLAG, MELEE, "wait 0.3");
		Vector3 tower = all<CastleController>("MeleeTower(Clone)")[0].transform.position;
		// Baselines, so that only kills and deaths during this test count.
		int killed = param(AchievementsIntParameter.ENEMIES_KILLED), dead = param(AchievementsIntParameter.UNITS_DEAD);
		bool held = false, struckBack = false;
		// fewest starts at 2, the unit count of one melee tower.
		int deadAt = -1, backAt = -1, fewest = 2;
		List<string> lines = new List<string>();
		// The loop runs for at most 150 half-second steps (75 seconds) and stops once the unit
		// count rises above its lowest value after a death.
		for (int i = 0; i < 150 && backAt < 0; i++)
		{
			lines.AddRange(Play.more("wait 0.5"));
			// The bare e check drops Unity objects that have been destroyed but are still in the
			// array.
			held |= all<EnemyController>("Barbarian(Clone)").Any(e => e && e.isAggred() && Vector3.Distance(e.getPos(), tower) < 90);
			UnitController[] units = all<UnitController>("Legionary(Clone)");
			// Far-flag units start at 50 health, so any hit shows as health below 50.
			struckBack |= units.Any(u => u && u.getHealth() < 50);
			if (deadAt < 0 && param(AchievementsIntParameter.UNITS_DEAD) > dead) deadAt = i;
			if (deadAt >= 0 && units.Length > fewest) backAt = i;
			fewest = System.Math.Min(fewest, units.Length);
		}
		Assert.True(held);
		Assert.True(struckBack);
		Assert.Contains("sound: barbarian death", lines);
		Assert.True(param(AchievementsIntParameter.ENEMIES_KILLED) > killed);
		Assert.Contains("sound: legionary death", lines);
		// Step indices become seconds: deadAt 10 and backAt 25 give (25 − 10) × 0.5 = 7.5, inside
		// the 7 to 8.5 range.
		Assert.InRange((backAt - deadAt) * 0.5f, 7f, 8.5f);
	}

	[Fact]
	public void rangedUnitsShootPooledBulletsMixedOnesShootFarAndSlingersShootTheNearestUnit()
	{
		PlayerPrefs.SetInt("HeroExp", 7000);
		PlayerPrefs.SetInt("RacesDestroyed", (int)Race.CELTIC);
		Play.level1(Play.NORMAL, MIDDLE_FLAG, RANGED, "wait 0.3", NEAR_FLAG, MIXED, "wait 0.3");
		int arrows = 0, pooled = 0;
		bool shotAtArcher = false;
		for (int i = 0; i < 90; i++)
		{
			Play.more("wait 0.5");
			// The object named "Arrow" without (Clone) appears at most once, while arrow clones do
			// the firing.
			pooled = System.Math.Max(pooled, all<UnitBullet>("Arrow").Length);
			arrows = System.Math.Max(arrows, all<UnitBullet>("Arrow(Clone)").Length);
			shotAtArcher |= all<EnemyBullet>("SlingStone(Clone)").Any(b => b && b.target && b.target.name.StartsWith("Archer"));
		}
		Assert.Equal(1, pooled);
		Assert.True(arrows > 0);
		Assert.True(shotAtArcher);
		Assert.True(param(AchievementsIntParameter.ENEMIES_KILLED) > 0);
	}

	[Fact]
	public void aBuiltTowerIsUpgradedUpToTheCampsLevelAndSoldForItsShareOfAllPaid()
	{
		// Tapping the built tower at (80, 300) shows its range circle, and the upgrade icon is
		// dimmed at the default camp level.
		List<string> lines = Play.level1(Play.NORMAL, NEAR_FLAG, MELEE, "wait 0.3", "tap 80 300", "wait 0.1", "show");
		Assert.Contains("texture UpgradeIcon(Clone) \"upgrade icon\" (x:32, y:279, width:32, height:32) RGBA(0.2, 0.2, 0.2, 0.5)", lines);
		Assert.Contains(lines, l => l.StartsWith("texture UpgradeTooltip"));
		Assert.Contains("sprite MeleeTower(Clone) \"range circle\" at (80, 295)", lines);
		lines = Play.more("tap 48 295", "tap 300 200", "wait 0.3", "show");
		// The dimmed upgrade tap spends nothing, so gold stays 500 − 80.
		Assert.Equal(420, GameGlobals.getGold());
		Assert.DoesNotContain(lines, l => l.StartsWith("texture UpgradeIcon") || l.StartsWith("texture UpgradeTooltip") || l.Contains("range circle"));

		// Play.level1 does not clear PlayerPrefs, so this camp level carries into the next run.
		PlayerPrefs.SetInt("CampLevel", 5);
		lines = Play.level1(Play.NORMAL, NEAR_FLAG, MELEE, "wait 0.3", "tap 80 300", "wait 0.1", "show");
		Assert.Contains("texture UpgradeIcon(Clone) \"upgrade icon\" (x:32, y:279, width:32, height:32) RGBA(0.5, 0.5, 0.5, 0.5)", lines);
		Assert.Contains("text Price \"75\" at (36, 279)", lines);
		// The sell price of 56 is 70% of the 80 paid.
		Assert.Contains("text Price \"56\" at (100, 279)", lines);
		int gold = GameGlobals.getGold();
		lines = Play.more("tap 48 295", "show", "wait 0.3", "show");
		// The one-unit range allows for rounding in the charge.
		Assert.InRange(GameGlobals.getGold(), gold - 75, gold - 74);
		Assert.Contains("sprite LevelFlag \"II\" at (80, 325)", lines);
		// The upgrade adds a third legionary and raises damage to 19.
		Assert.Equal(new[] { 19, 19, 19 }, all<UnitController>("Legionary(Clone)").Select(u => u.getDamage()));
		gold = GameGlobals.getGold();
		lines = Play.more("tap 80 300", "tap 48 295", "wait 0.3", "tap 80 300", "tap 48 295", "wait 0.3", "show");
		Assert.InRange(GameGlobals.getGold(), gold - 225, gold - 224);
		Assert.Contains("sprite LevelFlag \"IV\" at (80, 325)", lines);
		Assert.Contains("sprite MeleeTower(Clone) \"veteran MeleeTower\" at (80, 295)", lines);
		Assert.Equal(3, Play.count(lines, "sprite Legionary(Clone) \"veteran legionary\""));

		int sold = param(AchievementsIntParameter.TOWERS_SOLD);
		lines = Play.more("tap 80 300", "wait 0.1", "show");
		// Everything paid is 80 + 75 + 225 = 380, and 70% of 380 gives this sell price of 266.
		Assert.Contains("text Price \"266\" at (100, 279)", lines);
		gold = GameGlobals.getGold();
		lines = Play.more("tap 112 295", "wait 0.3", "show");
		Assert.InRange(GameGlobals.getGold(), gold + 266, gold + 267);
		Assert.Equal(sold + 1, param(AchievementsIntParameter.TOWERS_SOLD));
		Assert.Empty(all<CastleController>("MeleeTower(Clone)"));
		Assert.Empty(all<UnitController>("Legionary(Clone)"));
		// Selling frees the flag, so it shines again and opens the build menu when tapped.
		Assert.Contains("sprite NearFlag \"flag\" at (80, 285) playing ShineAnim", Play.screen(lines));
		lines = Play.more(NEAR_FLAG, "show");
		Assert.Contains(lines, l => l.StartsWith("texture MeleeTowerIcon"));
	}
}
