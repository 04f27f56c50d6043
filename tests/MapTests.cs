/*
 * Drives the game through Play from fresh saved state and checks the map screen. The tests cover
 * opening the map from the title, which level nodes are open or closed, the difficulty menu
 * through to the level load and the globals it sets, saved stars, quitting with escape, and the
 * hero panel. Each test reads either all the printed lines or, through Play.screen, only the lines
 * of the last show.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MapTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each test starts with PlayerPrefs cleared,
	/// GameGlobals reset and no level results saved.
	/// </summary>
	public MapTests() { Play.saved(); }

	[Fact]
	public void aTapOnTheTitleOpensTheMap()
	{
		List<string> lines = Play.run("wait 0.5", "tap 240 160", "show");
		// The last show begins with a "screen: " line followed by the screen name; Substring(0,
		// 11) keeps exactly "screen: Map" and ignores anything after it.
		Assert.Equal("screen: Map", Play.screen(lines)[0].Substring(0, 11));
	}

	[Fact]
	public void withNoProgressOnlyLevelOneIsOpenAndAClosedLevelShowsItsMenuUntilTheNextTap()
	{
		List<string> lines = Play.run("tap 240 160", "wait 1", "show", "tap 240 200", "show", "tap 10 300", "show");
		Assert.Contains("sprite 1Level \"opened\" at (120, 160)", lines);
		Assert.Contains("sprite 2Level \"closed\" at (240, 200)", lines);
		Assert.Contains("sprite 3Level \"closed\" at (360, 140)", lines);
		// FindIndex returns -1 when nothing matches, so opened > 0 proves the closed-level menu
		// was printed at some point after the first line.
		int opened = lines.FindIndex(l => l.StartsWith("texture NotOpenedMenu"));
		Assert.True(opened > 0);
		// The menu is missing from the last show, so the tap at (10, 300) away from every node is
		// what closed it.
		Assert.DoesNotContain(Play.screen(lines), l => l.StartsWith("texture NotOpenedMenu"));
		// Tapping a closed node loads no scene; the game is still on Map.
		Assert.Equal("Map", Application.loadedLevelName);
	}

	[Fact]
	public void aDifficultyChosenOnLevelOneLoadsItThroughTheLoaderWithTheNodesSettings()
	{
		// The tap at (120, 160) is the level 1 node and (240, 110) is the HARD position from Play.
		List<string> lines = Play.run("tap 240 160", "wait 1", "tap 120 160", "show", "tap 240 110", "show");
		Assert.Contains(lines, l => l.StartsWith("texture Hard"));
		// After the HARD tap the Hard texture is gone from the last show, while the scene is still
		// Map at that moment.
		Assert.DoesNotContain(Play.screen(lines), l => l.StartsWith("texture Hard"));
		Assert.Equal("Map", Application.loadedLevelName);
		// The second tap at (240, 160) is the NORMAL choice, and the trailing wait 1 gives the
		// level load time to finish.
		lines = Play.run("tap 240 160", "wait 1", "tap 120 160", "tap 240 160", "show", "wait 1");
		Assert.Contains("sound: 1_selected_choice_invisible_mixdown from 0", lines);
		Assert.Contains("material CampaignScreen \"celtic campaign\" at (240, 160)", Play.screen(lines));
		Assert.Equal("scene: 1Level", lines.FindLast(l => l.StartsWith("scene: ")));
		// Choosing NORMAL on the level 1 node leaves normal difficulty, the Celtic race and day in
		// GameGlobals.
		Assert.Equal(GameDifficulty.NORMAL, GameGlobals.getDifficulty());
		Assert.Equal(Race.CELTIC, GameGlobals.getLevelRace());
		Assert.False(GameGlobals.isNight());
	}

	[Fact]
	public void levelOneCompletedOnNormalOpensLevelTwoAndShowsTwoStars()
	{
		// A score of 3 is what ProgressTests saves for a NORMAL completion.
		Play.saved("1Level", 3);
		List<string> lines = Play.run("tap 240 160", "show");
		Assert.Contains("sprite 1Level \"opened\" at (120, 160)", lines);
		// The stars sprite sits 18 below its node, at y 142 against the node's 160.
		Assert.Contains("sprite 1Level \"2 stars\" at (120, 142)", lines);
		Assert.Contains("sprite 2Level \"opened\" at (240, 200)", lines);
		Assert.Contains("sprite 3Level \"closed\" at (360, 140)", lines);
	}

	[Fact]
	public void escapeOnTheMapQuits()
	{
		List<string> lines = Play.run("tap 240 160", "key escape", "show");
		Assert.Equal("quit", lines[lines.Count - 1]);
	}

	[Fact]
	public void theHeroPanelShowsTheSavedExperiencesLevelRankAndProgress()
	{
		// This is set after the constructor's reset, so HeroExp is the only stored value the hero
		// panel can read.
		PlayerPrefs.SetInt("HeroExp", 20000);
		List<string> lines = Play.run("tap 240 160", "show");
		Assert.Contains("texture HeroIcon \"hero 3\" (x:10, y:261.5, width:50, height:50) RGBA(0.5, 0.5, 0.5, 0.5)", lines);
		Assert.Contains("texture HeroLevel \"level 3\" (x:45, y:291.5, width:20, height:20) RGBA(0.5, 0.5, 0.5, 0.5)", lines);
		Assert.Contains("text HeroTitle \"Optiones\" at (70, 301.5) font \"title font 12\"", lines);
		Assert.Contains("text HeroExp \"20000\" at (70, 286.5) font \"title font 12\"", lines);
		Assert.Contains("texture HeroProgress \"progress bar\" (x:70, y:266.5, width:33.2, height:8) RGBA(0.5, 0.5, 0.5, 0.5)", lines);
	}
}
