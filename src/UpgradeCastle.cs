/*
 * The upgrade button: tapping it calls onUpgrade on the parent CastleBase. Its tint follows
 * canUpgrade in Start and on every onUpdate. The ShowHideTooltip object is shown when the camp
 * level blocks upgrading. CastleController calls hideTooltip when the icons close or the tower is
 * sold.
 */
using UnityEngine;
using System;

[Serializable]
public class UpgradeCastle : GUITouchable {

	private static Color ENABLED_COLOR = new Color (0.5f, 0.5f, 0.5f, 0.5f);
	private static Color DISABLED_COLOR = new Color (0.2f, 0.2f, 0.2f, 0.5f);

	private static String TOOLTIP_GO_NAME = "ShowHideTooltip";

	private CastleBase castleController;
	private ShowHideGUITexture tooltipController;

	public virtual void Start() {		
		castleController = (CastleBase) transform.parent.GetComponent (typeof(CastleBase));
		updateEnabledState ();
		setUpTooltip ();
	}

	public override void onTouch (Vector3 mouse) {
		castleController.onUpgrade();
	}

	public override void onUpdate () {
		updateEnabledState ();
	}

	private void updateEnabledState () {
		guiTexture.color = castleController.canUpgrade () ? ENABLED_COLOR : DISABLED_COLOR;
	}

	private void setUpTooltip () {
		GameObject tooltip = GameObject.Find (TOOLTIP_GO_NAME);
		if (null != tooltip) {
			tooltipController = (ShowHideGUITexture) tooltip.GetComponent(typeof(ShowHideGUITexture));
			tooltipController.setState (!castleController.campLevelIsOkToUpgrade());
		}
	}

	public virtual void hideTooltip () {
		if (null != tooltipController) {
			tooltipController.setState (false);
		}
	}
}
