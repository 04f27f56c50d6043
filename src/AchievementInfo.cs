/*
 * Holds one achievement's display data; isOpened treats only a stored PlayerPrefs value of 1,
 * under ACHIEVEMENT_PREFIX plus id, as opened.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AchievementInfo
{
	public static string ACHIEVEMENT_PREFIX = "ACHIEVEMENT_";
	public int id;
	public string title = string.Empty;
	public int score;
	public string description = string.Empty;

	public virtual bool isOpened()
	{
		return 1 == PlayerPrefs.GetInt(ACHIEVEMENT_PREFIX + id, 0);
	}
} //class AchievementInfo
