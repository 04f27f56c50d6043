/// <summary>
/// Unit states read by UnitAnimator; JUST_BORN is its starting value.
/// </summary>
[System.Serializable]
public enum UnitState{
	JUST_BORN, IDLE, MOVE, ATTACK, ATTACK_ALT, DEATH, STAND
}
