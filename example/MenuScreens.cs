// The screens the map's icons open: achievements, credits, help and the handbook.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Set by registerMenuScreens; the Achievements scene reads it.
	/// </summary>
	private static Transform achievementPresentation;

	private static void registerMenuScreens()
	{
		// The presentation prefab's root is at the origin, so its children's world positions are
		// also their offsets.
		GameObject pres = Make.prefab("AchievementPresentation", null, 0, 0, 0);
		AchievementPresentation p = pres.AddComponent<AchievementPresentation>();
		// Index 0 is closed, 1 silver, 2 bronze and 3 golden, matching the assignments below.
		Material[] icons = Make.materials("closed achievement", "silver medal", "bronze medal", "golden medal");
		p.closedIcon = icons[0];
		p.silverIcon = icons[1];
		p.bronzeIcon = icons[2];
		p.goldenIcon = icons[3];
		Make.prefab("Title", pres.transform, 60, 30, 0).AddComponent<TextMesh>();
		Make.prefab("Description", pres.transform, 60, 10, 0).AddComponent<TextMesh>();
		Make.prefab("DescriptionSecond", pres.transform, 60, -5, 0).AddComponent<TextMesh>();
		Make.prefab("Score", pres.transform, 320, 30, 0).AddComponent<TextMesh>();
		Make.prefab("Icon", pres.transform, 20, 10, 0).AddComponent<MeshRenderer>();
		achievementPresentation = pres.transform;
		Engine.addScene("Achievements", achievements);
		Engine.addScene("Credits", credits);
		Engine.addScene("Help", help);
		Engine.addScene("Handbook", handbook);
	}

	private static AchievementInfo achievement(int id, string title, int score, string description)
	{
		return new AchievementInfo { id = id, title = title, score = score, description = description };
	}

	private static void achievements()
	{
		Make.camera("Main Camera");
		GameObject list = Make.obj("Achievements", null, 0, 0, 0);
		AchievementsManager m = list.AddComponent<AchievementsManager>();
		m.achievementPresentation = achievementPresentation;
		// Eight achievements worth 180 points in all; ids are passed as they stand.
		m.achievements = new AchievementInfo[] {
			achievement(663812, "First blood", 10, "Finish a wave"),
			achievement(663832, "Builder", 25, "Build ten towers on the flags of any level"),
			achievement(663842, "Hunter", 30, "Kill ten enemies"),
			achievement(692502, "Veteran", 40, "Raise the hero to level two"),
			achievement(663872, "Collector", 15, "Collect ten loots"),
			achievement(747382, "Celts subdued", 20, "Win a Celtic level"),
			achievement(747392, "Sassanids subdued", 20, "Win a Sassanid level"),
			achievement(747372, "Carthaginians subdued", 20, "Win a Carthaginian level")
		};
		// The total's TextMesh starts with no text.
		Make.obj("TotalScore", list.transform, 150, 140, 0).AddComponent<TextMesh>();
	}

	private static void credits()
	{
		Make.camera("Main Camera");
		GameObject credits = Make.obj("Credits", null, 0, 0, 0);
		Make.renderer(credits, "credits");
		CreditsMover mover = credits.AddComponent<CreditsMover>();
		// lowerBound -300 and highBound 200 bound the mover, with finalPos 150.
		mover.lowerBound = -300;
		mover.highBound = 200;
		mover.finalPos = 150;
		Make.obj("CreditsText", credits.transform, 0, 0, 0).AddComponent<TextMesh>().text = "Made by the game's team";
	}

	private static void help()
	{
		Make.camera("Main Camera");
		GameObject slides = Make.obj("HelpSlides", null, 0, 0, 0);
		Make.renderer(slides, "help slide 1");
		// The renderer starts on "help slide 1", the first of the three slides.
		slides.AddComponent<HelpMover>().slides = Make.materials("help slide 1", "help slide 2", "help slide 3");
		Make.button<ArrowLeft>(Make.obj("ArrowLeft", null, 0, 0, 0), "arrow left", 5, 140, 40, 40);
		Make.button<ArrowRight>(Make.obj("ArrowRight", null, 0, 0, 0), "arrow right", 435, 140, 40, 40);
		Make.button<ReturnButton>(Make.obj("ReturnButton", null, 0, 0, 0), "return", 5, 275, 60, 40);
	}

	private static void handbook()
	{
		Make.camera("Main Camera");
		GameObject slides = Make.obj("HandbookSlides", null, 0, 0, 0);
		Make.renderer(slides, "handbook main");
		HandbookMover mover = slides.AddComponent<HandbookMover>();
		// Seven slides, index 0 the contents page; mainIcon's bounds index into this array.
		mover.slides = Make.materials("handbook main", "towers 1", "towers 2", "towers 3", "enemies 1", "enemies 2", "hero");
		mover.movers = Make.obj("Arrows", null, 0, 0, 0);
		Make.button<HandbookArrowLeft>(Make.obj("HandbookArrowLeft", mover.movers.transform, 0, 0, 0), "arrow left", 5, 140, 40, 40);
		Make.button<HandbookArrowRight>(Make.obj("HandbookArrowRight", mover.movers.transform, 0, 0, 0), "arrow right", 435, 140, 40, 40);
		// The arrows start hidden while the main page shows.
		mover.movers.SetActiveRecursively(false);
		mover.globalReturn = Make.obj("MainPage", null, 0, 0, 0);
		Make.button<ReturnButton>(Make.obj("ReturnButton", mover.globalReturn.transform, 0, 0, 0), "return", 5, 275, 60, 40);
		// Towers span slides 1 to 3 ("towers 1" to "towers 3"), enemies 4 to 5 and the hero only
		// 6.
		mainIcon(mover.globalReturn, "TowersIcon", 80, 1, 3);
		mainIcon(mover.globalReturn, "EnemiesIcon", 200, 4, 5);
		mainIcon(mover.globalReturn, "HeroIcon", 320, 6, 6);
		Make.button<HandbookReturn>(Make.obj("HandbookReturn", null, 0, 0, 0), "back to contents", 415, 275, 60, 40);
	}

	private static void mainIcon(GameObject page, string name, float x, int lower, int upper)
	{
		// The icon's texture is named after it, 80x80 at y 120.
		HanbookMainIconsController icon = Make.button<HanbookMainIconsController>(Make.obj(name, page.transform, 0, 0, 0), name, x, 120, 80, 80);
		icon.lowerBound = lower;
		icon.upperBound = upper;
	}
}
