/*
 * Pressing this button moves the first HelpMover found in the scene to the left.
 */
using UnityEngine;

public class ArrowLeft : GUIButton
{ 
	public override void performAction ()
	{
		HelpMover helpMover = (HelpMover)GameObject.FindObjectsOfType(typeof(HelpMover))[0];
		helpMover.goLeft();
	}
}
