/*
 * Build-site flag on the map. It draws a base sprite plus a sign sprite chosen by its FlagType,
 * and replays a shine animation every 7 seconds. A click opens the tower menu through the
 * GUIController on the object named "GUI", passing the flag itself as the destination. inst and
 * makeFree hide and restore the flag, and getWaypoints hands out its path.
 */
using System;
using UnityEngine;

[Serializable]
public class FlagController : Clickable
{
	public FlagType type;
	public GameObject[] way;
	public SpriteInfo spriteInfo;
	public SpriteInfo nearBattleSpriteInfo;
	public SpriteInfo middleBattleSpriteInfo;
	public SpriteInfo farBattleSpriteInfo;
	
	public SpriteAnimation shineAnimation;
	
	private Sprite sprite;
	private Sprite signsprite;
	
	private LinkedSpriteManager spriteManager;
	private UVAnimation shineAnim = new UVAnimation();
	
	private static string GUI_CONTROLLER_OBJ = "GUI"; 
	private static float SHINE_ANIM_DELAY = 7;
	
	private BoxCollider box;
	private int oldLayer;
	private GUIController guiController;
	
	public virtual void Awake() {
		box = (BoxCollider)GetComponent(typeof(BoxCollider));
		GameObject guiObj = GameObject.Find(GUI_CONTROLLER_OBJ);
		if(guiObj) guiController = (GUIController)guiObj.GetComponent(typeof(GUIController));
		if(!guiController) Debug.Log("Tower menu is inaccessible.");
	}
	
	public virtual void Start()
	{	
		spriteInfo.prepare();
		spriteManager = (LinkedSpriteManager)spriteInfo.spriteManagerObject.GetComponent(typeof(LinkedSpriteManager));
		
		// Raises the sprite by half the gap between sprite and collider heights. A 2-unit sprite
		// over a 1-unit collider rises 0.5, so their bottom edges meet when both are centred on
		// the object; getPos applies the same rule.
		Vector3 pos = new Vector3(0, 0.5f * (spriteInfo.worldSize.y - box.size.y), 0f);
		sprite = spriteManager.AddSprite(gameObject, spriteInfo.worldSize.x, spriteInfo.worldSize.y,
										 (int)spriteInfo.leftBottomPx.x, (int)spriteInfo.leftBottomPx.y,
										 (int)spriteInfo.widthHeightPx.x, (int)spriteInfo.widthHeightPx.y, false, pos);
		sprite.drawLayer = 1;
		
		SpriteInfo signSpriteInfo = null;
		// Any other flag type leaves signSpriteInfo null, and the sign sprite below then throws.
		if(type == FlagType.NEAR_BATTLE)
			signSpriteInfo = nearBattleSpriteInfo;
		else if(type == FlagType.MIDDLE_BATTLE)
			signSpriteInfo = middleBattleSpriteInfo;
		else if(type == FlagType.FAR_BATTLE)
			signSpriteInfo = farBattleSpriteInfo;
		
		// The sign's texture rectangle is shifted by its textureOffsetPx, and its position by
		// worldSpriteOffset on top of the base sprite's offset.
		signsprite = spriteManager.AddSprite(gameObject, signSpriteInfo.worldSize.x, signSpriteInfo.worldSize.y,
										 (int)(signSpriteInfo.textureOffsetPx.x + signSpriteInfo.leftBottomPx.x), (int)(signSpriteInfo.textureOffsetPx.y + signSpriteInfo.leftBottomPx.y),
										 (int)signSpriteInfo.widthHeightPx.x, (int)signSpriteInfo.widthHeightPx.y, false, pos + (Vector3)signSpriteInfo.worldSpriteOffset);
		signsprite.SetDrawLayer(2);
		
		buildAllAnimations();
		// The first shine plays at once, then again every SHINE_ANIM_DELAY seconds.
		InvokeRepeating("playShineAnim", 0, SHINE_ANIM_DELAY);
	}
	
	private void buildAllAnimations() {	
		buildAnimation(shineAnimation, shineAnim, "ShineAnim");	
	}
	
	private void buildAnimation(SpriteAnimation from, UVAnimation to, string name) {
		// With fewer than two frames the UVAnimation stays unbuilt, yet playShineAnim still plays
		// it on schedule.
		if(2 <= from.frames.Length) {
			to.name = name;
			to.loopCycles = from.loopCycles;
			to.loopReverse = false;
			to.BuildUVAnimFromInd(from.prepare(spriteInfo, spriteManager));
		}
	}
	
	public virtual void makeFree() {
		gameObject.layer = oldLayer;
		spriteManager.ShowSprite(signsprite);
		spriteManager.ShowSprite(sprite);
	}
	
	/// <summary>
	/// Saves the layer before switching to Ignore Raycast, so makeFree must come after inst; called
	/// first, it would set the layer to the field's default of 0.
	/// </summary>
	public virtual void inst() {
		oldLayer = gameObject.layer;
		gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
		spriteManager.HideSprite(signsprite);
		spriteManager.HideSprite(sprite);
	}

	public virtual Vector3 getPos (float z, float height) {
		return new Vector3(transform.position.x, transform.position.y + 0.5f*(height - box.size.y), z);
	}

	public virtual GameObject[] getWaypoints() {
		return way;
	}
	
	private void playShineAnim() {
		sprite.PlayAnim(shineAnim);
	}
	
	public override void onClick() {
		guiController.showTowers(this);
		guiController.setIconTouched();
	}

	public override bool clicked() {
		return false;
	}
	
	public virtual void OnDrawGizmosSelected() {
		Gizmos.color = Color.blue;
		
		int count = way.Length;
		// Draws a line between each pair of consecutive waypoints; with fewer than two waypoints
		// it draws nothing.
		for(int i = 1; i < count; i++) {
			if(way[i - 1] != null && way[i] != null)
				Gizmos.DrawLine(way[i - 1].transform.position, way[i].transform.position);
			else 
				Debug.Log(name + ": Null flag waypoints!");
		}
	}
}
