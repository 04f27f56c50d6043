/*
 * Derives hero stats from experience. The constructor starts at level 1 and raises the level while
 * the stored experience reaches the next threshold in LEVEL_EXP. The getters then read aggro,
 * health, damage, rank and the highest allowed camp level from per-level tables indexed by level -
 * 1. Each level-up goes through incLevel, which also reports the new level to GameGlobals and the
 * achievements counter.
 */
using UnityEngine;

[System.Serializable]
public class HeroCoeffs {
	public int aggro;
		
	public int health;
		
	public int damage;
	
	public HeroCoeffs(int aggro, int health, int damage) {
		this.aggro = aggro;
		this.health = health;
		this.damage = damage;
	}
}

[System.Serializable]
public class HeroParams {
	
	/// <summary>
	/// Threshold reported at the top level; incLevel also returns false there, which ends the
	/// constructor's loop.
	/// </summary>
	public static int EXP_INFINITY = 1073741823;
	
	static int LEVELS_NUM = 9;
	
	/// <summary>
	/// Entry i holds the experience needed for level i + 1, so getNextLevelExp indexes it with the
	/// current level.
	/// </summary>
	static int[] LEVEL_EXP = {
		0,
		7000,
		15000,
		30000,
		45000,
		70000,
		100000,
		130000,
		160000
	};
	
	static string[] LEVEL_RANK = {
		"Tesserarii",
		"Decuriones Equitum",
		"Optiones",
		"Centuriae Ordines",
		"Primus Pilus",
		"Tribuni Angusticlavii",
		"Praefectus Castrorum",
		"Tribuusi Lasticlavius",
		"Legatus Legionis"
	};
	
	static int[] HEROLEVEL_CAMPLEVEL = {
		2,
		3,
		3,
		4,
		5,
		6,
		6,
		6,
		6
	};

	static HeroCoeffs[] HERO_PARAMS = {
		new HeroCoeffs(2, 90, 40),
		new HeroCoeffs(2, 95, 50),
		new HeroCoeffs(3, 100, 55),
		new HeroCoeffs(3, 105, 60),
		new HeroCoeffs(4, 110, 75),
		new HeroCoeffs(4, 120, 80),
		new HeroCoeffs(5, 125, 85),
		new HeroCoeffs(5, 135, 90),
		new HeroCoeffs(6, 140, 95)
	};
	
	int level;
	
	public HeroParams() {
		level = 1;
		int exp = GameGlobals.getExp();
		// Example: with 20000 experience, 7000 is reached (level 2), then 15000 (level 3), then
		// 30000 is not, so the hero stays at level 3.
		do {} while (getNextLevelExp() <= exp && incLevel());

		GameGlobals.setHeroLevel(level);
	}

	public virtual int getHealth() {
		return HERO_PARAMS[level - 1].health;
	}

	public virtual int getDamage() {
		return HERO_PARAMS[level - 1].damage;
	}

	public virtual int getAggro() {
		return HERO_PARAMS[level - 1].aggro;
	}
	
	public virtual int getNextLevelExp() {
		return (level >= LEVELS_NUM) ? EXP_INFINITY : LEVEL_EXP[level];
	}
	
	public virtual int getCurLevelExp() {
		return LEVEL_EXP[level - 1];
	}
	
	public virtual bool heroAtHighestLevel() {
		return LEVELS_NUM == level;
	}

	public virtual bool incLevel() {
		if (level < LEVELS_NUM) {
			GameGlobals.setHeroLevel(++level);
			AchievementsParamCounter.setIntParameter(AchievementsIntParameter.HERO_LEVELS_OBTAINED, level);
			return true;
		}
		return false;
	}
	
	public virtual string getRank() {
		return (level > LEVELS_NUM) ? null : LEVEL_RANK[level - 1];
	}

	public static string getRank(int level) {
		return (level > LEVELS_NUM) ? null : LEVEL_RANK[level - 1];
	}

	public virtual int getLevel() {
		return level;
	}

	public virtual int getMaxCampLevel() {
		return (level > LEVELS_NUM) ? 6 : HEROLEVEL_CAMPLEVEL[level - 1];
	}
}
