/// <summary>
/// Three flame lengths, short, middle and long, in increasing order.
/// </summary>
[System.Serializable]
public enum FlameType{
	FLAME_SHORT, FLAME_MIDDLE, FLAME_LONG
}
