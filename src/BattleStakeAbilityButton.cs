/*
 * Sends one stake at each of up to stakesNum random visible enemies, taken from the first
 * EnemiesManager found. Each clone is placed at (5000, 5000), unrotated, with its enemy set.
 */
using System;
using UnityEngine;

[Serializable]
public class BattleStakeAbilityButton : AbilityButtonBase
{
	public int stakesNum = 8;
	public Transform stake;
	
	private static Vector2 INVISIBLE_POINT = new Vector2(5000, 5000);
	
	protected override void performAction() {
		EnemiesManager[] em = (EnemiesManager[])FindObjectsOfType(typeof(EnemiesManager));
		if(em.Length == 0) return;
		
		EnemyController[] enemies = em[0].getRandomVisibleEnemies(stakesNum);
		int len = enemies.Length;
		for(int i = 0; i < len; i++) {
			// Stops at the first empty or destroyed entry, so later entries get no stake.
			if(!enemies[i]) return;
			Transform stakeClone = (Transform)Instantiate(stake, new Vector3(INVISIBLE_POINT.x, INVISIBLE_POINT.y, stake.position.z), Quaternion.identity);
			BattleStake battleStake = (BattleStake)stakeClone.GetComponent(typeof(BattleStake));
			battleStake.enemy = enemies[i];
		}
	}
}
