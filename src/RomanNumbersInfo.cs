/*
 * Builds six numeral sprite descriptors once, guarded by a static flag. They share size, world
 * size and texture offset, and their left edges step by 70 pixels.
 */
using System;
using UnityEngine;

[Serializable]
public class RomanNumbersInfo : MonoBehaviour {

	private static int NUMBERS_NUM = 6;

	private static Vector2 SIZE_PX = new Vector2(70, 24);
	private static Vector2 WORLD_SZ = new Vector2(35, 12);
	private static Vector2 OFFSET_PX = new Vector2(0, 134);
	
	private static SpriteInfo[] NUMBER;

	public GameObject spriteManagerObject;

	private static bool inited = false;

	/// <summary>
	/// Static data, so the spriteManagerObject of the first instance that calls init is the one
	/// kept.
	/// </summary>
	public virtual void init () {
		if (inited) {
			return;
		}
		NUMBER = new SpriteInfo[NUMBERS_NUM];
		for (int i = 0; i < NUMBERS_NUM; i ++) {
			NUMBER [i] = new SpriteInfo ();
			NUMBER[i].spriteManagerObject = spriteManagerObject;
			NUMBER[i].worldSize = WORLD_SZ;
			NUMBER[i].widthHeightPx = SIZE_PX;
			NUMBER[i].textureOffsetPx = OFFSET_PX;			
		}
		NUMBER [0].leftBottomPx = new Vector2 (0, 24);
		NUMBER [1].leftBottomPx = new Vector2 (70, 24);
		NUMBER [2].leftBottomPx = new Vector2 (140, 24);
		NUMBER [3].leftBottomPx = new Vector2 (210, 24);
		NUMBER [4].leftBottomPx = new Vector2 (280, 24);
		NUMBER [5].leftBottomPx = new Vector2 (350, 24);

		inited = true;
	}

	/// <summary>
	/// Numbers are 1-based; anything outside 1 to 6 gives null. init must have run first.
	/// </summary>
	public static SpriteInfo getNumberSpriteInfo (int num) {
		if (0 < num && NUMBERS_NUM >= num) {
			return NUMBER[num - 1];
		}
		return null;
	}

	public static void setInited (bool value ) {
		inited = false;
	}
}
