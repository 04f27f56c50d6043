/*
 * Holds an animation's frame settings and combines them with pixel data from a SpriteInfo into a
 * SpriteAnimationPrepared expressed in UV units.
 */
using UnityEngine;

[System.Serializable]
public class SpriteAnimation {
	public int columns;
	public int[] frames;
	public int loopCycles;
	public float fps;
	
	public SpriteAnimation() 
	{
		fps = 10;
		loopCycles = -1;
	}
	
	/**
	 * Converts sprite pixel coords to UV coords, packs into prepared animation instance.
	 */
	public virtual SpriteAnimationPrepared prepare( SpriteInfo spriteInfo, 
			LinkedSpriteManager spriteManager) {
		var prepared = new SpriteAnimationPrepared();
		prepared.textureOffset = spriteManager.PixelCoordToUVCoord(spriteInfo.textureOffsetPx);
		prepared.widthHeightSprite = spriteManager.PixelSpaceToUVSpace(spriteInfo.widthHeightPx);
		
		prepared.columns = columns;		
		// The frames array is shared by reference with the prepared instance, so changing its
		// entries affects both.
		prepared.frames = frames;
		prepared.fps = fps;
		prepared.loopCycles = loopCycles;
	
		return prepared;
	}
}
