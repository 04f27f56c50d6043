/// <summary>
/// Three difficulty levels, EASY, NORMAL and HARD, in ascending order.
/// </summary>
[System.Serializable]
public enum GameDifficulty{
	EASY, NORMAL, HARD
}
