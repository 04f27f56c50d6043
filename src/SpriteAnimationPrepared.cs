using UnityEngine;

/// <summary>
/// A SpriteAnimation in its manager's UV space.
/// </summary>
public class SpriteAnimationPrepared
{
	public Vector2 textureOffset;
	public Vector2 widthHeightSprite;
	public int columns;
	public int[] frames;
	public float fps;
	public int loopCycles;
}
