/*
 * Toggles or sets obj's active flag; with showOnce set, wasShown latches the first time obj is
 * seen active, and from then on obj can only be turned off.
 */
using UnityEngine;

[System.Serializable]
public class ShowHideGUITexture : MonoBehaviour {
	public GameObject obj;
	public bool showOnce;

	bool wasShown;
	
	public virtual void changeState() {
		if (null != obj)
			obj.active = !obj.active && !(showOnce && wasShown);
		
		renewShownState();
	}

	public virtual void setState(bool state) {
		if (null != obj)
			obj.active = state && !(showOnce && wasShown);
		
		renewShownState();
	}

	private void renewShownState() {
		if (null != obj && obj.active)
			wasShown = true;
	}
}
