/*
 * Base class for ability icons. Each icon tints itself bright or dark depending on whether
 * abilities are usable and the hero level reaches levelSieve. On a usable touch it starts the
 * shared cooldown, runs the subclass's performAction, then reports the touch to the GUIController
 * on its grandparent.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class AbilityButtonBase : GUITouchable
{
	public int levelSieve = 3;
	public float recoveryPeriod = 190;
	
	private ArrayList children = new ArrayList();
	private GUIController guiController;
	
	private static Color ENABLED_COLOR = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	private static Color DISABLED_COLOR = new Color(0.2f, 0.2f, 0.2f, 0.5f);
	
	public virtual void Awake() {
		useGUILayout = false;
		guiController = (GUIController)transform.parent.parent.GetComponent(typeof(GUIController));
		guiTexture.color = canUse() ? ENABLED_COLOR : DISABLED_COLOR;
	}
	
	public override void onUpdate() {
		guiTexture.color = canUse() ? ENABLED_COLOR : DISABLED_COLOR;
	}
	
	/// <summary>
	/// setIconTouched stops GUIController's LateUpdate from reading this same click as a tap
	/// outside the menu and closing it.
	/// </summary>
	public override void onTouch(Vector3 mouse) {
		if(!canUse()) return;
		GameGlobals.coolDownAbilities(recoveryPeriod);
		performAction();
		guiController.setIconTouched();
	}
	
	protected virtual void performAction() {
		
	}
	
	public virtual void OnEnable() {
		guiTexture.color = canUse() ? ENABLED_COLOR : DISABLED_COLOR;
	}
	
	private bool canUse() {
		bool can = GameGlobals.canUseAbilities();
		if(can) {
			can = GameGlobals.getHeroLevel() >= levelSieve;
		}
		return can;
	}
}
