/*
 * Shows a tower's level as a Roman numeral sprite. Start sets up RomanNumbersInfo from the
 * RomanNumbersSpriteManager object and adds the sprite; setLevel swaps it, and destroy removes it.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelFlagController : MonoBehaviour {

	private LinkedSpriteManager levelSpriteManager;
	private Sprite levelSprite;
	/// <summary>
	/// Defaults to 1, so a setLevel before Start only stores the value and Start draws it.
	/// </summary>
	private int level;

	public LevelFlagController () {
		level = 1;
	}

	public virtual void Start () {
		GameObject numsRoot = GameObject.Find ("RomanNumbersSpriteManager");
		RomanNumbersInfo rnInfo = (RomanNumbersInfo) numsRoot.GetComponent(typeof(RomanNumbersInfo));
		rnInfo.init ();
		SpriteInfo numberInfo = RomanNumbersInfo.getNumberSpriteInfo (level);
		levelSpriteManager = (LinkedSpriteManager) numberInfo.spriteManagerObject.GetComponent(typeof(LinkedSpriteManager));
		// Texture position is offset plus leftBottom; level 2 gives (0 + 70, 134 + 24) = (70,
		// 158), with a size of 70 by 24 pixels.
		levelSprite = levelSpriteManager.AddSprite (this.gameObject, numberInfo.worldSize.x, numberInfo.worldSize.y,
		                                               (int) (numberInfo.textureOffsetPx.x + numberInfo.leftBottomPx.x),
		                                               (int) (numberInfo.textureOffsetPx.y + numberInfo.leftBottomPx.y),
		                                            	(int) numberInfo.widthHeightPx.x, (int) numberInfo.widthHeightPx.y, false);
	}

	public virtual void destroy () {
		levelSpriteManager.RemoveSprite (levelSprite);
		Destroy (gameObject);
	}

	public virtual void setLevel (int lvl) {
		level = lvl;
		// Before Start there is no manager, so only the level is stored.
		if (!levelSpriteManager) {
			return;
		}
		levelSpriteManager.RemoveSprite (levelSprite);
		SpriteInfo numberInfo = RomanNumbersInfo.getNumberSpriteInfo (level);
		levelSprite = levelSpriteManager.AddSprite (this.gameObject, numberInfo.worldSize.x, numberInfo.worldSize.y,
		                                            (int) (numberInfo.textureOffsetPx.x + numberInfo.leftBottomPx.x),
		                                            (int) (numberInfo.textureOffsetPx.y + numberInfo.leftBottomPx.y),
		                                            (int) numberInfo.widthHeightPx.x, (int) numberInfo.widthHeightPx.y, false);
	}

	public virtual void setColor (Color color) {
		if (null != levelSprite) {			
			levelSprite.SetColor (color);
		}
	}
}
