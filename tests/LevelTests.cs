/*
 * Plays level 1 and its menus and checks the flow of a level. It covers the HUD, waves spawning,
 * walking and teleporting, defeat at zero lives, pause, speed, replay and exit, the help slides,
 * camera scrolling with parallax, pinch zoom and screen turns. Each test starts from Play.saved();
 * waits advance the scaled game clock, so assertions read Time.timeScale and Time.time directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	public LevelTests() { Play.saved(); }

	private static EnemyController[] enemies(string name)
	{
		return ((EnemyController[])Object.FindObjectsOfType(typeof(EnemyController))).Where(e => e.name.StartsWith(name)).ToArray();
	}

	[Fact]
	public void wavesWalkTheirWaysThroughTheTeleportAndCostLivesAtTheCamp()
	{
		List<string> lines = Play.level1(Play.NORMAL, "show", "wait 3.5", "show");
		List<string> hud = lines.FindAll(l => l.StartsWith("text "));
		// The first four text lines are the HUD: gold 500, lives 10, experience 0 and wave 1 of 3.
		Assert.Equal(new[] { "text Gold \"500\" at (10, 300) font \"hud font 12\"", "text Lives \"10\" at (90, 300) font \"hud font 12\"", "text Experience \"0\" at (170, 300) font \"hud font 12\"", "text Wave \"Wave 1/3\" at (300, 300) font \"hud font 12\"" }, hud.Take(4));
		// Five path markers show before any barbarian appears in the first 3.5 s.
		Assert.Equal(5, Play.count(Play.screen(lines), "sprite PathShower(Clone)"));
		Assert.Equal(0, Play.count(Play.screen(lines), "sprite Barbarian(Clone)"));

		lines = Play.more("wait 3.5", "show");
		Assert.Equal(3, enemies("Barbarian").Length);
		Assert.Equal(3, Play.count(lines, "sprite Barbarian(Clone)"));
		lines = Play.more("wait 3", "show");
		EnemyController hidden = enemies("Barbarian").Single(e => 1000 == e.transform.position.z);
		// At 10 s one barbarian waits behind the teleport at (-60, 73), z = 1000, while three are
		// drawn.
		Assert.Equal(new Vector2(-60, 73), (Vector2)hidden.transform.position);
		Assert.Equal(3, Play.count(lines, "sprite Barbarian(Clone)"));
		lines = Play.more("wait 18", "show");
		// Wave 2 has begun by 28 s and wave 3 by 55 s.
		Assert.Contains("text Wave \"Wave 2/3\" at (300, 300) font \"hud font 12\"", lines);
		lines = Play.more("wait 27", "show");
		Assert.Contains("text Wave \"Wave 3/3\" at (300, 300) font \"hud font 12\"", lines);
	}

	[Fact]
	public void atZeroLivesTheDefeatShowsTheUiBlocksAndTheMapLoads()
	{
		Play.saved("1Level", 1);
		List<string> lines = Play.level1(Play.HARD, "wait 70");
		// HARD with 70 s, then up to 30 s more in 0.5 s steps until the horn sounds.
		for (int i = 0; i < 60 && !lines.Contains("sound: defeat horn"); i++) lines = Play.more("wait 0.5");
		Assert.Contains("sound: defeat horn", lines);
		Assert.True(UIGlobals.blockUI);
		lines = Play.more("show");
		Assert.Contains(Play.screen(lines), l => l.StartsWith("texture Defeat \"defeat\""));
		Assert.Contains("text Lives \"0\" at (90, 300) font \"hud font 12\"", lines);
		// The map loads between 3.9 and 4.4 s after the defeat shows.
		lines = Play.more("wait 3.9");
		Assert.DoesNotContain("scene: Map", lines);
		lines = Play.more("wait 0.5");
		Assert.Contains("scene: Map", lines);
	}

	[Fact]
	public void pauseHoldsTimeAndBlocksControlsResumeKeepsTheSpeedAndReplayAndExitLeave()
	{
		// Speeds up, pauses, then taps speed-up while paused; with time held the tap changes
		// nothing.
		List<string> lines = Play.level1(Play.NORMAL, "tap 415 295", "wait 1", "tap 455 295", "show", "tap 415 295", "wait 1", "show");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("texture ResumeButton \"resume\" (x:190, y:190, width:100, height:40) RGBA(0.5, 0.5, 0.5, 0.5)", lines);
		Assert.Contains("texture SpeedupIcon \"normal speed\" (x:400, y:280, width:32, height:32) RGBA(0.5, 0.5, 0.5, 0.5)", Play.screen(lines));
		float paused = Time.time;
		lines = Play.more("tap 240 210", "wait 1", "show");
		// Resume restores double speed, so one second of wait advances game time by about 2.
		Assert.Equal(2, Time.timeScale);
		Assert.DoesNotContain(Play.screen(lines), l => l.StartsWith("texture ResumeButton"));
		Assert.True(Time.time > paused + 1.9f);
		lines = Play.more("tap 415 295", "wait 1");
		// Another speed-up tap returns to normal speed.
		Assert.Equal(1, Time.timeScale);

		lines = Play.more("key escape", "tap 240 160", "wait 0.2", "show");
		// Replay goes through the Blank scene and restarts with 500 gold and no experience.
		Assert.Equal(new[] { "scene: Blank", "scene: 1Level" }, lines.FindAll(l => l.StartsWith("scene: ")));
		Assert.Contains("text Gold \"500\" at (10, 300) font \"hud font 12\"", lines);
		Assert.Equal(0, GameGlobals.getExp());
		lines = Play.more("tap 240 160", "tap 240 160", "key escape", "tap 240 110", "wait 0.1");
		Assert.Equal("scene: Map", lines.Find(l => l.StartsWith("scene: ")));
	}

	[Fact]
	public void levelOneOpensPausedOnItsHelpAndEachTapShowsTheNextSlide()
	{
		List<string> lines = Play.run("tap 240 160", "wait 1", "tap 120 160", Play.NORMAL, "wait 0.5", "show", "tap 240 160", "show");
		// The level opens on slide 1, and one tap shows slide 2 while time stays stopped.
		Assert.Equal("texture HelpSlide1 \"help: build towers on flags\" (x:90, y:60, width:300, height:200) RGBA(0.5, 0.5, 0.5, 0.5)", lines.Find(l => l.StartsWith("texture Help")));
		Assert.Equal("texture HelpSlide2 \"help: tap loot to collect it\" (x:90, y:60, width:300, height:200) RGBA(0.5, 0.5, 0.5, 0.5)", Play.screen(lines).Find(l => l.StartsWith("texture Help")));
		Assert.Equal(0, Time.timeScale);
		lines = Play.more("tap 240 160", "show");
		Assert.DoesNotContain(lines, l => l.StartsWith("texture Help"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(UIGlobals.blockUI);
	}

	[Fact]
	public void aDragScrollsWithinTheBoundsWithParallaxAPinchZoomsAndTurningTurnsTheScreen()
	{
		Play.level1(Play.NORMAL, "drag 240 160 190 140");
		Transform cam = Camera.main.transform;
		// Dragging 50 left and 20 down moves the camera to (50, 20).
		Assert.Equal("(50, 20, -10)", cam.position.ToString());
		// Parallax: the background moves 0.52 and the middle layer 0.26 of the camera's 50.
		Assert.Equal(0.52f * 50, GameObject.Find("Background").transform.position.x, 3);
		Assert.Equal(0.26f * 50, GameObject.Find("Middle").transform.position.x, 3);
		Play.more("drag 240 160 40 0", "drag 240 160 40 0");
		// Two more drags would reach (450, 340), but the bounds stop the camera at (160, 140).
		Assert.Equal("(160, 140, -10)", cam.position.ToString());

		Play.more("pinch 100");
		// A pinch of 100 sets the size to 800 × 0.25 / 1.5 ≈ 133.3; three pinches of -90 double it
		// to 266.7 and bring the camera x back to 0.
		Assert.Equal(800 * 0.25f / 1.5f, Camera.main.orthographicSize, 3);
		Play.more("pinch -90", "pinch -90", "pinch -90");
		Assert.Equal(2 * 800 * 0.25f / 1.5f, Camera.main.orthographicSize, 3);
		Assert.Equal(0, cam.position.x, 3);

		List<string> lines = Play.more("orient right");
		Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
		// Turning the device sets the screen orientation and logs it for the dashboard.
		Assert.Contains("leaderboard dashboard: LandscapeRight", lines);
		Play.more("orient left");
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
	}
}
