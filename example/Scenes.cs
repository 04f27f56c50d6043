// The scenes the player builds, by name, as the scene files would have held them.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The title's music object carries this name, and the map's PlayMusicIfNo and the blank
	/// scene's MakeDestroyable are given the same string.
	/// </summary>
	public const string MUSIC = "MenuMusic";
	/// <summary>
	/// Names the map's sprite-manager object and is also passed to each level sprite, so the two
	/// uses must stay equal.
	/// </summary>
	private const string MAP_SHEET = "MapSprites";

	/// <summary>
	/// Built once by buildMapPrefabs and handed to every level node of every map build.
	/// </summary>
	private static Transform difficultyMenu;
	private static Transform notOpenedMenu;

	/// <summary>
	/// buildMapPrefabs must come first, since level() reads the two menu transforms it sets. The
	/// scene methods are passed to Engine.addScene, not called here.
	/// </summary>
	public static void register()
	{
		buildMapPrefabs();
		registerMenuScreens();
		registerLevels();
		Engine.addScene("Title", title);
		Engine.addScene("Map", map);
		Engine.addScene("Blank", blank);
	}

	private static void title()
	{
		Make.camera("Main Camera");
		GameObject screen = Make.obj("TitleScreen", null, 0, 0, 0);
		Make.renderer(screen, "title screen");
		screen.AddComponent<MainGameScreen>();
		GameObject tap = Make.obj("TapToStart", null, 0, 0, 0);
		Make.texture(tap, "tap to start", 140, 40, 200, 30);
		tap.AddComponent<GUITextureSimpleScaler>();
		tap.AddComponent<FadeInOut>();
		GameObject music = Make.obj(MUSIC, null, 0, 0, 0);
		music.AddComponent<AudioSource>().clip = Make.clip("menu music");
		music.AddComponent<LifeTimeManager>().destroyOnLoad = false;
		music.AddComponent<MusicProperPause>();
	}

	private static void buildMapPrefabs()
	{
		GameObject menu = Make.prefab("DifficultyMenu", null, 0, 0, 0);
		string[] names = { "Easy", "Normal", "Hard" };
		// Buttons are stacked 50 apart from 190 down: Easy at 190, Normal at 140, Hard at 90.
		for (int i = 0; i < 3; i++)
		{
			GameObject b = Make.prefab(names[i], menu.transform, 0, 0, 0);
			// The index is cast to GameDifficulty, so Easy, Normal and Hard take values 0, 1 and
			// 2. The texture name is the lower-case name plus " button", as "easy button".
			Make.button<DifficultyButton>(b, names[i].ToLower() + " button", 160, 190 - 50 * i, 160, 40).difficulty = (GameDifficulty)i;
			b.AddComponent<GUITextureScaler>();
		}
		difficultyMenu = menu.transform;
		GameObject closed = Make.prefab("NotOpenedMenu", null, 0, 0, 0);
		Make.scaledTexture(closed, "level not opened yet", 140, 110, 200, 100);
		notOpenedMenu = closed.transform;
	}

	private static void map()
	{
		Make.camera("Main Camera");
		// The background is made at z 10, deeper than the other objects, which are all made at z
		// 0.
		Make.renderer(Make.obj("MapBackground", null, 0, 0, 10), "campaign map");
		GameObject controllers = Make.obj("_GameControllers", null, 0, 0, 0);
		LevelsGraph graph = controllers.AddComponent<LevelsGraph>();
		graph.levelNames = new string[] { "1Level", "2Level", "3Level" };
		// Edges index into levelNames, linking 1Level to 2Level and 2Level to 3Level.
		graph.edges = new LevelEdge[] { new LevelEdge { u = 0, v = 1 }, new LevelEdge { u = 1, v = 2 } };
		controllers.AddComponent<AchievementsParamCounter>();

		GameObject sheet = Make.obj(MAP_SHEET, null, 0, 0, 0);
		sheet.AddComponent<LinkedSpriteManager>();
		GameObject levels = Make.obj("Levels", null, 0, 0, 0);
		// Three nodes at x -120, 0 and 120; only 2Level is a night level, and each gets a
		// different race.
		level(levels, sheet, "1Level", -120, 0, false, Race.CELTIC);
		level(levels, sheet, "2Level", 0, 40, true, Race.SASSANID);
		level(levels, sheet, "3Level", 120, -20, false, Race.CARTHAGINIAN);

		GameObject help = Make.obj("HelpIcon", null, 0, 0, 0);
		Make.button<HelpIconController>(help, "help icon", 5, 5, 40, 40);
		GameObject handbook = Make.obj("HandbookIcon", null, 0, 0, 0);
		Make.button<HelpIconController>(handbook, "handbook icon", 50, 5, 40, 40).helpLevelName = "Handbook";
		GameObject credits = Make.obj("CreditsIcon", null, 0, 0, 0);
		Make.button<CreditsIconController>(credits, "credits icon", 435, 5, 40, 40);
		GameObject achievements = Make.obj("AchievementsIcon", null, 0, 0, 0);
		Make.button<OpenFeintIconController>(achievements, "achievements icon", 390, 5, 40, 40);
		// The four corner icons get MenusRelativePosition and are the list handed to
		// LevelsTouchController as its high-order GUI elements.
		GameObject[] icons = { help, handbook, credits, achievements };
		foreach (GameObject icon in icons) icon.AddComponent<MenusRelativePosition>();
		GameObject touches = Make.obj("LevelsTouchController", null, 0, 0, 0);
		touches.AddComponent<LevelsTouchController>().highOrderGUIElements = icons;

		heroPanel();
		GameObject music = Make.obj("MapMusic", null, 0, 0, 0);
		AudioSource source = music.AddComponent<AudioSource>();
		source.clip = Make.clip("menu music");
		// Not started on awake; PlayMusicIfNo is given the title music's name.
		source.playOnAwake = false;
		music.AddComponent<PlayMusicIfNo>().objectName = MUSIC;
	}

	private static void level(GameObject parent, GameObject sheet, string name, float x, float y, bool night, Race race)
	{
		// Each node is a child of Levels at its map position, with a 40 by 40 by 10 box.
		GameObject node = Make.obj(name, parent.transform, x, y, 0);
		Make.box(node, 40, 40, 10);
		LevelOnMapListener l = node.AddComponent<LevelOnMapListener>();
		l.level = name;
		l.night = night;
		l.race = race;
		l.difficultyMenu = difficultyMenu;
		l.notOpenedMenu = notOpenedMenu;
		// An empty list, not null.
		l.levelsHardCompleted = new string[0];
		// The four state sprites differ only in one argument, which steps by 64 from 0 to 192.
		l.closedSpriteInfo = Make.sprite(MAP_SHEET, sheet, 0, "closed", 0, 0, 64, 64, 40, 40);
		l.openedSpriteInfo = Make.sprite(MAP_SHEET, sheet, 0, "opened", 64, 0, 64, 64, 40, 40);
		l.completedSpriteInfo = Make.sprite(MAP_SHEET, sheet, 0, "completed", 128, 0, 64, 64, 40, 40);
		l.perfectCompletedSpriteInfo = Make.sprite(MAP_SHEET, sheet, 0, "perfect", 192, 0, 64, 64, 40, 40);
		l.starSpriteInfo = new SpriteInfo[4];
		// i = 2 gives "2 stars" at 128, 64, with sizes 64, 16 and 40, 10 in place of the state
		// sprites' 64s and 40s.
		for (int i = 0; i < 4; i++) l.starSpriteInfo[i] = Make.sprite(MAP_SHEET, sheet, 0, i + " stars", 64 * i, 64, 64, 16, 40, 10);
	}

	/// <summary>
	/// The back panel is placed at 5, 253. The four other pieces are made at 0, 0, and each gets
	/// its own offset for HeroMenuRelativePosition. Nine hero textures and nine level textures come
	/// from Make.textures.
	/// </summary>
	private static void heroPanel()
	{
		GameObject back = Make.obj("HeroBack", null, 0, 0, 0);
		Make.texture(back, "hero panel", 5, 253, 200, 60);
		back.AddComponent<HeroBackPosition>();
		GameObject icon = Make.obj("HeroIcon", null, 0, 0, 0);
		Make.texture(icon, "hero", 0, 0, 50, 50);
		icon.AddComponent<GUITextureSimpleScaler>();
		icon.AddComponent<HeroIcon>().heroIcons = Make.textures("hero", 9);
		icon.AddComponent<HeroMenuRelativePosition>().relativeOffset = new Vector2(5, 5);
		GameObject level = Make.obj("HeroLevel", null, 0, 0, 0);
		Make.texture(level, "hero level", 0, 0, 20, 20);
		level.AddComponent<GUITextureSimpleScaler>();
		level.AddComponent<HeroLevel>().levelIcons = Make.textures("level", 9);
		level.AddComponent<HeroMenuRelativePosition>().relativeOffset = new Vector2(40, 35);
		GameObject rank = Make.obj("HeroTitle", null, 0, 0, 0);
		Make.text(rank, "", 0, 0);
		rank.AddComponent<GUITextSimpleScaler>().fonts = Make.fonts("title font");
		rank.AddComponent<HeroTitleText>();
		rank.AddComponent<HeroMenuRelativePosition>().relativeOffset = new Vector2(65, 45);
		GameObject progress = Make.obj("HeroProgress", null, 0, 0, 0);
		Make.texture(progress, "progress bar", 0, 0, 98, 8);
		progress.AddComponent<GUITextureSimpleScaler>();
		progress.AddComponent<HeroProgress>();
		progress.AddComponent<HeroMenuRelativePosition>().relativeOffset = new Vector2(65, 10);
		GameObject exp = Make.obj("HeroExp", null, 0, 0, 0);
		Make.text(exp, "", 0, 0);
		exp.AddComponent<GUITextSimpleScaler>().fonts = Make.fonts("title font");
		exp.AddComponent<ExpText>();
		exp.AddComponent<HeroMenuRelativePosition>().relativeOffset = new Vector2(65, 30);
	}

	/// <summary>
	/// The camera carries the SceneLoader. The campaign materials are in the race order of 1Level,
	/// 2Level and 3Level on the map.
	/// </summary>
	private static void blank()
	{
		Make.camera("Main Camera").gameObject.AddComponent<SceneLoader>();
		GameObject screen = Make.obj("CampaignScreen", null, 0, 0, 0);
		screen.AddComponent<MeshRenderer>();
		screen.AddComponent<CampaignScreen>().raceScreens = Make.materials("celtic campaign", "sassanid campaign", "carthaginian campaign");
		// Given the title music's name, like the map's PlayMusicIfNo.
		screen.AddComponent<MakeDestroyable>().objectName = MUSIC;
	}
}
