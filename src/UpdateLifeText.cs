/*
 * Every frame, shows the lives left in this object's GUIText, if it has one.
 */
using UnityEngine;

public class UpdateLifeText : MonoBehaviour
{
	public virtual void Update () 
	{
		if (guiText)
		{
			guiText.text = "" + GameGlobals.getLifes();
		}
	}
}
