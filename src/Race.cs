/// <summary>
/// Races with explicit values: NONE is zero, others distinct powers of two.
/// </summary>
[System.Serializable]
public enum Race{
	NONE = 0, CELTIC = 1, SASSANID = 2, CARTHAGINIAN = 4
}
