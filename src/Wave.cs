/*
 * Wave data: each sub-wave sets an enemy prefab, count, path and spawn interval.
 */
using System;
using UnityEngine;

[Serializable]
public class SubWave {

	public Transform enemy;
	
	public float enemyHealth = -1;

	public int eNumber;
	
	public GameObject way;

	public float creationInterval = 1;
}

[Serializable]
public class WaveInfo {

	public SubWave[] subWaves;
}
