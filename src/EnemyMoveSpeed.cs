/*
 * Four enemy movement-speed tiers, from slow up to extra fast.
 */
using UnityEngine;

[System.Serializable]
public enum EnemyMoveSpeed{
	MOVE_SLOW, MOVE_MEDIUM, MOVE_FAST, MOVE_EXTRA_FAST
}
