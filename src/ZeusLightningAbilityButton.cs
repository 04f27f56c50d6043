/*
 * Strikes up to lightningsNum random visible enemies from the first EnemiesManager found, with one
 * lightning clone per enemy. Each clone spawns at (5000, 5000) with the prefab's z and has its
 * enemy set. If no manager exists, nothing happens.
 */
using System;
using UnityEngine;

[Serializable]
public class ZeusLightningAbilityButton : AbilityButtonBase
{
	public int lightningsNum = 10;
	public Transform lightning;
	
	private static Vector2 INVISIBLE_POINT = new Vector2(5000, 5000);
	
	protected override void performAction() {
		EnemiesManager[] managers = (EnemiesManager[])FindObjectsOfType(typeof(EnemiesManager));
		if(managers.Length == 0) return;
		
		EnemyController[] enemies = managers[0].getRandomVisibleEnemies(lightningsNum);
		int len = enemies.Length;
		for(int i = 0; i < len; i++) {
			// Stops at the first empty or destroyed entry, so later entries get no lightning.
			if(!enemies[i]) return;
			Transform lightningClone = (Transform)Instantiate(lightning, new Vector3(INVISIBLE_POINT.x, INVISIBLE_POINT.y, lightning.position.z), Quaternion.identity);
			ZeusLightning zeusLightning = (ZeusLightning)lightningClone.GetComponent(typeof(ZeusLightning));
			zeusLightning.enemy = enemies[i];
		}
	}
}
