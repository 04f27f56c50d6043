/*
 * Every frame, shows the current experience in this object's GUIText, if it has one.
 */
using UnityEngine;

public class UpdateExpText : MonoBehaviour
{
	public virtual void Update () 
	{
		if (guiText)
		{
			guiText.text = "" + GameGlobals.getExp();
		}
	}
}
