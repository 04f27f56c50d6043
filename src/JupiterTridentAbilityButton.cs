/*
 * Ability that spawns stonesNum copies of the stone prefab at (5000, 5000), keeping the prefab's
 * z, each with a random rotation about the z axis. It assigns no enemy to the clones.
 */
using System;
using UnityEngine;

[Serializable]
public class JupiterTridentAbilityButton : AbilityButtonBase
{
	public int stonesNum = 10;
	public Transform stone;
	
	private static Vector2 INVISIBLE_POINT = new Vector2(5000, 5000);
	
	protected override void performAction() {
		for (int i = 0; i < stonesNum; i++) {
			Instantiate(stone, new Vector3(INVISIBLE_POINT.x, INVISIBLE_POINT.y, stone.position.z), Quaternion.Euler(0, 0, UnityEngine.Random.Range(0f, 360f)));
		}
	}
	
	private void cleanUpStones() {
		UnityEngine.Object[] stones = FindObjectsOfType(typeof(JupiterStone));
		int count = stones.Length;
		for(int i = 0; i < count; i++) {
			((JupiterStone)stones[i]).destroy();
		}
	}
}
