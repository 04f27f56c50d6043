/*
 * Holds the stats of each camp level: lives, gold per second, upgrade price and experience reward.
 * init builds the six-entry table once, guarded by inited. getCampParameters maps a 1-based level
 * onto it and returns null outside 1..LEVELS_NUM.
 */
using System;

[Serializable]
public class CampParameters
{
	public int health;
	public float goldPerSecond;
	public int price;
	public int exp;
	
	public CampParameters(int health, float goldPerSecond, int price, int exp)
	{
		this.health = health;
		this.goldPerSecond = goldPerSecond;
		this.price = price;
		this.exp = exp;
	}
}

[Serializable]
public class CampLevelParameters
{
	public static int LEVELS_NUM = 6;
	private static bool inited;
	private static CampParameters[] _params;
	
	public static void init()
	{
		if (!inited)
		{
			_params = new CampParameters[LEVELS_NUM];
			// Level 1 is the starting level and costs nothing. The price on each later entry is
			// what onUpgrade charges to reach it.
			_params[0] = new CampParameters(10, 0.20001f, 0, 500);
			_params[1] = new CampParameters(15, 0.25001f, 450, 650);
			_params[2] = new CampParameters(20, 0.33334f, 700, 800);
			_params[3] = new CampParameters(25, 0.50001f, 900, 1100);
			_params[4] = new CampParameters(30, 1.00001f, 1150, 1350);
			_params[5] = new CampParameters(35, 2.00001f, 1350, 1750);
			
			inited = true;
		}
	}
	
	public static CampParameters getCampParameters(int level)
	{
		// Level 1 maps to index 0.
		if (level >= 1 && level <= LEVELS_NUM)
			return _params[level-1];
		return null;
	}
}
