/*
 * Holds the fixed lookup tables for enemy move speed, attack reload time and aggro chance, indexed
 * by the numeric value of the matching enums. init fills the aggro table once, and isAggrable
 * rolls against it.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyParameters
{
	private static bool inited = false;
	private static float[] MOVE_SPEED = {28f, 42f, 58.8f, 150f};
	private static float[] ATTACK_RELOAD_TIME = {1.5f, 1f, 0.5f};
	
	// Aggr probability depending on speed and immunity
	private static float[,] AGGR_PROBABILITY = MultiDimArray.FloatArray(3, 3);
	
	public static void init()
	{
		if (!inited)
		{
			AGGR_PROBABILITY[0, 0] = 1f;
			AGGR_PROBABILITY[0, 1] = 0.6f;
			AGGR_PROBABILITY[0, 2] = 0.25f;
			AGGR_PROBABILITY[1, 0] = 1f;
			AGGR_PROBABILITY[1, 1] = 0.5f;
			AGGR_PROBABILITY[1, 2] = 0.2f;
			AGGR_PROBABILITY[2, 0] = 1f;
			AGGR_PROBABILITY[2, 1] = 0.4f;
			AGGR_PROBABILITY[2, 2] = 0.1f;			
			inited = true;
		}
	}

	public static float getMoveSpeed(EnemyMoveSpeed speed)
	{
		return MOVE_SPEED[(int)speed];
	}
	
	public static float getAttackReloadTime(EnemyAttackSpeed speed)
	{
		return ATTACK_RELOAD_TIME[(int)speed];
	}
	
	public static bool isAggrable(EnemyMoveSpeed speed, EnemyImmunity immunity)
	{
		// Succeeds when a uniform roll in [0, 1] is at most the table value, so a probability of 1
		// always succeeds.
		return MathUtils.realLsEq(UnityEngine.Random.Range(0f, 1f), 
				AGGR_PROBABILITY[(int)speed, (int)immunity]);
	}
}
