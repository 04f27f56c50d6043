/*
 * Turns a level-name-to-score table into a fixed string and a salted hash of that string, which is
 * used to check stored progress.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class LevelsInfoTools{
    
    public LevelsInfoTools( Hashtable levelsInfo )
    {
        this.levelsInfo = levelsInfo;
    }
    
    private Hashtable levelsInfo;
    
    private static string SALT = "SALT_PLACEHOLDER";
    
    public virtual string toString()
    {
        var levelsNum = levelsInfo.Count;
        var names = new string[levelsNum];	
        var values = new int[levelsNum];
        
        var i = 0;
        // Hashtable enumerates Keys and Values in matching order, so index i pairs each name with
        // its own score.
        foreach(string key in levelsInfo.Keys)	
        {
            names[i] = key;
            ++i;
        }
        
        i = 0;
        foreach(int value in levelsInfo.Values)	
        {
            values[i] = value;
            ++i;	
        }
        
        // Sorts the names and moves the scores with them, so the string does not depend on table
        // order: {"2Level":3, "1Level":5} gives "1Level52Level3".
        Array.Sort(names, values);
        
        string resLine = string.Empty;
        for (i = 0; i < levelsNum; ++i)	
            resLine += names[i] + values[i];
        
        return resLine;
    }
    
    public virtual string getMD5()
    {
        // MD5 of the string, then SALT is appended and the result is hashed again.
        return iRomeSecurity.Md5Sum(iRomeSecurity.Md5Sum( toString() ) + SALT);
    }
}
