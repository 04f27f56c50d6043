/*
 * Pressing this button loads the Achievements scene.
 */
using UnityEngine;

public class OpenFeintIconController : GUIButton
{
	private static string ACHIEVEMENTS_LEVEL = "Achievements";
	
	public override void performAction ()
	{
		Application.LoadLevel(ACHIEVEMENTS_LEVEL);	
	}
}
