/// <summary>
/// The scene's sprite managers, as SpriteManagersController lists them.
/// </summary>
[System.Serializable]
public enum SpriteManagerName
{
	SPRITE_MANAGER_LEVEL_OBJECTS, MISC_OVER_CHARACTER
}
