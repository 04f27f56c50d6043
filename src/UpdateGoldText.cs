/*
 * Every frame, shows the current gold in this object's GUIText, if it has one.
 */
using UnityEngine;

public class UpdateGoldText : MonoBehaviour
{
	public virtual void Update () 
	{
		if (guiText)
		{
			guiText.text = "" + GameGlobals.getGold();
		}
	}
}
