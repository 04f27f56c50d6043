using UnityEngine;

[System.Serializable]
public class SpriteAnimation {
	public int columns;
	public int[] frames;
	public int loopCycles;
	public float fps;
	
	public SpriteAnimation() 
	{
		// Defaults: 10 frames per second, and a loop count of -1.
		fps = 10;
		loopCycles = -1;
	}
	
	/**
	 * Converts sprite pixel coords to UV coords, packs into prepared animation instance.
	 */
	public virtual SpriteAnimationPrepared prepare( SpriteInfo spriteInfo, 
			LinkedSpriteManager spriteManager) {
		var currentAnimation = new SpriteAnimationPrepared();
		// UV conversion needs the sprite manager's texture, so animations are prepared per manager
		// rather than stored in UV form.
		currentAnimation.textureOffset = spriteManager.PixelCoordToUVCoord(spriteInfo.textureOffsetPx);
		currentAnimation.widthHeightSprite = spriteManager.PixelSpaceToUVSpace(spriteInfo.widthHeightPx);
		
		currentAnimation.columns = columns;		
		// The frames array is shared with the prepared instance, not copied.
		currentAnimation.frames = frames;
		currentAnimation.fps = fps;
		currentAnimation.loopCycles = loopCycles;
	
		return currentAnimation;
	}
}
