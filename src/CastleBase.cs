/*
 * Provides the base class for touchable buildings. It draws a body sprite, an animated flag and a
 * hidden range circle through LinkedSpriteManager, and shows the level on a child LevelFlag
 * controller. Start prepares the sprite info and manager before building the sprites, then finds
 * the flag. performTouch plays the touch sound and defers to touched. onUpgrade raises the level
 * and, on reaching VIEW_UPDATE_BOUND_LEVEL, removes and rebuilds every sprite with the upgraded
 * sprite infos. Subclasses override touched, untouch, canUpgrade and unitDead and use showIcon to
 * place priced GUI icons.
 */
using System;
using UnityEngine;

[Serializable]
public class CastleBase : MonoBehaviour
{
	public int level = 1;
	public AudioClip touchSound;
	public Transform unit; 
	public int unitsNumber = 1;
	public float unitsRespawnTime = 7.0f;
	public SpriteInfo spriteInfo; 
	public SpriteInfo upgradeSI;
	public SpriteInfo flagSpriteInfo;
	public SpriteInfo flagSpriteInfoUp;	
	public SpriteAnimation flagAnimation;
	public SpriteInfo visCircle;
	protected LinkedSpriteManager spriteManager;
	protected Sprite sprite;
	protected Sprite flagSprite;
	protected UVAnimation flagAnim = new UVAnimation();
	protected Sprite visCircleSprite;
	protected LinkedSpriteManager circlesSpriteManager;
	protected ObjectsInTriggerTracker enemyTracker;
	protected LevelFlagController levelFlagController;
	
	protected static int VIEW_UPDATE_BOUND_LEVEL = 4;
	
	public virtual void Awake()
	{
		// Subclasses must call base.Awake, or enemyTracker stays null.
		enemyTracker = (ObjectsInTriggerTracker)GetComponent(typeof(ObjectsInTriggerTracker));
	}
	
	public virtual void Start()
	{
		spriteInfo.prepare();
		spriteManager = (LinkedSpriteManager) spriteInfo.spriteManagerObject.GetComponent(typeof(LinkedSpriteManager));
		
		createSpritesAndAnimations();
		
		// The object must have a child named LevelFlag that carries a LevelFlagController.
		levelFlagController = (LevelFlagController) transform.Find("LevelFlag").GetComponent(typeof(LevelFlagController));
		levelFlagController.setLevel(level);
	}
	
	private void buildAnimation(SpriteAnimation from, UVAnimation to, String name)
	{
		// A flag animation with fewer than two frames is not built.
		if (2 > from.frames.Length) return;
		
		to.name = name;
		to.loopCycles = from.loopCycles;
		to.loopReverse = false;
		to.BuildUVAnimFromInd(from.prepare(flagSpriteInfo, spriteManager));
	}

	protected virtual bool touched()
	{
		return false;
	}
	
	public virtual bool performTouch()
	{
		// The sound plays at the world origin, not at the building.
		if (null != touchSound)
			AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
		return touched();
	}
	
	public virtual bool untouch()
	{
		return false;
	}
	
	public virtual bool canUpgrade()
	{
		return false;
	}
	
	public virtual bool campLevelIsOkToUpgrade()
	{
		return true;
	}
	
	/// <summary>
	/// The view switch happens only on the exact upgrade that reaches the bound. At that point all
	/// three sprites are removed and recreated, and createSpritesAndAnimations picks the upgraded
	/// infos. untouch then hides any touch UI.
	/// </summary>
	public virtual void onUpgrade()
	{
		level += 1;
		levelFlagController.setLevel(level);
		
		if (level == VIEW_UPDATE_BOUND_LEVEL)
		{
			spriteManager.RemoveSprite(sprite);
			spriteManager.RemoveSprite(flagSprite);
			circlesSpriteManager.RemoveSprite(visCircleSprite);
			
			createSpritesAndAnimations();
		}
		
		untouch();
	}
	
	public virtual void unitDead(int index)
	{
	}
	
	protected virtual Transform showIcon(Transform icon, Vector2 pos, Vector2 offsetMul)
	{
		return showIcon(icon, pos, offsetMul, 0);
	}
	
	/// <summary>
	/// offsetMul is measured in the icon's own pixel size. For example, (-1.5, -0.5) on a 64x32
	/// icon moves it 96 px left and 16 px down from the given screen point.
	/// </summary>
	protected virtual Transform showIcon(Transform icon, Vector2 pos, Vector2 offsetMul, int price)
	{
		Transform copy = (Transform)Instantiate(icon, Vector3.zero, Quaternion.identity);
		
		pos.x += offsetMul.x * copy.guiTexture.pixelInset.width;
		pos.y += offsetMul.y * copy.guiTexture.pixelInset.height;
		
		var inset = copy.guiTexture.pixelInset;
		inset.x = pos.x;
		copy.guiTexture.pixelInset = inset;
		inset = copy.guiTexture.pixelInset;
		inset.y = pos.y;
		copy.guiTexture.pixelInset = inset;
		copy.parent = transform;
		
		// Only the first child with a GUIText is shifted by the same amount and shows the price.
		foreach (Transform child in copy)
		{
			if (child.guiText)
			{
				child.guiText.pixelOffset += pos;
				child.guiText.text = "" + price; //hack
				break;
			}
		}
		return copy;
	}
	
	public virtual bool isViewUpdated()
	{
		return VIEW_UPDATE_BOUND_LEVEL <= level;
	}
	
	private void createSpritesAndAnimations()
	{
		// The upgraded infos overwrite spriteInfo and flagSpriteInfo, so later reads, such as a
		// unit's position in CampController, use the upgraded sizes.
		if (VIEW_UPDATE_BOUND_LEVEL <= level)
		{
			spriteInfo = upgradeSI;
			flagSpriteInfo = flagSpriteInfoUp;
		}
		sprite = spriteManager.AddSprite(gameObject, spriteInfo.worldSize.x, spriteInfo.worldSize.y,
		                                 (int) (spriteInfo.textureOffsetPx.x + spriteInfo.leftBottomPx.x),
		                                 (int) (spriteInfo.textureOffsetPx.y + spriteInfo.leftBottomPx.y),
		                                 (int) spriteInfo.widthHeightPx.x, (int) spriteInfo.widthHeightPx.y, false);
		flagSprite = spriteManager.AddSprite(gameObject, flagSpriteInfo.worldSize.x, flagSpriteInfo.worldSize.y,
		                                     (int) (flagSpriteInfo.textureOffsetPx.x + flagSpriteInfo.leftBottomPx.x),
		                                     (int) (flagSpriteInfo.textureOffsetPx.y + flagSpriteInfo.leftBottomPx.y),
		                                     (int) flagSpriteInfo.widthHeightPx.x, (int) flagSpriteInfo.widthHeightPx.y, false,
		                                     flagSpriteInfo.worldSpriteOffset);
		buildAnimation(flagAnimation, flagAnim, "FlagAnimation");
		flagSprite.PlayAnim(flagAnim);
		
		//attack radius
		visCircle.prepare();
		circlesSpriteManager = (LinkedSpriteManager) visCircle.spriteManagerObject.GetComponent(typeof(LinkedSpriteManager));
		visCircleSprite = circlesSpriteManager.AddSprite(gameObject, visCircle.worldSize.x, visCircle.worldSize.y,
		                                                 (int) (visCircle.textureOffsetPx.x + visCircle.leftBottomPx.x),
		                                                 (int) (visCircle.textureOffsetPx.y + visCircle.leftBottomPx.y),
		                                                 (int) visCircle.widthHeightPx.x, (int) visCircle.widthHeightPx.y, false,
		                                                 visCircle.worldSpriteOffset);
		circlesSpriteManager.HideSprite(visCircleSprite);
		
		// The body and flag get different draw layers, and SortDrawingOrder applies them.
		sprite.drawLayer = 1;
		flagSprite.drawLayer = 0;
		spriteManager.SortDrawingOrder();
	}
}
