/// <summary>
/// Three match levels: no match, normal match, perfect match.
/// </summary>
[System.Serializable]
public enum FlagMatchType{
	NOT_MATCH,NORMAL_MATCH,PERFECT_MATCH
}
