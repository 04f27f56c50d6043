/*
 * Press-and-release button: touch down swaps in activeTexture, and touch up restores
 * passiveTexture and calls performAction only if released over the button.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIButton : GUITouchable 
{
	public Texture2D passiveTexture;
	public Texture2D activeTexture;
	
	public virtual void Awake() {
		toSendUpDownEvents( true );
	}
	
	public override void onTouchDown() {
		if(guiTexture) guiTexture.texture = activeTexture;
	}
	
	public override void onTouchUp(bool onButton) {
		if(guiTexture) guiTexture.texture = passiveTexture;
		if(onButton) performAction();
	}
	
	public virtual void performAction() {

	}
}
