/*
 * Drives level 1 through scripted taps and waits and checks the abilities. It covers the menu's
 * icon tints against the shared cooldown and hero level, and eagles, stakes and lightning striking
 * just the three enemies in view. It also covers the fog's fade, damage and slowdown, and the
 * trident's stones rolling as the device tilts. xUnit builds a new instance for each test, so the
 * constructor's Play.saved() and 15000 hero experience are set before every test. Counts go
 * through named, which keeps active clones only, so objects the game has put away drop out between
 * checks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AbilityTests
{
	/// <summary>
	/// Taps on the abilities button and the icons; each icon tap's x falls mid-icon, e.g. 80 inside
	/// the eagle's 60 to 100 and 260 inside the trident's 240 to 280.
	/// </summary>
	private const string MENU = "tap 30 30", EAGLE = "tap 80 30", STAKE = "tap 125 30", LIGHTNING = "tap 170 30", FOG = "tap 215 30", TRIDENT = "tap 260 30";

	public AbilityTests()
	{
		Play.saved();
		// With 15000 experience the trident works in the tests below; the menu test lowers it to
		// 7000, where the trident stays dark.
		PlayerPrefs.SetInt("HeroExp", 15000);
	}

	private static GameObject[] named(string name) { return Engine.sceneObjects().Where(go => go.name == name && go.active).ToArray(); }

	/// <summary>
	/// Casts each visible barbarian clone's EnemyController so tests can read its health and
	/// position.
	/// </summary>
	private static EnemyController[] barbarians() { return named("Barbarian(Clone)").Select(go => (EnemyController)go.GetComponent(typeof(EnemyController))).ToArray(); }

	/// <summary>
	/// The saved kill counter; tests compare it before and after a strike, not against a fixed
	/// value.
	/// </summary>
	private static int killed() { return AchievementsParamCounter.getIntParam(AchievementsIntParameter.ENEMIES_KILLED); }

	[Fact]
	public void theMenuShowsEachIconBrightOnlyPastTheSharedCooldownAndItsHeroLevel()
	{
		// At 7000 experience eagle and fog show bright (RGB 0.5) while the trident is dark (RGB
		// 0.2), both at alpha 0.5.
		PlayerPrefs.SetInt("HeroExp", 7000);
		List<string> lines = Play.level1(Play.NORMAL, MENU, "show");
		Assert.Contains("texture EagleIcon \"EagleIcon\" (x:60, y:10, width:40, height:40) RGBA(0.5, 0.5, 0.5, 0.5)", lines);
		Assert.Contains("texture FogIcon \"FogIcon\" (x:195, y:10, width:40, height:40) RGBA(0.5, 0.5, 0.5, 0.5)", lines);
		Assert.Contains("texture TridentIcon \"TridentIcon\" (x:240, y:10, width:40, height:40) RGBA(0.2, 0.2, 0.2, 0.5)", lines);
		Assert.DoesNotContain(lines, l => l.StartsWith("texture AbilitiesIcon"));
		// A tap elsewhere closes the menu: the icons vanish and the abilities button shows again.
		lines = Play.more("tap 300 200", "show");
		Assert.DoesNotContain(lines, l => l.StartsWith("texture EagleIcon"));
		Assert.Contains(lines, l => l.StartsWith("texture AbilitiesIcon"));
		// The trident is dark at this level, so tapping it uses nothing and abilities stay usable.
		lines = Play.more("tap 410 140", "show", "tap 300 200", MENU, TRIDENT);
		Assert.Contains(lines, l => l.StartsWith("texture EagleIcon"));
		Assert.True(GameGlobals.canUseAbilities());
		// Using the eagle blocks every ability, and the eagle icon turns dark for the cooldown.
		lines = Play.more(MENU, EAGLE, "show");
		Assert.False(GameGlobals.canUseAbilities());
		Assert.Contains("texture EagleIcon \"EagleIcon\" (x:60, y:10, width:40, height:40) RGBA(0.2, 0.2, 0.2, 0.5)", lines);
		// Thirty seconds later the eagle icon is bright again.
		lines = Play.more("wait 30", "show");
		Assert.Contains("texture EagleIcon \"EagleIcon\" (x:60, y:10, width:40, height:40) RGBA(0.5, 0.5, 0.5, 0.5)", lines);
	}

	/// <summary>
	/// Enemies out of the cave and not parked at z = 1000, where a barbarian hidden behind the
	/// teleport sits; these are the ones the strikes aim at.
	/// </summary>
	private static List<EnemyController> visible()
	{
		return ((EnemyController[])Object.FindObjectsOfType(typeof(EnemyController))).Where(e => !e.isInCave() && 1000 != e.transform.position.z).ToList();
	}

	/// <summary>Level 1 at a moment one barbarian is hidden behind the teleport and three are in sight, then an ability.</summary>
	private static List<EnemyController> strike(string ability, out List<EnemyController> hidden)
	{
		Play.level1(Play.NORMAL, "wait 15");
		// Polls in 0.1 s steps for at most 3 s until a barbarian reaches z = 1000, so the snapshot
		// below catches one hidden.
		for (int i = 0; i < 30 && !barbarians().Any(e => 1000 == e.transform.position.z); i++) Play.more("wait 0.1");
		Play.more(MENU);
		List<EnemyController> targets = visible();
		hidden = barbarians().Where(e => 1000 == e.transform.position.z).ToList();
		Assert.Single(hidden);
		Assert.Equal(3, targets.Count);
		Play.more(ability);
		return targets;
	}

	[Fact]
	public void eaglesStakesAndBoltsStrikeOneVisibleEnemyEachAndAreRemovedAfterTheirTime()
	{
		List<EnemyController> hidden;
		int before = killed();
		List<EnemyController> targets = strike(EAGLE, out hidden);
		GameObject[] eagles = named("BattleEagle(Clone)");
		Assert.Equal(3, eagles.Length);
		Assert.All(eagles, e => Assert.InRange(e.transform.position.y, 285, 300));
		// Each eagle's enemy must be one of the three targets; sorting both sides by instance id
		// makes the match ignore spawn order.
		Assert.Equal(targets.OrderBy(t => t.GetInstanceID()), eagles.Select(e => ((BattleEagle)e.GetComponent(typeof(BattleEagle))).enemy).OrderBy(t => t.GetInstanceID()));
		Play.more("wait 2.5");
		Assert.Equal(before + 3, killed());
		// A UnityEngine.Object converts to false once destroyed, so this checks the hidden
		// barbarian survived the eagles.
		Assert.True(hidden[0]);
		Assert.Empty(named("BattleEagle(Clone)"));

		targets = strike(STAKE, out hidden);
		GameObject[] stakes = named("BattleStake(Clone)");
		Assert.Equal(3, stakes.Length);
		// Every target has a stake within 2 units of its x.
		Assert.All(targets, t => Assert.Contains(stakes, s => Mathf.Abs(s.transform.position.x - t.getPos().x) < 2));
		Play.more("wait 0.15");
		// After 0.15 s all three targets are dead while the hidden one keeps some health.
		Assert.All(targets, t => Assert.True(t.health <= 0));
		Assert.True(hidden[0].health > 0);
		Play.more("wait 1.8");
		// Stakes last between 1.95 and 2.15 s after the strike.
		Assert.Equal(3, named("BattleStake(Clone)").Length);
		Play.more("wait 0.2");
		Assert.Empty(named("BattleStake(Clone)"));

		targets = strike(LIGHTNING, out hidden);
		GameObject[] bolts = named("ZeusLightning(Clone)");
		Assert.Equal(3, bolts.Length);
		Play.more("wait 0.05");
		float[] xs = targets.Select(t => t.getPos().x).OrderBy(x => x).ToArray();
		// After 0.05 s the bolts stand at the targets' x positions, compared as sorted lists.
		Assert.Equal(xs, bolts.Select(b => b.transform.position.x).OrderBy(x => x).ToArray());
		Play.more("wait 0.1");
		Assert.All(targets, t => Assert.True(t.health <= 0));
		Play.more("wait 1.4");
		// The bolts are gone 1.55 s after the strike.
		Assert.Empty(named("ZeusLightning(Clone)"));
	}

	[Fact]
	public void fogFadesInStrikesSlowsEveryEnemyAndLiftsGivingTheirSpeedBack()
	{
		Play.level1(Play.NORMAL, "wait 7", MENU, FOG);
		Renderer fog = (Renderer)named("FogOfWar(Clone)")[0].GetComponent(typeof(Renderer));
		Play.more("wait 0.4");
		// Health holds at 60 through 0.4 s and is 50 by 0.6 s: one 10-point hit on every
		// barbarian.
		Assert.All(barbarians(), b => Assert.Equal(60, b.health));
		Play.more("wait 0.2");
		Assert.All(barbarians(), b => Assert.Equal(50, b.health));
		Play.more("wait 0.5");
		// The fog's alpha climbs from 0.3 to 0.4 at 1.1 s to 0.6 at 2.1 s.
		Assert.InRange(fog.material.colors["_TintColor"].a, 0.3f, 0.4f);
		Play.more("wait 1");
		Assert.Equal(0.6f, fog.material.colors["_TintColor"].a, 2);
		// Slowed speed 28 is two thirds of the 42 asserted once the fog lifts.
		Assert.All(visible(), e => Assert.Equal(28, e.getVelocity().magnitude, 1));
		Play.more("wait 3.5");
		// At 5.6 s the fog is fading out, yet enemies are still slowed.
		Assert.InRange(fog.material.colors["_TintColor"].a, 0.35f, 0.45f);
		Assert.All(visible(), e => Assert.Equal(28, e.getVelocity().magnitude, 1));
		Play.more("wait 1.5");
		Assert.Empty(named("FogOfWar(Clone)"));
		Assert.All(visible(), e => Assert.Equal(42, e.getVelocity().magnitude, 1));
	}

	[Fact]
	public void stonesFallOntoThePathsRollDownAsTheDeviceTiltsTeleportDropAndStrike()
	{
		Play.level1(Play.NORMAL, "wait 4", MENU);
		int before = killed(), teleports = 0;
		Play.more(TRIDENT);
		// Twenty stones appear near the top, y between 290 and 300.
		Assert.Equal(20, named("JupiterStone(Clone)").Length);
		Assert.All(named("JupiterStone(Clone)"), s => Assert.InRange(s.transform.position.y, 290, 300));
		Play.more("wait 2");
		// After 2 s the stones have come to rest; with no tilt they stay put for another second.
		Dictionary<GameObject, Vector3> rest = named("JupiterStone(Clone)").ToDictionary(s => s, s => s.transform.position);
		Play.more("wait 1");
		Assert.All(named("JupiterStone(Clone)"), s => Assert.Equal(rest[s], s.transform.position));
		Play.more("tilt -1");
		for (int i = 0; i < 150; i++)
		{
			Dictionary<GameObject, Vector3> last = named("JupiterStone(Clone)").ToDictionary(s => s, s => s.transform.position);
			Play.more("wait 0.03");
			// A step taking a stone from x = -150 straight to x = -60 counts as a teleport; 150
			// steps of 0.03 s watch for 4.5 s.
			teleports += named("JupiterStone(Clone)").Count(s => last.ContainsKey(s) && Mathf.Abs(last[s].x + 150) < 0.5f && Mathf.Abs(s.transform.position.x + 60) < 0.5f);
		}
		Assert.True(teleports > 0);
		Assert.True(killed() > before);
		// Every stone left lies inside the rect x -400 to 400, y -300 to 300.
		Assert.All(named("JupiterStone(Clone)"), s => Assert.True(new Rect(-400, -300, 800, 600).Contains(s.transform.position)));

		Play.level1(Play.NORMAL, "wait 16", MENU, TRIDENT, "wait 3", "tilt 1");
		// Stones high on the left, x below -150 and y above 80, are tracked after the tilt turns
		// the other way.
		GameObject[] onTop = named("JupiterStone(Clone)").Where(s => s.transform.position.x < -150 && s.transform.position.y > 80).ToArray();
		bool dropped = false;
		for (int i = 0; i < 300; i++)
		{
			Play.more("wait 0.03");
			// s && skips stones already destroyed; a drop counts when one reaches x ≈ -380 with y
			// between -120 and -100.
			dropped |= onTop.Any(s => s && Mathf.Abs(s.transform.position.x + 380) < 0.5f && s.transform.position.y > -120 && s.transform.position.y < -100);
		}
		Assert.True(dropped);
		Assert.Contains(named("JupiterStone(Clone)"), s => s.transform.position.x > -250 && s.transform.position.x < -150);

		// A stone on a waypoint rolls back the way it came when the tilt turns.
		Play.level1(Play.NORMAL, "wait 4", MENU, TRIDENT, "wait 3", "tilt -1", "wait 2", "tilt 1");
		for (int i = 0; i < 20; i++)
		{
			// Stones above y = -250 must all still exist one 0.03 s step later, for 20 steps after
			// the turn.
			GameObject[] onPaths = named("JupiterStone(Clone)").Where(s => s.transform.position.y > -250).ToArray();
			Play.more("wait 0.03");
			Assert.All(onPaths, s => Assert.True(s));
		}
	}
}
