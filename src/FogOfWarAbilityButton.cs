/*
 * Ability that clones the fogOfWar prefab at the prefab's own position, unrotated.
 */
using System;
using UnityEngine;

[Serializable]
public class FogOfWarAbilityButton : AbilityButtonBase
{
	public Transform fogOfWar;
	
	protected override void performAction() {
		Instantiate(fogOfWar, fogOfWar.position, Quaternion.identity);
	}
}
