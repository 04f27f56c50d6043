/*
 * Opens an achievement once one AchievementsParamCounter counter reaches the threshold sieve, and
 * reports integer progress while the counter is below it.
 */
using UnityEngine;

[System.Serializable]
public class GeneralIntAchievement : AchievementBase{
	
	private AchievementsIntParameter param;
	private int sieve;
	
	public GeneralIntAchievement ( string id ,   AchievementsIntParameter param ,   int sieve ,   bool updateState  ) : base (id, updateState)
	{
		this.param = param;
		this.sieve = sieve;
	}
	
	public override void check (){
		if (sieve <= AchievementsParamCounter.getIntParam(param)){
			openAchievement();
		}
	}
	
	public override void updateProgress () {
		var val = AchievementsParamCounter.getIntParam(param);
		if (0 <= val && sieve > val){
			// Integer division rounds down, so a sieve of 15 and a value of 7 give 46.
			var perc = (100 * val) / sieve;
			updateAchievement(perc < 100 ? perc : 99);
		}
	}
}
