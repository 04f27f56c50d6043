/*
 * Pressing this button loads the scene named by helpLevelName.
 */
using UnityEngine;

public class HelpIconController : GUIButton
{
	public string helpLevelName = "Help";
	
	public override void performAction ()
	{
		Application.LoadLevel(helpLevelName);
	}
}
