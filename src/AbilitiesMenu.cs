/*
 * Touching this icon opens the ability submenu through the GUIController on the parent object, and
 * marks the touch as handled.
 */
using System;
using UnityEngine;

[Serializable]
public class AbilitiesMenu : GUITouchable
{
	private GUIController guiController;
	
	public virtual void Awake() {
		useGUILayout = false;
		guiController = (GUIController)transform.parent.GetComponent(typeof(GUIController));
	}
	
	public override void onTouch(Vector3 mouse) {
		guiController.showAbilities();
		guiController.setIconTouched();
	}
}
