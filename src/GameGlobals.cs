/*
 * Static per-session game state shared by the scene's controllers: gold, experience, camp lives,
 * wave counters, difficulty and the ability cooldown. Experience is kept in PlayerPrefs and is
 * written back only when a stage ends with lives left. setGameStateListener must be called before
 * subLife or stageFinished, because they call the listener for defeat and victory. resetState
 * restores the per-game values but keeps difficulty, night, race and the camp reference.
 */
using UnityEngine;

public class GameGlobals 
{
	private static string GAME_CONTROLLERS_OBJ_NAME = "_GameControllers";
		
	private static string EXP_SAVE_KEY = "HeroExp";
	
	/// <summary>
	/// Lives lost this stage; the lives left are baseLifes minus this value.
	/// </summary>
	private static int campDamage = 0;
	
	private static HeroUnit hero = null;
	private static CampController camp = null;	
	private static GameStateListener gameStateListener = null;
	
	private static int wavesAmount = 0;
	private static bool night = false;
	
	private static int waveExp = 0;
	private static int overalExp = 0;
	
	private static int EXP_MAX = 10000000;
	private static int EXP_DEFAULT = 0;
	
	private static int DIFFICULTIES_NUM = 3;
	
	private static string EXP_HIGHSCORE_MSG = "Your experience is ";
	private static int EXP_LEADERBOARD_ID = 590304;
	
	private static float WAVE_EXP_COEFF = 0.1f;
	private static float OVERAL_EXP_COEFF = 0.08f;
	
	/// <summary>
	/// Starting gold for each difficulty, indexed by the difficulty cast to int, so that value must
	/// fall within 0 to 2.
	/// </summary>
	private static int[] GOLD_DEFAULT = new int[]{700, 500, 300};
	
	private static int BASE_LIFES_DEFAULT = 10;
	
	private static int CAMP_LEVEL_DEFAULT = 1; 
	private static int HERO_LEVEL_DEFAULT = 1; 
	
	/// <summary>
	/// Until resetState runs, gold starts at the middle entry, 500.
	/// </summary>
	private static int gold = GOLD_DEFAULT[1];
	/// <summary>
	/// Read when the class is first used; resetState reads it again, which drops experience gained
	/// in a stage that was not saved.
	/// </summary>
	private static int experience = PlayerPrefs.GetInt(EXP_SAVE_KEY, EXP_DEFAULT);
	private static int baseLifes = BASE_LIFES_DEFAULT;
	private static int campLevel = CAMP_LEVEL_DEFAULT;
	private static int heroLevel = HERO_LEVEL_DEFAULT;
	private static int curWaveNum = 1;
	private static float abilitiesReuseTime = 0;
	
	private static GameDifficulty difficulty = GameDifficulty.NORMAL;
	private static Race levelRace = Race.CELTIC;

	/// <summary>
	/// Set the difficulty first, because it selects the starting gold; for example, index 0 gives
	/// 700.
	/// </summary>
	public static void resetState()
	{
		gold = GOLD_DEFAULT[(int)difficulty];
		experience = PlayerPrefs.GetInt(EXP_SAVE_KEY, EXP_DEFAULT);
		baseLifes = BASE_LIFES_DEFAULT;
		campDamage = 0;
		campLevel = CAMP_LEVEL_DEFAULT;
		hero = null;
		waveExp = 0;
		overalExp = 0;
		gameStateListener = null;
		abilitiesReuseTime = 0;
		heroLevel = HERO_LEVEL_DEFAULT;
		wavesAmount = 0;
		curWaveNum = 1;
	}
	
    public static bool canBuy(int goldNeeded)
    {
	    return gold >= goldNeeded;
    }
    public static bool buy(int goldNeeded){
        if (canBuy(goldNeeded)){
            gold -= goldNeeded;
            return true;
        }
        return false;
    }
    public static void addGold(int toAdd){
		AchievementsParamCounter.incIntParameter(AchievementsIntParameter.GOLDS_EARNED, toAdd);
		gold += toAdd;
    }
	
	public static int getGold()
	{
		return gold;
	}
	
	public static int getExp()
	{
		return experience;
	}
	
	public static void addExp(int exp)
	{
		experience += exp;
		// The total is capped at EXP_MAX, but waveExp and overalExp still grow by the full amount.
		if (experience > EXP_MAX) experience = EXP_MAX;
		waveExp += exp;
		overalExp += exp;
		if (hero)
		{
			hero.updateLevel();
		}
	}
	
	public static void setBaseLifes(int lifes)
	{
		baseLifes = lifes;
	}
	
	public static void subLife (int toSub)
	{
		campDamage += toSub;
		// Lives are clamped at zero by setting campDamage equal to baseLifes. Every later hit
		// calls onDefeat again, and GameStateListener ignores all but the first.
		if (0 >= getLifes())
		{
			campDamage = baseLifes;
			gameStateListener.onDefeat();
		}
	}
	
	public static int getLifes()
	{
		return (baseLifes - campDamage);
	}
	
	public static int getCampLevel()
	{
		return campLevel;
	}
	
	public static void setCampLevel(int campLevel)
	{
		GameGlobals.campLevel = campLevel;
	}
	
	public static void setHero (HeroUnit hero)
	{
		GameGlobals.hero = hero;
	}
	
	public static void setCamp(CampController camp)
	{
		GameGlobals.camp = camp;
	}
	
	public static void setGameStateListener(GameStateListener listener)
	{
		gameStateListener = listener;
	}	
	
	public static void waveFinished()
	{
		// The wave bonus is 10% of the experience earned this wave, rounded: 47 earned gives
		// RoundToInt(4.7) = 5. addExp also adds that bonus to overalExp before waveExp is cleared.
		addExp(Mathf.RoundToInt(waveExp * WAVE_EXP_COEFF));
		waveExp = 0;
	}
	
	public static void stageFinished()
	{
		// The stage bonus is 8% of the stage's experience, wave bonuses included: 300 gives 24.
		addExp(Mathf.RoundToInt(overalExp * OVERAL_EXP_COEFF));
		overalExp = 0;
		waveExp = 0;
		// Progress is saved and victory shown only if the camp still has lives. An undamaged camp
		// earns PERFECT_COMPLETED.
		if (0 < getLifes())
		{
			new LevelsSerializer().saveLevelsInfo(GameGlobals.getDifficulty(), 0 < campDamage ? LevelState.COMPLETED : LevelState.PERFECT_COMPLETED);
			PlayerPrefs.SetInt(EXP_SAVE_KEY, experience);
			OpenFeint.SubmitHighScore(experience, EXP_HIGHSCORE_MSG + experience, EXP_LEADERBOARD_ID, true);
			if (camp)
			{
				camp.saveState();
			}
			gameStateListener.onVictory();
		}
	}
	
	public static bool canUseAbilities()
	{
		// coolDownAbilities sets the reuse time to the current time plus the cooldown, so 12 plus
		// 5 gives 17; this compares that reuse time with the present Time.time.
		return MathUtils.realLsEq(abilitiesReuseTime, Time.time);
	}
	
	public static void coolDownAbilities(float coolDown)
	{
		abilitiesReuseTime = Time.time + coolDown;
	}
	
	public static void setHeroLevel(int level)
	{
		GameGlobals.heroLevel = level;
	}
	
	public static int getHeroLevel()
	{
		return GameGlobals.heroLevel;
	}
	
	public static int getWavesAmount()
	{
		return wavesAmount;
	}
	
	public static void setWavesAmount(int amount)
	{
		wavesAmount = amount;
	}
	
	public static int getCurWaveNum()
	{
		return curWaveNum;
	}
	
	public static void setCurWaveNum(int waveNum)
	{
		curWaveNum = waveNum;
	}
	
	public static GameDifficulty getDifficulty()
	{
		return difficulty;
	}
	
	public static void setDifficulty(GameDifficulty gameDifficulty)
	{
		difficulty = gameDifficulty;
	}
	
	public static void setNight(bool night)
	{
		GameGlobals.night = night;
	}
	
	public static bool isNight()
	{
		return GameGlobals.night;
	}
	
	public static void setLevelRace(Race race)
	{
		levelRace = race;
	}
	
	public static Race getLevelRace()
	{
		return levelRace;
	}
}
