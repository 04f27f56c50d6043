/*
 * Holds the level map's progress: level names indexed by array position, prerequisite edges
 * between those indices, and per-level open, completed, perfect and star values derived in Awake
 * from saved scores. Awake must run before the queries, which look names up in levelId. Deriving
 * the state also sets achievement parameters when every level has reached a given star count.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Both ends are indices into levelNames; the v level opens only once the u level is completed.
/// </summary>
[System.Serializable]
public class LevelEdge
{
    //u = parent, v = children
    //E.G.: u->v
    public  int u = 0;
    public  int v = 0;
}
[System.Serializable]
public class LevelsGraph : MonoBehaviour
{
    public  string[] levelNames;
    public  LevelEdge[] edges;
    private static int STARS_EASY = 1;
    private static int STARS_NORMAL = 2;
    private static int STARS_HARD = 3;
    private Hashtable levelsInfo;
    private Hashtable levelId = new Hashtable();
    private bool[] isLevelOpened;
    private bool[] isLevelCompleted;
    private bool[] isLevelPerfectCompleted;
    private int[] starsNum;

    public virtual void  Awake (){
        levelsInfo = new LevelsSerializer().loadLevelsInfo();
        int levelsCount = levelNames.Length;
        for(int level = 0; level < levelsCount; level++){
            string levelName = levelNames[level];
            // A duplicate name keeps its first index and the later copy is only logged, though it
            // still gets its own state slots.
            if(!levelId.Contains(levelName))
                levelId[levelName] = level;
            else
                Debug.Log("Duplicated level " + levelName + ".");
        }
        updateLevelsState();
    }

    private void updateLevelsState(){
        int levelsCount = levelNames.Length;
        isLevelOpened = new bool[levelsCount];
        isLevelCompleted = new bool[levelsCount];
        isLevelPerfectCompleted = new bool[levelsCount];
        starsNum = new int[levelsCount];
        // Falls to the lowest star count over all levels, so a single level with 0 stars blocks
        // all three achievements; with no levels it stays 3.
        int stars = 3;
        for(int level = 0; level < levelsCount; level++){
            // Every level starts open, and only edges can close one.
            isLevelOpened[level] = true;
            string levelName = levelNames[level];
            // Saved score: 0 not completed, else 2 * difficulty + state (1 completed, 2 perfect), as
            // LevelsSerializer writes it; a missing name counts as 0.
            int stat = (int) (levelsInfo.Contains(levelName) ? levelsInfo[levelName] : 0);
            isLevelCompleted[level] = 0 != stat;
            isLevelPerfectCompleted[level] = 0 != stat && 0 == stat % 2;
            // Maps the score to stars by difficulty: 0 to 0, 1 and 2 to 1, 3 and 4 to 2, 5 and 6 to 3.
            starsNum[level] = (stat + 1) >> 1;
            stars = Mathf.Min(starsNum[level], stars);
        }
        if(STARS_EASY <= stars) AchievementsParamCounter.setIntParameter(AchievementsIntParameter.ALL_LEVELS_EASY, 1);
        if(STARS_NORMAL <= stars) AchievementsParamCounter.setIntParameter(AchievementsIntParameter.ALL_LEVELS_NORMAL, 1);
        if(STARS_HARD <= stars) AchievementsParamCounter.setIntParameter(AchievementsIntParameter.ALL_LEVELS_HARD, 1);
        int edgesCount = edges.Length;
        // Each edge closes v unless u is completed, so several edges into v must all be met. Edges
        // read only completion, so their order does not matter.
        for(int edge = 0; edge < edgesCount; edge++){
            isLevelOpened[edges[edge].v] = isLevelOpened[edges[edge].v] && isLevelCompleted[edges[edge].u];
        }
    }

    public virtual bool isOpened(string levelName){
        // Unknown names give false from these checks and 0 from getStarsNum instead of throwing.
        return levelId.Contains(levelName) && isLevelOpened[(int) levelId[levelName]];
    }
    public virtual bool isCompleted(string levelName){
        return levelId.Contains(levelName) && isLevelCompleted[(int) levelId[levelName]];
    }
    public virtual bool isPerfectCompleted(string levelName){
        return levelId.Contains(levelName) && isLevelPerfectCompleted[(int) levelId[levelName]];
    }
    public virtual int getStarsNum(string levelName){
        return levelId.Contains(levelName) ? starsNum[(int) levelId[levelName]] : 0;
    }
    /// <summary>
    /// Builds a listing with one newline-terminated line per level, in levelNames order.
    /// </summary>
    public virtual string  toString(){
        string answ = string.Empty;
        int levelsCount = levelNames.Length;
        for(int level = 0; level < levelsCount; level++){
            string curLevel = levelNames[level] + ": ";
            // This case can occur because completion comes from saved scores while opening comes
            // from edges.
            if(isLevelCompleted[level] && !isLevelOpened[level])
                curLevel += "Bug: level is completed, but not opened.";
            else if(isLevelCompleted[level])
                curLevel += "completed.";
            else if(isLevelOpened[level])
                curLevel += "opened.";
            else
                curLevel += "closed.";
            answ += curLevel + "\n";
        }
        return answ;
    }
    public virtual void  Main (){}
}
