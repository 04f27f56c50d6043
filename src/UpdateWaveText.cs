/*
 * Every frame, shows the current wave and the total as text, for example "Wave 3/10".
 */
using UnityEngine;

public class UpdateWaveText : MonoBehaviour
{
	public virtual void Update () 
	{
		if (guiText)
		{
			guiText.text = "Wave " + GameGlobals.getCurWaveNum()  + "/" + GameGlobals.getWavesAmount();
		}
	}
}
