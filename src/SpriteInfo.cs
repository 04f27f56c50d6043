using UnityEngine;

/// <summary>
/// Where a sprite lies on its manager's sheet, in pixels, and its size in the world.
/// </summary>
[System.Serializable]
public class SpriteInfo
{
	public GameObject spriteManagerObject;
	public SpriteManagerName spriteManagerName;
	public Vector2 worldSize;
	public Vector2 leftBottomPx;
	public Vector2 widthHeightPx;
	public Vector2 textureOffsetPx;
	public Vector2 worldSpriteOffset;

	/// <summary>
	/// A prefab can't hold a scene object, so an unset manager is taken from the scene by name.
	/// </summary>
	public virtual void prepare()
	{
		if (!spriteManagerObject) spriteManagerObject = SpriteManagersController.getSMObj(spriteManagerName);
	}
}
