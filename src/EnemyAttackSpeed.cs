/// <summary>
/// Three attack-speed tiers for enemies, ordered from slow to fast.
/// </summary>
[System.Serializable]
public enum EnemyAttackSpeed{
	ATTACK_SLOW, ATTACK_MEDIUM, ATTACK_FAST
}
