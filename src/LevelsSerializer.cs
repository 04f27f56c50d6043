/*
 * Keeps the best score per level in PlayerPrefs, together with a salted hash of the whole table.
 * saveLevelsInfo loads the current table and writes it back only when the current scene has a new
 * or higher score. loadLevelsInfo reads the keys of the listed level names, recomputes the hash
 * and returns an empty table when it does not match the stored one.
 */
using UnityEngine;
using System.Collections;
using System.IO;

[System.Serializable]
public class LevelsSerializer
{	
    
    public LevelsSerializer(){}
    
    // Directory where the save file is dumped.
    private static string DOCS_PATH = Application.dataPath.Replace("/irome.app/Data", "/Documents/");
    
    // Where is the save file?
    private static string LEVELS_FILE = DOCS_PATH + "/levels.xml";
    
    /// <summary>
    /// Only these level names are read back by loadLevelsInfo.
    /// </summary>
    private static string[] LEVEL_NAMES = 
    {
        "4Level",
        "6Level",
        "DemoLevel",
        "8Level", 
        "10Level", "12Level", "1Level", "11Level",
        "7Level","5Level", "3Level", "9Level", "2Level",
        "13Level-R5", "14Level-C5", "15Level-P5"
    };	
    
    public virtual void saveLevelsInfo( GameDifficulty difficulty, LevelState state)
    {	
        var levels = loadLevelsInfo();
        
        var score = (int)state;
        // Each difficulty step is worth 2 points on top of the level state. For example,
        // difficulty 1 with state 1 gives 2*1+1 = 3.
        score = 2 * (int)difficulty + score;
        
        var levelName = Application.loadedLevelName;
        if (levels.Contains(levelName))	
        {	
            var prevScore = (int)levels[levelName];
            // A lower or equal score leaves the stored data untouched.
            if (prevScore < score)	
            {
               levels[levelName] = score;
               writeLevelsInfo(LEVELS_FILE, levels);	   
            }
            
        }
        else 
        {
              levels[levelName] = score;
              writeLevelsInfo(LEVELS_FILE, levels);	   
        }
    }
    
    public virtual Hashtable loadLevelsInfo()
    {
        var levels = new Hashtable();
        
        // A missing hash comes back as an empty string, which can only match the hash of an empty
        // table.
        var md5 = PlayerPrefs.GetString("LEVEL_PROGRESS_HASH", string.Empty);

        var n = LEVEL_NAMES.Length;
        for (var i = 0; i < n; ++i)	
        {
            var prefKey = "LEVEL_PROGRESS_" + LEVEL_NAMES[i];
            if (PlayerPrefs.HasKey(prefKey))
                levels[LEVEL_NAMES[i]] = PlayerPrefs.GetInt(prefKey, 0);
        }
        
        var levelsInfoTools = new LevelsInfoTools(levels);
        // On any mismatch, including prefs edited by hand, all progress is treated as empty.
        return ( (levelsInfoTools.getMD5().CompareTo(md5) == 0) ? levels : new Hashtable());	
    }
    
    /// <summary>
    /// Returns null when the file does not exist, and otherwise returns all lines joined without
    /// separators.
    /// </summary>
    private string readAllText(string filename)
    {
        var fileInfo = new FileInfo(filename);
        
        if (null == fileInfo || false == fileInfo.Exists)
            return null;
        
        var reader = fileInfo.OpenText();
        
        if (null == reader)
            return null;
        
        var strContent = string.Empty;
        
        string s;
        while( (s = reader.ReadLine()) != null)
            strContent += s;
        
        reader.Close();
        
        return strContent;
    }
    
    private void writeLevelsInfo(string filename, Hashtable levels)
    {		 
        var levelsInfoTools = new LevelsInfoTools(levels);
        // The hash covers the whole table, so it is written together with every score key.
        PlayerPrefs.SetString("LEVEL_PROGRESS_HASH",levelsInfoTools.getMD5());
        
        foreach (string level in levels.Keys)
        {
            var prefKey = "LEVEL_PROGRESS_" + level;          
            PlayerPrefs.SetInt(prefKey, (int)levels[level]);
        }
    }
}
