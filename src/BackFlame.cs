/*
 * Shows an animated flame sprite in one of three size variants, chosen by flameType. Start picks
 * the matching SpriteInfo, registers a hidden sprite with that info's LinkedSpriteManager, and
 * builds the UV animation from flameAnimation. After a random delay, playFlameAnim starts the
 * animation and reveals the sprite, so flames that start together do not begin in step.
 */
using UnityEngine;

public class BackFlame : MonoBehaviour
{
	/// <summary>
	/// Upper bound in seconds for the random delay before the flame first plays; the float overload
	/// of Random.Range picks a value from 0 to 1.
	/// </summary>
	private static float RND_DELAY_MAX = 1;
	
	public FlameType flameType =  FlameType.FLAME_SHORT;
	
	public SpriteInfo spriteTypeShortInfo;
	public SpriteInfo spriteTypeMiddleInfo;
	public SpriteInfo spriteTypeLongInfo;
	
	public SpriteAnimation flameAnimation;
	
	private SpriteInfo spriteInfo;
	private Sprite sprite;
	private LinkedSpriteManager spriteManager;
	
	private UVAnimation flameAnim = new UVAnimation();

	public virtual void Start () 
	{
		// Any FlameType not listed falls back to the short sprite.
		switch(flameType)
		{
			case FlameType.FLAME_SHORT: spriteInfo = spriteTypeShortInfo; break;
			case FlameType.FLAME_MIDDLE: spriteInfo = spriteTypeMiddleInfo; break;
			case FlameType.FLAME_LONG: spriteInfo = spriteTypeLongInfo; break;
			default: spriteInfo = spriteTypeShortInfo; break;
		}
		spriteInfo.prepare();
		spriteManager = (LinkedSpriteManager)spriteInfo.spriteManagerObject.GetComponent(typeof(LinkedSpriteManager));
				
		sprite = spriteManager.AddSprite(gameObject, spriteInfo.worldSize.x, spriteInfo.worldSize.y, 
				(int)spriteInfo.leftBottomPx.x, (int)spriteInfo.leftBottomPx.y, 
				(int)spriteInfo.widthHeightPx.x, (int)spriteInfo.widthHeightPx.y, false);

		// The sprite stays hidden until playFlameAnim runs, so no still frame shows during the
		// delay.
		spriteManager.HideSprite(sprite);
	
		
		//Build animations
		
		buildAllAnimations();
		
		Invoke("playFlameAnim", Random.Range(0, RND_DELAY_MAX));
	}
	
	private void buildAllAnimations()
	{
		buildAnimation(flameAnimation, flameAnim, "FlameAnim");
	}
	
	private void buildAnimation(SpriteAnimation from, UVAnimation to, string name)
	{
		// If there are fewer than two frames, nothing is built into flameAnim.
		if (2 > from.frames.Length) return;
		to.name = name;
		to.loopCycles = from.loopCycles;
		to.loopReverse = false;
		// prepare needs both spriteInfo and spriteManager, so Start must set them before it calls
		// buildAllAnimations.
		to.BuildUVAnimFromInd(from.prepare(spriteInfo, spriteManager));
	}
	
	private void playFlameAnim()
	{
		sprite.PlayAnim(flameAnim);
		spriteManager.ShowSprite(sprite);
	}
	
	public virtual void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.red;
		// In the editor, outlines the world size of the selected variant; a type not listed here
		// draws nothing.
		switch(flameType)
		{
			case FlameType.FLAME_SHORT: Gizmos.DrawWireCube(transform.position, new Vector3(spriteTypeShortInfo.worldSize.x, spriteTypeShortInfo.worldSize.y, 0)); break;
			case FlameType.FLAME_MIDDLE: Gizmos.DrawWireCube(transform.position, new Vector3(spriteTypeMiddleInfo.worldSize.x, spriteTypeMiddleInfo.worldSize.y, 0)); break;
			case FlameType.FLAME_LONG: Gizmos.DrawWireCube(transform.position, new Vector3(spriteTypeLongInfo.worldSize.x, spriteTypeLongInfo.worldSize.y, 0)); break;
		}
	}
}
