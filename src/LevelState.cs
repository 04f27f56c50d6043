/*
 * Level outcome: not completed, completed, or completed perfectly.
 */
using UnityEngine;

[System.Serializable]
public enum LevelState{
	NOT_COMPLETED, COMPLETED, PERFECT_COMPLETED
}
