/// <summary>
/// Enemy action and lifecycle states, with JUST_BORN as the zero-valued member.
/// </summary>
[System.Serializable]
public enum EnemyState{
	JUST_BORN, MOVE, ATTACK, DEATH, ATTACK_ALT
}
