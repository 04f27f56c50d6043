/*
 * Receives enemy death notifications by id; this base handler does nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class EnemiesTracker : MonoBehaviour {

	public virtual void onEnemyDeath (int eId) {}
}
