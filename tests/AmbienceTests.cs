/*
 * Checks what surrounds play rather than play itself. On larger screens the GUI keeps its layout
 * scaled and centred, and the camera spans 480 units across. Scenes tint, drift clouds, animate
 * flames, blink the start prompt and play sound. Menu music carries over between menus, and gizmos
 * draw the level's ways. Each test begins from Play.saved(), run by the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AmbienceTests
{
	public AmbienceTests() { Play.saved(); }

	/// <summary>
	/// Finds the object by name and returns its renderer's material, so tint and offset can be
	/// read.
	/// </summary>
	private static Material material(string name) { return ((Renderer)GameObject.Find(name).GetComponent(typeof(Renderer))).material; }

	[Fact]
	public void onOtherScreensTheGuiKeepsItsLayoutScaledAndTheViewSpans480Units()
	{
		List<string> lines = Play.runWith(new[] { "--screen", "960x640" }, "wait 0.1", "show", "tap 480 320", "show");
		Assert.Contains("texture TapToStart \"tap to start\" (x:140, y:40, width:400, height:60) RGBA(0.5, 0.5, 0.5, 0.05)", lines);
		Assert.Contains("texture HelpIcon \"help icon\" (x:10, y:10, width:80, height:80) RGBA(0.5, 0.5, 0.5, 0.5)", lines);
		Assert.Contains("texture HeroBack \"hero panel\" (x:10, y:513, width:400, height:120) RGBA(0.5, 0.5, 0.5, 0.5)", lines);
		Assert.Contains("text HeroTitle \"Tesserarii\" at (140, 603) font \"title font 24\"", lines);
		lines = Play.more("wait 1", "tap 240 320", "tap 480 320", "wait 0.5", "show", "tap 480 320", "tap 480 320", "tap 280 180", "wait 0.1", "show");
		// At 960x640 the layout is doubled: this slide is x:180 y:120 600x400, against x:90 y:60
		// 300x200 at the default size.
		Assert.Contains("texture HelpSlide1 \"help: build towers on flags\" (x:180, y:120, width:600, height:400) RGBA(0.5, 0.5, 0.5, 0.5)", lines);
		Assert.Contains("texture PauseIcon \"pause\" (x:880, y:560, width:64, height:64) RGBA(0.5, 0.5, 0.5, 0.5)", lines);
		Assert.Contains("text Gold \"500\" at (20, 600) font \"hud font 24\"", lines);
		Assert.Contains("texture MeleeTowerIcon \"MeleeTowerIcon\" (x:300, y:20, width:80, height:80) RGBA(0.5, 0.5, 0.5, 0.5)", lines);
		// On any screen the camera's visible width, 2 × orthographic size × width / height, comes
		// to 480 units.
		Assert.Equal(480, 2 * Camera.main.orthographicSize * Camera.main.pixelWidth / Camera.main.pixelHeight, 3);

		// At 1136x640 taps are centred: 568 = 1136 / 2 and 328 = 240 + 88.
		lines = Play.runWith(new[] { "--screen", "1136x640" }, "tap 480 320", "show", "wait 1", "tap 328 320", "tap 568 320", "wait 0.5");
		// The help icon moves right by the 88 extra pixels on each side, (1136 - 960) / 2, from
		// x:10 to 98, while the hero panel stays at x:10.
		Assert.Contains("texture HelpIcon \"help icon\" (x:98, y:10, width:80, height:80) RGBA(0.5, 0.5, 0.5, 0.5)", lines);
		Assert.Contains("texture HeroBack \"hero panel\" (x:10, y:513, width:400, height:120) RGBA(0.5, 0.5, 0.5, 0.5)", lines);
		Assert.Equal("1Level", Application.loadedLevelName);
		Assert.Equal(480, 2 * Camera.main.orthographicSize * Camera.main.pixelWidth / Camera.main.pixelHeight, 3);
	}

	[Fact]
	public void theScenesAmbienceTintsDriftsFlickersBlinksAndPlays()
	{
		List<string> lines = Play.run("wait 0.5", "show", "wait 0.5", "show");
		// Splits each TapToStart line at spaces and strips the bracket to read its alpha: 0.25 at
		// 0.5 s, 0.5 at 1 s.
		Assert.Equal(new[] { "0.25", "0.5" }, lines.Where(l => l.StartsWith("texture TapToStart")).Select(l => l.Split(' ').Last().TrimEnd(')')));
		lines = Play.more("tap 240 160", "wait 1", "tap 120 160", Play.NORMAL, "wait 0.1", "show");
		// The battle ambience is the second line after the scene load.
		Assert.Equal("sound: battle ambience", lines[lines.IndexOf("scene: 1Level") + 2]);
		Assert.DoesNotContain(lines, l => l.StartsWith("sprite ShortFlame"));
		// While the help shows, no flame is drawn and the level sprites are tinted black at alpha
		// 0.5.
		Assert.Equal(new Color(0, 0, 0, 0.5f).ToString(), material("LevelSprites").colors["_TintColor"].ToString());
		lines = Play.more("tap 240 160", "tap 240 160", "wait 1", "show");
		Assert.Contains("sprite ShortFlame \"short flame\" at (-60, 300) playing FlameAnim", lines);
		Assert.Contains("label (x:0, y:0, width:60, height:20) FPS: 0 ", lines);
		float offset = material("Clouds").mainTextureOffset.x;
		lines = Play.more("wait 2", "show");
		// The FPS label reads 0 just after the help closes and 29 two seconds later.
		Assert.Contains("label (x:0, y:0, width:60, height:20) FPS: 29 ", lines);
		// Clouds drift 0.3 over 2 s, wrapped into 0 to 1 by Mathf.Repeat; an offset of 0.1 becomes
		// 0.8.
		Assert.Equal(Mathf.Repeat(offset - 0.3f, 1), material("Clouds").mainTextureOffset.x, 3);

		Play.saved("1Level", 1);
		Play.run("tap 240 160", "wait 1", "tap 240 200", Play.EASY, "wait 0.5");
		Assert.Equal("2Level", Application.loadedLevelName);
		// Level 2, opened by the saved level 1, tints its characters white at alpha 0.5.
		Assert.Equal(new Color(1, 1, 1, 0.5f).ToString(), material("OverCharacters").colors["_TintColor"].ToString());
	}

	[Fact]
	public void theMenuMusicCarriesThroughTheMenusStopsForALevelAndResumesWhereItWas()
	{
		List<string> lines = Play.run("tap 240 160", "wait 1", "tap 410 25", "wait 1", "key escape", "wait 1", "suspend", "wait 1", "resume");
		// The music logs one start at 0; after suspend and resume it picks up at 3.17 instead of
		// 0, and the menu changes between log nothing.
		Assert.Equal(new[] { "sound: menu music from 0", "sound: menu music from 3.17" }, lines.Where(l => l.StartsWith("sound:")));
		Assert.True(((AudioSource)GameObject.Find(Scenes.MUSIC).GetComponent(typeof(AudioSource))).isPlaying);
		lines = Play.more("tap 120 160", Play.EASY, "wait 0.5");
		// The music object is gone once a level loads.
		Assert.Null(GameObject.Find(Scenes.MUSIC));
		lines = Play.more("tap 240 160", "tap 240 160", "tap 455 295", "tap 240 110", "wait 0.1");
		// Going back to the map starts the music again from 0, logged exactly once.
		Assert.Equal("sound: menu music from 0", lines.Single(l => l.StartsWith("sound: menu")));
	}

	[Fact]
	public void gizmosShowTheWaysGraphFlagsWaypointsAndFlames()
	{
		List<string> lines = Play.level1(Play.NORMAL, "gizmos");
		string blue = " RGBA(0, 0, 1, 1)", red = " RGBA(1, 0, 0, 1)";
		Assert.Contains("gizmo line (-150, 60, 0) (-60, 60, 0)" + blue, lines);
		Assert.Contains("gizmo line (-150, 60, 0) (-60, 60, 0)" + red, lines);
		Assert.Contains("gizmo line (120, -40, 0) (230, -40, 0)" + red, lines);
		// The same segment can be drawn in both colours, and this blue one twice, so counts use
		// exact lines.
		Assert.Equal(2, lines.Count(l => l == "gizmo line (-250, 100, 0) (-150, 60, 0)" + blue));
		// Eleven red spheres of radius 5 in all.
		Assert.Equal(11, lines.Count(l => l.StartsWith("gizmo sphere") && l.Contains("radius 5" + red)));
		Assert.Contains("gizmo line (-250, 110, 0) (-250, 120, 0)" + red, lines);
		Assert.Contains("gizmo line (-237, 110, 0) (-237, 120, 0)" + red, lines);
		// Wire cubes are drawn at z = 5 with flat depth, sized 10 by 16 and 14 by 32.
		Assert.Contains("gizmo wire cube (-300, 140, 5) size (10, 16, 0)" + red, lines);
		Assert.Contains("gizmo wire cube (300, 120, 5) size (14, 32, 0)" + red, lines);
	}
}
