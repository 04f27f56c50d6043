/*
 * Pressing this button loads the scene named by creditsLevelName.
 */
using UnityEngine;

public class CreditsIconController : GUIButton
{
	public string creditsLevelName = "Credits";
	
	public override void performAction ()
	{
		Application.LoadLevel(creditsLevelName);
	}
}
