/// <summary>
/// Three flag categories by battle distance: near, middle, far.
/// </summary>
[System.Serializable]
public enum FlagType{ 
	NEAR_BATTLE, MIDDLE_BATTLE, FAR_BATTLE
}
