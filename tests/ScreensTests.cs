/*
 * Opens each side screen from the map through its corner button: achievements at (410, 25),
 * credits at (450, 25), help at (25, 25) and the handbook at (70, 25). The tests check what each
 * screen shows, how it scrolls or wraps, and that it returns to Map. Each run starts from the
 * fresh saved state the constructor sets.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ScreensTests
{
	public ScreensTests() { Play.saved(); }

	[Fact]
	public void achievementsListEachEntryWithItsStateAndTotalAndScrollWithinBounds()
	{
		// Exactly three achievement ids are marked as unlocked; every other entry should show as
		// closed.
		PlayerPrefs.SetInt("ACHIEVEMENT_663812", 1);
		PlayerPrefs.SetInt("ACHIEVEMENT_663832", 1);
		PlayerPrefs.SetInt("ACHIEVEMENT_692502", 1);
		List<string> lines = Play.run("tap 240 160", "wait 1", "tap 410 25", "wait 0.1", "show");
		List<string> s = Play.screen(lines);
		Assert.Contains("mesh TotalScore \"75\" at (390, 300)", s);
		Assert.Contains("mesh Title \"Builder\" at (129.5, 75)", s);
		Assert.Contains("mesh Description \"Build ten towers on the flags\" at (129.5, 55)", s);
		Assert.Contains("mesh DescriptionSecond \"of any level\" at (129.5, 40)", s);
		Assert.Contains("mesh Score \"25\" at (389.5, 75)", s);
		// The Icon materials appear in list order, with exactly three medals to match the three
		// prefs set above.
		Assert.Equal(new[] { "silver medal", "bronze medal", "closed achievement", "golden medal", "closed achievement", "closed achievement", "closed achievement", "closed achievement" },
			s.FindAll(l => l.StartsWith("material Icon")).ConvertAll(l => l.Split('"')[1]));

		// The first drag moves 100, each of the next two moves +200, and each of the last two
		// moves -300.
		lines = Play.run("tap 240 160", "wait 1", "tap 410 25", "wait 0.1", "drag 240 100 240 200", "show", "drag 240 100 240 300", "drag 240 100 240 300", "show",
			"drag 240 300 240 0", "drag 240 300 240 0", "show", "key escape");
		List<string> titles = lines.FindAll(l => l.StartsWith("mesh Title \"First blood\""));
		// The title goes from 285 to 685 after the two +200 drags. The two -300 drags would bring
		// it to 85, but it stops at 185, the scroll's lower bound.
		Assert.Equal(new[] { "mesh Title \"First blood\" at (129.5, 285)", "mesh Title \"First blood\" at (129.5, 685)", "mesh Title \"First blood\" at (129.5, 185)" }, titles);
		Assert.Equal("scene: Map", lines.FindLast(l => l.StartsWith("scene: ")));
	}

	[Fact]
	public void creditsScrollUpAndStopAtTheirFinalPlace()
	{
		// The shows come 0.1, 2.1 and 7.1 seconds after opening the credits.
		List<string> lines = Play.run("tap 240 160", "wait 1", "tap 450 25", "wait 0.1", "show", "wait 2", "show", "wait 5", "show", "key escape");
		// The text rises 200 in 2 seconds, from -130 to 70. At that rate it would reach 570 after
		// five more seconds, but it stops at 310.
		Assert.Equal(new[] { "mesh CreditsText \"Made by the game's team\" at (240, -130)", "mesh CreditsText \"Made by the game's team\" at (240, 70)",
			"mesh CreditsText \"Made by the game's team\" at (240, 310)" }, lines.FindAll(l => l.StartsWith("mesh CreditsText")));
		Assert.Equal("scene: Map", lines.FindLast(l => l.StartsWith("scene: ")));
	}

	[Fact]
	public void helpArrowsWrapAndReturnWaitsTwoSeconds()
	{
		// The left arrow at (20, 160) on slide 1 wraps to slide 3, and the right arrow at (450,
		// 160) wraps to 1 and then goes to 2. The first return tap at (30, 290) comes too early
		// and leaves slide 2 showing; the tap after wait 2 leaves the screen.
		List<string> lines = Play.run("tap 240 160", "wait 1", "tap 25 25", "tap 20 160", "show", "tap 450 160", "show", "tap 450 160", "show", "tap 30 290", "show", "wait 2", "tap 30 290");
		Assert.Equal(new[] { "help slide 3", "help slide 1", "help slide 2", "help slide 2" },
			lines.FindAll(l => l.StartsWith("material HelpSlides")).ConvertAll(l => l.Split('"')[1]));
		// Once the help screen returns, the scene line is the second-to-last printed line.
		Assert.Equal("scene: Map", lines[lines.Count - 2]);
	}

	[Fact]
	public void handbookIconsOpenTheirRangesWhichWrapAndReturnToTheMainSlide()
	{
		// The tap at (120, 160) opens the towers range, the left arrow wraps back to its last
		// slide, (440, 290) returns to the main slide, and (360, 160) opens the hero slide. The
		// first escape goes back to the main slide and the second goes to Map.
		List<string> lines = Play.run("tap 240 160", "wait 1", "tap 70 25", "tap 120 160", "show", "tap 20 160", "show", "tap 440 290", "show",
			"tap 360 160", "show", "key escape", "show", "key escape");
		List<string> shows = lines.FindAll(l => l.StartsWith("material HandbookSlides") || l.StartsWith("texture HandbookArrowLeft") || l.StartsWith("texture ReturnButton"));
		// Texture lines are cut before their quoted name and material lines before " at ", so the
		// slide name stays. Range slides show the left arrow, the main slide shows the return
		// button, and the hero slide shows neither.
		Assert.Equal(new[] {
			"material HandbookSlides \"towers 1\"", "texture HandbookArrowLeft",
			"material HandbookSlides \"towers 3\"", "texture HandbookArrowLeft",
			"material HandbookSlides \"handbook main\"", "texture ReturnButton",
			"material HandbookSlides \"hero\"",
			"material HandbookSlides \"handbook main\"", "texture ReturnButton" }, shows.ConvertAll(l => l.Substring(0, l.IndexOf(l.StartsWith("texture") ? " \"" : " at "))));
		Assert.Equal("scene: Map", lines.FindLast(l => l.StartsWith("scene: ")));
	}
}
