/*
 * Switches the HUD between the main state, with only the abilities icon, and one open submenu of
 * tower or ability icons. A submenu closes after a delayed request from showMenuIconsNextFrame. It
 * also closes when a mouse press lands in a frame where no icon called setIconTouched.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIController : MonoBehaviour
{
	public GameObject abilitiesIcon;
	public GameObject towerIconsParent;
	public GameObject abilityIconsParent;
	
	private bool menusActive = true;
	private bool iconTouched = false;
	private bool showMenuOnNextFrame = false;
	
	private static float SHOW_MENU_DELAY = 0.20f;
	private float showMenuTime = 0.0f;

	public virtual void LateUpdate () {
		if(showMenuOnNextFrame && Time.time > showMenuTime ) {
			showMenuIcons();
			showMenuOnNextFrame = false;
		}

		// iconTouched is cleared every LateUpdate, so icons must call setIconTouched in the same
		// frame as the press, before this check runs.
		if(Input.GetMouseButtonDown(0) && !iconTouched && !menusActive) showMenuIcons();
		iconTouched = false;
	}
	
	public virtual void showTowers(FlagController fController) {	
		towerIconsParent.SetActiveRecursively(true);

		
		foreach(Transform castleIcon in towerIconsParent.transform) {
			CastleIconController castleController = (CastleIconController)castleIcon.GetComponent(typeof(CastleIconController));
			// Every castle icon gets this flag, so whichever icon is touched builds toward it.
			if(castleController) castleController.setDestFlag(fController);
		}
		
		abilitiesIcon.active = false;
		menusActive = false;
	}
	
	public virtual void showAbilities() {
		abilityIconsParent.SetActiveRecursively(true);
		abilitiesIcon.active = false;
		menusActive = false;
	}
	
	private void showMenuIcons() {
		towerIconsParent.SetActiveRecursively(false);
		abilityIconsParent.SetActiveRecursively(false);
		abilitiesIcon.active = true;
		
		menusActive = true;
	}
	
	public virtual void showMenuIconsNextFrame() {
		showMenuOnNextFrame = true;
		showMenuTime = Time.time + SHOW_MENU_DELAY;
	}
	
	public virtual void setIconTouched() {
		iconTouched = true;
	}
}
