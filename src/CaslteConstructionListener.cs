/*
 * Passes the construction-finished callback on to the CastleIconController that built the castle,
 * through its castleInstFinished method.
 */
using UnityEngine;
using System;

[Serializable]
public class CaslteConstructionListener : CastleInstListener {
	private CastleIconController cController;
	
	public CaslteConstructionListener(CastleIconController cController) {
		this.cController = cController;
	}
	
	public override void onInstFinish() {
		cController.castleInstFinished();
	}
}
