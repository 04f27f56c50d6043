/*
 * Sends one eagle at each of up to eaglesNum random visible enemies, taken from the first
 * EnemiesManager found, and gives each clone its target.
 */
using System;
using UnityEngine;

[Serializable]
public class BattleEagleAbilityButton : AbilityButtonBase
{
	public int eaglesNum = 6;
	public Transform eagle;
	
	private static Vector2 INVISIBLE_POINT = new Vector2(5000, 5000);
	
	protected override void performAction() {
		EnemiesManager[] em = (EnemiesManager[])FindObjectsOfType(typeof(EnemiesManager));
		if(em.Length == 0) return;
		
		EnemyController[] enemies = em[0].getRandomVisibleEnemies(eaglesNum);
		int len = enemies.Length;
		for(int i = 0; i < len; i++) {
			// The loop stops at the first empty or destroyed entry, so entries after it get no
			// eagle.
			if(!enemies[i]) return;
			Transform eagleClone = (Transform)Instantiate(eagle, new Vector3(INVISIBLE_POINT.x, INVISIBLE_POINT.y, eagle.position.z), Quaternion.Euler(0, 0, UnityEngine.Random.Range(0f, 360f)));
			BattleEagle battleEagle = (BattleEagle)eagleClone.GetComponent(typeof(BattleEagle));
			battleEagle.enemy = enemies[i];
		}
	}
}
