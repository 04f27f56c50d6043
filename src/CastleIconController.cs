/*
 * Castle build icon in the tower submenu: it shows the castle's price, hides itself unless the
 * required race is unlocked, and tints itself by affordability and hero level. A touch buys the
 * castle and clones it at the touch point, with the flag set by GUIController.showTowers as its
 * destination. It then blocks GUI touches until the listener reports the build finished, which
 * reopens the main menu icons after a short delay.
 */
using System;
using UnityEngine;

[Serializable]
public class CastleIconController : GUITouchable 
{
	public Transform castle;
	public Race raceShouldBeOpened = Race.NONE;
	public int heroLevelNeeded = 1;
	
	private CastleController castleController;
	private CaslteConstructionListener instListener;
	private GUIController guiController;
	private FlagController fController; 
	
	private static Color ENABLED_COLOR = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	private static Color DISABLED_COLOR = new Color(0.2f, 0.2f, 0.2f, 0.5f);
	private bool castleInsted = false;
	
	public virtual void Awake() {
		useGUILayout = false;
		guiController = (GUIController)transform.parent.parent.GetComponent(typeof(GUIController));
		castleController = (CastleController)castle.GetComponent(typeof(CastleController));
		instListener = new CaslteConstructionListener(this);
		
		// show price
		foreach(Transform child in transform) {
			if(child.guiText) {
				child.guiText.text = "" + castleController.price;
				break;
			}
		}
		
		// Deactivates the icon and all its children when checkRace fails, so a locked castle is
		// not shown.
		gameObject.SetActiveRecursively(checkRace());
		updateEnabledState();
	}
	
	public virtual void Start() {
		updateEnabledState();
	}
	
	public override void onTouch(Vector3 mouse) {
		if(!UIGlobals.guiTouch && GameGlobals.canBuy(castleController.price) && checkLevel())
			instantiateCastle(Camera.main.ScreenToWorldPoint(new Vector3(mouse.x, mouse.y, 0)));
		guiController.setIconTouched();	
	}
	
	public override void onUpdate() {
		updateEnabledState();
	}
	
	private void updateEnabledState() {
		guiTexture.color = (GameGlobals.canBuy(castleController.price) && checkLevel()) ? ENABLED_COLOR : DISABLED_COLOR;
	}
	
	private void instantiateCastle(Vector3 pos) {
		if(castleInsted) {
			return;
		}
	
		// Set before the purchase, so even a failed buy blocks further builds from this icon until
		// OnEnable clears the flag.
		castleInsted = true;
		if(!GameGlobals.buy(castleController.price)) {
			return;
		}
		
		// Stays true until castleInstFinished runs, so every castle icon's onTouch ignores touches
		// while this castle is being placed.
		UIGlobals.guiTouch = true;
		Transform castleClone = (Transform)Instantiate(castle, new Vector3(pos.x, pos.y, castle.position.z), castle.rotation);
		CastleController cComp = (CastleController)castleClone.GetComponent(typeof(CastleController));
		cComp.spriteInfo.spriteManagerObject = SpriteManagersController.getSMObj(SpriteManagerName.SPRITE_MANAGER_LEVEL_OBJECTS);
		cComp.setInstListener(instListener);
		
		cComp.setDestFlag(fController);
	}
	
	public virtual void castleInstFinished() {
		guiController.showMenuIconsNextFrame();
		UIGlobals.guiTouch = false;
	}
	
	public virtual void OnEnable() {
		castleInsted = false;
		gameObject.SetActiveRecursively(checkRace());
		updateEnabledState();
	}
	
	public virtual void setDestFlag(FlagController fController) {
		this.fController = fController;
	}
	
	private bool checkRace() {
		
		bool res = true;
		
		if(Race.NONE != raceShouldBeOpened) {
			int races = PlayerPrefs.GetInt(GameStateListener.RACES_DESTROYED_SAVE_KEY, GameStateListener.RACES_DESTRYOED_DEFAULT_VALUE);
			int race = (int)raceShouldBeOpened;
			// The saved value is a bit mask: with a mask of 5, a race value of 4 gives 5 & 4 = 4
			// and the icon shows, while a race value of 2 gives 0.
			res = (0 != (races & race));
		}
				
		return res;
	}
	
	private bool checkLevel() {
		return GameGlobals.getHeroLevel() >= heroLevelNeeded;
	}
}
