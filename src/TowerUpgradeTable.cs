/*
 * Maps levels 1 to LEVELS_NUM onto upgradeTable entries, giving null for any other level.
 */
using System;
using UnityEngine;

[Serializable]
public class TowerUpgradeTable {

	public static int LEVELS_NUM = 6;

	public TowerUpgrade[] upgradeTable;

	public virtual TowerUpgrade getUpgrade (int level) {
		if (0 < level && LEVELS_NUM >= level) {
			return upgradeTable[level - 1];
		}
		return null;
	}
}
