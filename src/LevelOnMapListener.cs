/*
 * Represents one level marker on the map. On start it combines the hero level with LevelsGraph
 * progress to decide whether the level is open or completed and how many stars it has, then draws
 * a matching marker sprite and, for open levels, a star sprite. A click opens either a not-opened
 * menu or a difficulty menu whose buttons receive this listener. loadLevel keeps the parent object
 * alive into the loader scene, where OnLevelWasLoaded hands the level name to the SceneLoader and
 * destroys that parent.
 */
using UnityEngine;

[System.Serializable]
public class LevelOnMapListener : Clickable
{
	public AudioClip openedSound;

	public string level;
	/// <summary>
	/// Minimum hero level for the marker to count as reached. Below it, the level reads as closed
	/// with no stars, whatever the saved progress.
	/// </summary>
	public int heroLevelSieve = 1;
	public Transform difficultyMenu;
    public Transform notOpenedMenu;
	public bool night;
	public Race race = Race.CELTIC;
    /// <summary>
    /// Levels that must each be open with the full three stars before this one opens.
    /// </summary>
    public string[] levelsHardCompleted;
	private static string LEVEL_LOADER_SCENE = "Blank";

    private static Vector2 BORDER_SIZE = new Vector2(1.8f, 3);
	private static float[,] STARS_POS = MultiDimArray.FloatArray(3, 3);
    private static int MAX_STARS_NUM = 3;
    private static float GIZMOS_RADIUS = 10;

    public SpriteInfo closedSpriteInfo;
    public SpriteInfo openedSpriteInfo;
    public SpriteInfo completedSpriteInfo;
    public SpriteInfo perfectCompletedSpriteInfo;
    public SpriteInfo[] starSpriteInfo;

    private bool isOpened;
    private bool isCompleted;
    private bool isPerfectCompleted;
    private int starsNum;

    private bool wasClicked;

    private Transform diffMenu;

    public virtual void Start()
    {
        initStatic();
        GameGlobals.resetState();
        int curHeroLevel = new HeroParams().getLevel();
        GameObject controllers = GameObject.Find("_GameControllers");
        LevelsGraph graph = (LevelsGraph) controllers.GetComponent(typeof (LevelsGraph));
        // A hero below heroLevelSieve sees the level as closed, uncompleted and starless even when
        // the graph has progress.
        isOpened = heroLevelSieve <= curHeroLevel && graph.isOpened(level);
        isCompleted = heroLevelSieve <= curHeroLevel && graph.isCompleted(level);
        isPerfectCompleted = heroLevelSieve <= curHeroLevel && graph.isPerfectCompleted(level);
        starsNum = heroLevelSieve <= curHeroLevel ? graph.getStarsNum(level) : 0;

        int requiredNum = levelsHardCompleted.Length;
        // A required level that is not open at three stars closes this one. An empty list leaves
        // isOpened as the graph gave it.
        for(int i = 0; i < requiredNum; i++){
            string requiredLevel = levelsHardCompleted[i];
            bool levelIsHardCompleted = graph.isOpened(requiredLevel) && MAX_STARS_NUM == graph.getStarsNum(requiredLevel);
            isOpened = isOpened && levelIsHardCompleted;
        }

        SpriteInfo curSpriteInfo = null;
        // Completion is checked first, so a completed level whose requirements fail still gets the
        // completed or opened sprite. Only three stars choose the completed sprite.
        if(isCompleted){
            curSpriteInfo = MAX_STARS_NUM == starsNum ? completedSpriteInfo : openedSpriteInfo;
        } else if(isOpened) {
            curSpriteInfo = openedSpriteInfo;
        } else {
            curSpriteInfo = closedSpriteInfo;
        }

        curSpriteInfo.prepare();
        LinkedSpriteManager spriteManager = (LinkedSpriteManager) curSpriteInfo.spriteManagerObject.GetComponent(typeof (LinkedSpriteManager));
        spriteManager.AddSprite
            (
                gameObject,
                curSpriteInfo.worldSize.x,
                curSpriteInfo.worldSize.y,
                (int) (curSpriteInfo.textureOffsetPx.x + curSpriteInfo.leftBottomPx.x),
                (int) (curSpriteInfo.textureOffsetPx.y + curSpriteInfo.leftBottomPx.y),
                (int) curSpriteInfo.widthHeightPx.x,
                (int) curSpriteInfo.widthHeightPx.y,
                false
            );

        // Clamps the count to 0 through 3 so that it is a valid index into starSpriteInfo.
        if(0 > starsNum) starsNum = 0;
        else if(MAX_STARS_NUM < starsNum) starsNum = MAX_STARS_NUM;

        if(isOpened){
            // Slot 0 is overwritten with the entry for the earned count, so starSpriteInfo needs
            // at least four entries, one for each count from 0 to 3.
            starSpriteInfo[0] = starSpriteInfo[starsNum];
            // Centres the stars below the marker. For example, a star height of 4 and a marker
            // height of 10 give 0.5 * (4 - 10) - 3 = -6.
            Vector3 offset = new Vector3(0, 0.5f * (starSpriteInfo[0].worldSize.y - curSpriteInfo.worldSize.y) - BORDER_SIZE.y, 0);
            starSpriteInfo[0].prepare();
            LinkedSpriteManager starSpriteManager = (LinkedSpriteManager) starSpriteInfo[0].spriteManagerObject.GetComponent(typeof (LinkedSpriteManager));
            starSpriteManager.AddSprite
                (
                    gameObject,
                    starSpriteInfo[0].worldSize.x,
                    starSpriteInfo[0].worldSize.y,
                    (int) (starSpriteInfo[0].textureOffsetPx.x + starSpriteInfo[0].leftBottomPx.x),
                    (int) (starSpriteInfo[0].textureOffsetPx.y + starSpriteInfo[0].leftBottomPx.y),
                    (int) starSpriteInfo[0].widthHeightPx.x,
                    (int) starSpriteInfo[0].widthHeightPx.y,
                    false,
                    offset
                );
        }
    }

    /// <summary>
    /// Both branches that show a menu block other UI until unClick. A closed level with no
    /// notOpenedMenu does nothing and leaves UI unblocked.
    /// </summary>
    public override void onClick(){
        if(!isOpened){
            if(null != notOpenedMenu){
                UIGlobals.blockUI = true;
                showNotOpenedMenu();
            }
        } else {
            UIGlobals.blockUI = true;
            showDifficultyMenu();
        }
    }
    /// <summary>
    /// Always false, so the touch controller can click this marker again on every tap.
    /// </summary>
    public override bool clicked(){
        return false;
    }
    /// <summary>
    /// Destroys whichever menu was last shown and unblocks UI. The touch controller calls this when
    /// it clears its clicked list.
    /// </summary>
    public override void unClick(){
        if(null != diffMenu)
            Object.Destroy(diffMenu.gameObject);
        UIGlobals.blockUI = false;
    }
    /// <summary>
    /// Acts only after loadLevel set wasClicked and the loader scene is active. It passes the level
    /// name to the camera's SceneLoader and then destroys the parent kept across the load.
    /// </summary>
    public virtual void OnLevelWasLoaded(){
        if(wasClicked && LEVEL_LOADER_SCENE == Application.loadedLevelName){
            SceneLoader sceneLoader = (SceneLoader) Camera.main.GetComponent(typeof (SceneLoader));
            sceneLoader.levelName = level;
            Object.Destroy(transform.parent.gameObject);
        }
    }
    public virtual void  OnDrawGizmos (){
		Gizmos.color = Color.red;
		Gizmos.DrawSphere (transform.position, GIZMOS_RADIUS);
	}
    private void showDifficultyMenu(){
        diffMenu = (Transform) Instantiate(difficultyMenu, Vector3.zero, Quaternion.identity);
        foreach (Transform child in diffMenu) {
            DifficultyButton dbtn = (DifficultyButton) child.GetComponent(typeof (DifficultyButton));
            if(dbtn){
                dbtn.setLevelOnMap(this);
                // Difficulty buttons are active only if the level already has at least one star.
                dbtn.setActiveState(0 < starsNum);
            }
        }
    }
    private void showNotOpenedMenu(){
        diffMenu = (Transform) Instantiate(notOpenedMenu, Vector3.zero, Quaternion.identity);
    }
    /// <summary>
    /// Records night and race globally and keeps the parent through the scene change so that
    /// OnLevelWasLoaded can run, then loads the loader scene.
    /// </summary>
    public virtual void loadLevel(){
        wasClicked = true;
        GameGlobals.setNight(night);
        GameGlobals.setLevelRace(race);
        DontDestroyOnLoad(transform.parent);
        Application.LoadLevel(LEVEL_LOADER_SCENE);
    }
    private static bool staticInited = false;
    /// <summary>
    /// Fills STARS_POS once per run behind a static flag shared by all markers. Row r holds r + 1
    /// evenly spaced values centred on 0.
    /// </summary>
    private static void initStatic(){
        if(!staticInited){
            staticInited = true;
            STARS_POS.SetValue(0, 0, 0);        STARS_POS.SetValue(-0.5f, 1, 0);    STARS_POS.SetValue(0.5f, 1, 1);
            STARS_POS.SetValue(-1 , 2, 0);      STARS_POS.SetValue(0    , 2, 1);    STARS_POS.SetValue(1   , 2, 2);
        }
    }
    public virtual void  Main (){}
}
