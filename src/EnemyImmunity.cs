/// <summary>
/// Three enemy immunity levels, declared in ascending order, low to high.
/// </summary>
[System.Serializable]
public enum EnemyImmunity{
	IMMUNITY_LOW, IMMUNITY_MEDIUM, IMMUNITY_HIGH
}
