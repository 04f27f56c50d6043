// The level scene: "1Level", "2Level" and "3Level" share its layout; "1Level" holds the interactive help.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Prefabs are built before the scenes are added because the scene builders read the static
	/// Transforms this fills. The three levels differ only in help, race, the achievement counted
	/// on victory, and rounds (1, 1, 5).
	/// </summary>
	private static void registerLevels()
	{
		buildLevelPrefabs();
		Engine.addScene("1Level", () => level(true, Race.CELTIC, AchievementsIntParameter.CELTIC_LEVELS_COMPLETED, 1));
		Engine.addScene("2Level", () => level(false, Race.SASSANID, AchievementsIntParameter.SASSANID_LEVELS_COMPLETED, 1));
		Engine.addScene("3Level", () => level(false, Race.CARTHAGINIAN, AchievementsIntParameter.CARTHAGINIAN_LEVELS_COMPLETED, 5));
	}

	private static GameObject waypoint(Transform parent, string name, float x, float y, bool teleport)
	{
		GameObject w = Make.obj(name, parent, x, y, 0);
		// isTeleport is set on the teleport points of the north way.
		w.AddComponent<Waypoint>().isTeleport = teleport;
		return w;
	}

	private static GameObject way(string name, params GameObject[] waypoints)
	{
		GameObject w = Make.obj(name, null, 0, 0, 0);
		// The Way keeps its waypoints in the order given, start to end.
		w.AddComponent<Way>().waypoint = waypoints;
		return w;
	}

	/// <summary>A level of its map node's race, with its waves played the given number of rounds, each larger.</summary>
	private static void level(bool withHelp, Race race, AchievementsIntParameter completed, int rounds)
	{
		// Make.camera puts it at z -10 and tags it "MainCamera"; the background (z 50) and hills
		// (z 40) are scaled past the 800x600 bounds so the parallax has room.
		Camera cam = Make.camera("Main Camera");
		Make.obj("LevelBounds", null, 0, 0, 0).AddComponent<LevelBounds>().bounds = new Rect(-400, -300, 800, 600);
		GameObject back = Make.obj("Background", null, 0, 0, 50);
		back.transform.localScale = new Vector3(1000, 800, 1);
		Make.renderer(back, "level background");
		GameObject middle = Make.obj("Middle", null, 0, 0, 40);
		middle.transform.localScale = new Vector3(900, 700, 1);
		Make.renderer(middle, "level hills");
		cam.gameObject.AddComponent<CameraScrolling>();
		cam.gameObject.AddComponent<CameraPinchZoom>();
		CameraBackgroundParallax parallax = cam.gameObject.AddComponent<CameraBackgroundParallax>();
		parallax.background = back.transform;
		parallax.middle = middle.transform;
		cam.gameObject.AddComponent<CameraOrientation>();

		// These object names must match the sheet names passed to Make.sprite: the two constants
		// and the "RomanNumbersSpriteManager" used for the numerals.
		GameObject levelSheet = sheet(LEVEL_SHEET, "level sprites");
		GameObject overSheet = sheet(OVER_SHEET, "characters' marks");
		// The numerals' manager has no renderer or recolorer, unlike sheet(), and RomanNumbersInfo
		// points at its own object.
		GameObject numbers = Make.obj("RomanNumbersSpriteManager", null, 0, 0, 0);
		numbers.AddComponent<LinkedSpriteManager>();
		numbers.AddComponent<RomanNumbersInfo>().spriteManagerObject = numbers;

		// Waypoints are named by way and step: "1x" north, "2x" south, "3x" the shared end; a[2]
		// and a[3] are teleports.
		GameObject points = Make.obj("Waypoints", null, 0, 0, 0);
		GameObject[] a = {
			waypoint(points.transform, "10", -380, 100, false), waypoint(points.transform, "11", -250, 100, false),
			waypoint(points.transform, "12", -150, 60, true), waypoint(points.transform, "13", -60, 60, true),
			waypoint(points.transform, "14", 40, 10, false) };
		GameObject[] b = {
			waypoint(points.transform, "20", -395, -120, false), waypoint(points.transform, "21", -200, -120, false),
			waypoint(points.transform, "22", -20, -90, false), waypoint(points.transform, "23", 60, -70, false) };
		GameObject[] c = { waypoint(points.transform, "30", 120, -40, false), waypoint(points.transform, "31", 230, -40, false) };
		// Both ways end at c[0]; c[1] is on neither way but is joined to c[0] in the graph and
		// handed to the camp.
		GameObject wayA = way("WayNorth", a[0], a[1], a[2], a[3], a[4], c[0]);
		GameObject wayB = way("WaySouth", b[0], b[1], b[2], b[3], c[0]);

		GameObject controllers = Make.obj("_GameControllers", null, 0, 0, 0);
		// Ten edges: the two chains of each way, meeting at c[0], then c[0] to c[1].
		controllers.AddComponent<Graph>().edges = new Edge[] {
			new Edge(a[0], a[1]), new Edge(a[1], a[2]), new Edge(a[2], a[3]), new Edge(a[3], a[4]), new Edge(a[4], c[0]),
			new Edge(b[0], b[1]), new Edge(b[1], b[2]), new Edge(b[2], b[3]), new Edge(b[3], c[0]), new Edge(c[0], c[1]) };
		EnemiesManager enemies = controllers.AddComponent<EnemiesManager>();
		enemies.pathShower = pathShower;
		enemies.loot = new Transform[] { goldLoot, expLoot };
		// Round r scales every count by r. Easy plays 2 waves a round, normal and hard 3; with 5
		// rounds normal holds 15 waves, and its round 3 sends 12 barbarians north, 12 slingers
		// south, then 18 barbarians north with 12 slingers south.
		enemies.wavesEasy = waves(rounds, r => new WaveInfo[] { wave(wayA, meleeEnemy, 2 * r), wave(wayB, rangedEnemy, 2 * r) });
		enemies.waves = waves(rounds, r => new WaveInfo[] { wave(wayA, meleeEnemy, 4 * r), wave(wayB, rangedEnemy, 4 * r), wave(wayA, meleeEnemy, 6 * r, wayB, rangedEnemy, 4 * r) });
		enemies.wavesHard = waves(rounds, r => new WaveInfo[] { wave(wayA, meleeEnemy, 6 * r), wave(wayB, rangedEnemy, 6 * r), wave(wayA, meleeEnemy, 8 * r, wayB, rangedEnemy, 6 * r) });
		controllers.AddComponent<AchievementsParamCounter>();
		// Only the two sheets are listed; the numerals' manager is not.
		controllers.AddComponent<SpriteManagersController>().spriteManagers = new GameObject[] { levelSheet, overSheet };

		// Each flag takes three consecutive waypoints: near on the north way, middle on the south,
		// far across the north end into c[0].
		flag("NearFlag", FlagType.NEAR_BATTLE, -160, 120, a[1], a[2], a[3]);
		flag("MiddleFlag", FlagType.MIDDLE_BATTLE, -100, -70, b[1], b[2], b[3]);
		flag("FarFlag", FlagType.FAR_BATTLE, 30, 50, a[3], a[4], c[0]);
		// The camp receives both end waypoints.
		camp(c);
		gui(race, completed);
		ambience();
		// Only 1Level builds the help; its slides start inactive and are handed to
		// InteractiveHelp.
		if (withHelp)
		{
			GameObject help = Make.obj("InteractiveHelp", null, 0, 0, 0);
			GameObject[] slides = { Make.obj("HelpSlide1", help.transform, 0, 0, 0), Make.obj("HelpSlide2", help.transform, 0, 0, 0) };
			Make.texture(slides[0], "help: build towers on flags", 90, 60, 300, 200);
			Make.texture(slides[1], "help: tap loot to collect it", 90, 60, 300, 200);
			foreach (GameObject s in slides)
			{
				s.AddComponent<InteractiveHelpScaler>();
				s.active = false;
			}
			help.AddComponent<InteractiveHelp>().helpTextures = slides;
		}
	}

	/// <summary>
	/// Each sheet has a renderer for its material, a LinkedSpriteManager and a
	/// DayNightSpriteManagerRecolorer.
	/// </summary>
	private static GameObject sheet(string name, string material)
	{
		GameObject s = Make.obj(name, null, 0, 0, 0);
		Make.renderer(s, material);
		s.AddComponent<LinkedSpriteManager>();
		s.AddComponent<DayNightSpriteManagerRecolorer>();
		return s;
	}

	private static void ambience()
	{
		// Clouds at z 30 and flames at z 5 sit between the hills and the play plane.
		GameObject clouds = Make.obj("Clouds", null, 0, 100, 30);
		Make.renderer(clouds, "clouds");
		clouds.AddComponent<MoveClouds>();
		flame("ShortFlame", FlameType.FLAME_SHORT, -300, 140);
		flame("LongFlame", FlameType.FLAME_LONG, 300, 120);
		Make.obj("Ambience", null, 0, 0, 0).AddComponent<AudioClipPlayer>().audioClip = Make.clip("battle ambience");
	}

	private static void flame(string name, FlameType type, float x, float y)
	{
		// Each flame carries all three size sprites and one three-cell animation; flameType is set
		// beside them.
		BackFlame f = Make.obj(name, null, x, y, 5).AddComponent<BackFlame>();
		f.flameType = type;
		f.spriteTypeShortInfo = levelSprite("short flame", 0, 640, 32, 32, 10, 16);
		f.spriteTypeMiddleInfo = levelSprite("flame", 32, 640, 32, 32, 12, 24);
		f.spriteTypeLongInfo = levelSprite("long flame", 64, 640, 32, 32, 14, 32);
		f.flameAnimation = anim(0, 1, 2);
	}

	/// <summary>
	/// Rounds run from 1, so rounds of 0 or less yield an empty array.
	/// </summary>
	private static WaveInfo[] waves(int rounds, System.Func<int, WaveInfo[]> round)
	{
		List<WaveInfo> w = new List<WaveInfo>();
		for (int r = 1; r <= rounds; r++) w.AddRange(round(r));
		return w.ToArray();
	}

	/// <summary>
	/// Arguments come in triples (way, enemy, count): six arguments make two sub-waves, and
	/// leftovers past the last full triple are dropped by the integer division.
	/// </summary>
	private static WaveInfo wave(params object[] wayEnemyNumber)
	{
		SubWave[] subWaves = new SubWave[wayEnemyNumber.Length / 3];
		for (int i = 0; i < subWaves.Length; i++)
			subWaves[i] = new SubWave { way = (GameObject)wayEnemyNumber[3 * i], enemy = (Transform)wayEnemyNumber[3 * i + 1], eNumber = (int)wayEnemyNumber[3 * i + 2], creationInterval = 1.5f };
		return new WaveInfo { subWaves = subWaves };
	}

	private static void flag(string name, FlagType type, float x, float y, params GameObject[] way)
	{
		GameObject f = Make.obj(name, null, x, y, 0);
		// A 30x20x10 box; the flag's sprites all come from row 0 of the level sheet.
		Make.box(f, 30, 20, 10);
		FlagController c = f.AddComponent<FlagController>();
		c.type = type;
		c.way = way;
		c.spriteInfo = levelSprite("flag", 0, 0, 32, 48, 20, 30);
		c.nearBattleSpriteInfo = levelSprite("near battle sign", 32, 0, 32, 32, 12, 12);
		c.middleBattleSpriteInfo = levelSprite("middle battle sign", 64, 0, 32, 32, 12, 12);
		c.farBattleSpriteInfo = levelSprite("far battle sign", 96, 0, 32, 32, 12, 12);
		c.shineAnimation = anim(0, 1, 2);
	}

	private static void camp(GameObject[] waypoints)
	{
		// Make.obj sets world positions after parenting, so the camp's children repeat its x of
		// 170 to stay over it.
		GameObject camp = Make.obj("Camp", null, 170, -20, 0);
		// Range 80, smaller than a tower's 90; units respawn after 10 seconds against a tower's 7.
		CampController c = castle<CampController>(camp, 80);
		c.unit = hero;
		c.aquiliferUnit = aquilifer;
		c.waypoints = waypoints;
		c.upgradeIcon = campUpgradeIcon;
		c.unitsRespawnTime = 10;
		c.touchSound = Make.clip("camp touched");
		// Plain camp at (0, 192) and fortified at (96, 192), 96x96 on the sheet and 60 wide in the
		// world.
		look(c, "camp", "fortified camp", "camp flag", 0, 192, 96, 192, 96, 60);
		Make.obj("LevelFlag", camp.transform, 170, 20, -1).AddComponent<LevelFlagController>();
		Make.box(Make.obj("TapArea", camp.transform, 170, -20, 0), 60, 50, 10);
	}

	private static GameObject guiText<T>(Transform parent, string name, float x, float y) where T : Component
	{
		GameObject g = Make.obj(name, parent, 0, 0, 0);
		Make.scaledText(g, "", x, y);
		g.AddComponent<T>();
		return g;
	}

	private static void gui(Race race, AchievementsIntParameter completed)
	{
		GameObject gui = Make.obj("GUI", null, 0, 0, 0);
		GUIController controller = gui.AddComponent<GUIController>();
		gui.AddComponent<CastlesTouchController>();
		gui.AddComponent<FPSCounter>();
		// HUD texts sit along y 300 of the 480x320 layout, at x 10, 90, 170 and 300.
		guiText<UpdateGoldText>(gui.transform, "Gold", 10, 300);
		guiText<UpdateLifeText>(gui.transform, "Lives", 90, 300);
		guiText<UpdateExpText>(gui.transform, "Experience", 170, 300);
		guiText<UpdateWaveText>(gui.transform, "Wave", 300, 300);

		controller.abilitiesIcon = Make.obj("AbilitiesIcon", gui.transform, 0, 0, 0);
		Make.scaledTexture(controller.abilitiesIcon, "abilities", 10, 10, 40, 40);
		controller.abilitiesIcon.AddComponent<AbilitiesMenu>();

		controller.towerIconsParent = Make.obj("TowerIcons", gui.transform, 0, 0, 0);
		// Melee needs hero level 1 and ranged level 2; the mixed tower needs level 1 and the
		// Celtic race opened.
		towerIcon(controller.towerIconsParent, "MeleeTowerIcon", 150, meleeTower, Race.NONE, 1);
		towerIcon(controller.towerIconsParent, "RangedTowerIcon", 200, rangedTower, Race.NONE, 2);
		towerIcon(controller.towerIconsParent, "MixedTowerIcon", 250, mixedTower, Race.CELTIC, 1);
		// The tower icons start hidden.
		controller.towerIconsParent.SetActiveRecursively(false);

		controller.abilityIconsParent = Make.obj("AbilityIcons", gui.transform, 0, 0, 0);
		Transform icons = controller.abilityIconsParent.transform;
		// Buttons step 45 px from x 60; eagle and stake need level 1, lightning and fog 2, the
		// trident 3.
		ability<BattleEagleAbilityButton>(icons, "EagleIcon", 60, 1).eagle = eagle;
		ability<BattleStakeAbilityButton>(icons, "StakeIcon", 105, 1).stake = stake;
		ability<ZeusLightningAbilityButton>(icons, "LightningIcon", 150, 2).lightning = lightning;
		ability<FogOfWarAbilityButton>(icons, "FogIcon", 195, 2).fogOfWar = fog;
		JupiterTridentAbilityButton trident = ability<JupiterTridentAbilityButton>(icons, "TridentIcon", 240, 3);
		trident.stone = stone;
		trident.stonesNum = 20;
		controller.abilityIconsParent.SetActiveRecursively(false);

		GameObject pause = Make.obj("PauseIcon", gui.transform, 0, 0, 0);
		Make.scaledTexture(pause, "pause", 440, 280, 32, 32);
		PauseIconController p = pause.AddComponent<PauseIconController>();
		// Reads back the texture scaledTexture just set, so it must follow that call.
		p.pauseTexture = pause.guiTexture.texture;
		p.playTexture = new Texture2D("play");
		p.MenuParent = Make.obj("PauseMenu", gui.transform, 0, 0, 0);
		// Menu buttons stack at x 190, y 190, 140 and 90, each 100x40.
		Make.button<ResumeButton>(Make.obj("ResumeButton", p.MenuParent.transform, 0, 0, 0), "resume", 190, 190, 100, 40).pauseIcon = pause;
		Make.button<ReplayButton>(Make.obj("ReplayButton", p.MenuParent.transform, 0, 0, 0), "replay", 190, 140, 100, 40);
		Make.button<ExitButton>(Make.obj("ExitButton", p.MenuParent.transform, 0, 0, 0), "exit", 190, 90, 100, 40);
		// Make.button uses the unscaled texture, so every direct child of the menu gets its scaler
		// here.
		foreach (Transform b in p.MenuParent.transform) b.gameObject.AddComponent<GUITextureScaler>();
		p.MenuParent.SetActiveRecursively(false);
		GameObject speed = Make.obj("SpeedupIcon", gui.transform, 0, 0, 0);
		Make.scaledTexture(speed, "speed up", 400, 280, 32, 32);
		SpeedupIconController s = speed.AddComponent<SpeedupIconController>();
		s.speedupTexture = speed.guiTexture.texture;
		s.normalTexture = new Texture2D("normal speed");

		// The victory and defeat images are 200x100 at (140, 110), centred on the 480x320 layout:
		// 140 + 100 = 240 and 110 + 50 = 160.
		GameObject states = Make.obj("GameState", null, 0, 0, 0);
		GameStateListener l = states.AddComponent<GameStateListener>();
		l.victoryObjects = new GameObject[] { Make.obj("Victory", null, 0, 0, 0) };
		Make.texture(l.victoryObjects[0], "victory", 140, 110, 200, 100);
		l.defeatObjects = new GameObject[] { Make.obj("Defeat", null, 0, 0, 0) };
		Make.texture(l.defeatObjects[0], "defeat", 140, 110, 200, 100);
		l.victoryObjects[0].AddComponent<GUITextureSimpleScaler>();
		l.defeatObjects[0].AddComponent<GUITextureSimpleScaler>();
		l.victoryObjects[0].active = false;
		l.defeatObjects[0].active = false;
		l.victorySound = Make.clip("victory fanfare");
		l.defeatSound = Make.clip("defeat horn");
		// The race passed in, as Celtic for 1Level, goes to raceToOpen, and the level's
		// achievement to onVictoryAchievements.
		l.raceToOpen = race;
		l.onVictoryAchievements = new AchievementsIntParameter[] { completed };

		GameObject tooltip = Make.obj("ShowHideTooltip", null, 0, 0, 0);
		ShowHideGUITexture t = tooltip.AddComponent<ShowHideGUITexture>();
		t.obj = Make.obj("UpgradeTooltip", null, 0, 0, 0);
		Make.scaledTexture(t.obj, "raise the camp's level first", 140, 60, 200, 30);
		t.obj.active = false;
	}

	private static void towerIcon(GameObject parent, string name, float x, Transform castle, Race race, int heroLevel)
	{
		// Placed by its transform, so its price, placed alike, keeps to it on any screen.
		GameObject i = Make.obj(name, parent.transform, x / 480, 0, 0);
		// The icon's texture takes its object's name, as "MeleeTowerIcon", 40x40 at pixel (0, 10).
		Make.scaledTexture(i, name, 0, 10, 40, 40);
		CastleIconController c = i.AddComponent<CastleIconController>();
		c.castle = castle;
		c.raceShouldBeOpened = race;
		c.heroLevelNeeded = heroLevel;
		// The price text starts empty.
		Make.scaledText(Make.obj("Price", i.transform, x / 480, 0, 0), "", 8, 12);
	}

	private static T ability<T>(Transform parent, string name, float x, int level) where T : AbilityButtonBase
	{
		GameObject i = Make.obj(name, parent, 0, 0, 0);
		Make.scaledTexture(i, name, x, 10, 40, 40);
		T b = i.AddComponent<T>();
		// levelSieve takes the level given; every ability recovers over 30.
		b.levelSieve = level;
		b.recoveryPeriod = 30;
		return b;
	}
}
