/*
 * The sell button: tapping it calls onSell on the CastleController of the parent transform, found
 * in Start.
 */
using UnityEngine;
using System;

[Serializable]
public class SellCastle : GUITouchable {

	private CastleController castleController;

	public virtual void Start () {
		castleController = (CastleController) transform.parent.GetComponent (typeof(CastleController));
	}

	public override void onTouch (Vector3 mouse) {	
		castleController.onSell ();
	}
}
