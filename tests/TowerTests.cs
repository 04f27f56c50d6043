using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TowerTests
{
	public TowerTests() { Play.saved(); }

	private const string MIDDLE_FLAG = "tap 140 90", NEAR_FLAG = "tap 80 275", FAR_FLAG = "tap 270 210";
	private const string MELEE = "tap 170 30", RANGED = "tap 220 30", MIXED = "tap 270 30";

	private static T[] all<T>(string name) where T : Component
	{
		return Engine.sceneObjects().Where(go => go.name.StartsWith(name)).Select(go => (T)go.GetComponent(typeof(T))).ToArray();
	}

	private static int param(AchievementsIntParameter p) { return AchievementsParamCounter.getIntParam(p); }

	[Fact]
	public void aTappedFlagOpensTheTowerMenuAndAnIconBuildsItsTowerWithTheFlagsBonus()
	{
		int built = param(AchievementsIntParameter.TOWERS_BUILT);
		List<string> lines = Play.level1(Play.NORMAL, MIDDLE_FLAG, "show");
		List<string> s = Play.screen(lines);
		Assert.Contains("texture MeleeTowerIcon \"MeleeTowerIcon\" (x:150, y:10, width:40, height:40) RGBA(0.5, 0.5, 0.5, 0.5)", s);
		Assert.Contains("text Price \"80\" at (158, 12)", s);
		Assert.Contains("texture RangedTowerIcon \"RangedTowerIcon\" (x:200, y:10, width:40, height:40) RGBA(0.2, 0.2, 0.2, 0.5)", s);
		Assert.DoesNotContain(s, l => l.StartsWith("texture MixedTowerIcon") || l.StartsWith("texture AbilitiesIcon"));

		lines = Play.more(MELEE, "wait 0.1", "show");
		Assert.Contains("text Gold \"420\" at (10, 300)", lines);
		Assert.Contains(lines, l => l.StartsWith("texture MeleeTowerIcon"));
		lines = Play.more("wait 0.2", "show");
		Assert.Contains("sprite MeleeTower(Clone) \"MeleeTower\" at (140, 105)", lines);
		Assert.Equal(2, Play.count(lines, "sprite Legionary(Clone)"));
		Assert.DoesNotContain("sprite MiddleFlag \"flag\" at (140, 90) playing ShineAnim", lines);
		Assert.DoesNotContain(lines, l => l.StartsWith("texture MeleeTowerIcon"));
		Assert.Contains(lines, l => l.StartsWith("texture AbilitiesIcon"));
		Assert.Equal(built + 1, param(AchievementsIntParameter.TOWERS_BUILT));
		Assert.Equal(1, param(AchievementsIntParameter.NEAR_TOWERS_BUILT));
		Assert.Equal(new[] { 12, 12 }, all<UnitController>("Legionary(Clone)").Select(u => u.getDamage()));

		lines = Play.more(MIDDLE_FLAG, "show");
		Assert.DoesNotContain(lines, l => l.StartsWith("texture MeleeTowerIcon"));
		Assert.Contains(lines, l => l.StartsWith("texture SellIcon(Clone)"));

		Play.more("tap 400 150", NEAR_FLAG, MELEE, "wait 0.3", FAR_FLAG, MELEE, "wait 0.3");
		Assert.Equal(new[] { 12, 12, 17, 17, 9, 9 }, all<UnitController>("Legionary(Clone)").Select(u => u.getDamage()));
		Assert.Equal(new[] { 60, 60, 80, 80, 50, 50 }, all<UnitController>("Legionary(Clone)").Select(u => u.getHealth()));
		Assert.Equal(260, GameGlobals.getGold());
	}

	[Fact]
	public void anIconIsDimmedWhenTheGoldIsShortAndARaceGatedOneShowsOnceItsRaceIsOpened()
	{
		PlayerPrefs.SetInt("RacesDestroyed", (int)Race.CELTIC);
		List<string> lines = Play.level1(Play.NORMAL, MIDDLE_FLAG, "show");
		Assert.Contains("texture MixedTowerIcon \"MixedTowerIcon\" (x:250, y:10, width:40, height:40) RGBA(0.5, 0.5, 0.5, 0.5)", lines);
		Assert.Contains("text Price \"120\" at (258, 12)", lines);
		lines = Play.more("tap 300 260", "tap 410 140", "tap 378 140", "wait 0.3", MIDDLE_FLAG, "show");
		Assert.Contains("text Gold \"50\" at (10, 300)", lines);
		Assert.Contains("texture MeleeTowerIcon \"MeleeTowerIcon\" (x:150, y:10, width:40, height:40) RGBA(0.2, 0.2, 0.2, 0.5)", lines);
		Assert.Contains("texture MixedTowerIcon \"MixedTowerIcon\" (x:250, y:10, width:40, height:40) RGBA(0.2, 0.2, 0.2, 0.5)", lines);
		lines = Play.more(MELEE, "wait 0.3");
		Assert.Empty(all<CastleController>("MeleeTower(Clone)"));
		Assert.Equal(50, GameGlobals.getGold());
	}
}
