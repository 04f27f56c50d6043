/*
 * Base for achievement checks whose subclasses override check and updateProgress and report
 * through AchievementsManager. openAchievement reports COMPLETE_PERC as opened; updateAchievement
 * reports partial progress only when updateState was set.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AchievementBase
{
	public static int COMPLETE_PERC = 100;
	private string id;
	private bool updateState;

	public AchievementBase(string id, bool updateState)
	{
		// A null or empty id is only logged, and construction still goes on.
		if (null == id || 0 == id.Length) Debug.Log("Illegal achievement id!");
		this.id = id;
		this.updateState = updateState;
	}

	public virtual void check()
	{
	}

	public virtual void updateProgress()
	{
	}

	protected virtual void openAchievement()
	{
		AchievementsManager.UpdateAchievement(id, COMPLETE_PERC, true);
	}

	protected virtual void updateAchievement(int perc)
	{
		if (updateState) AchievementsManager.UpdateAchievement(id, perc, false);
	}

	public virtual void Main()
	{
	}
} //class AchievementBase
