/*
 * Button that loads the "Map" scene when released over it, with blocking turned off.
 */
using System;
using UnityEngine;

[Serializable]
public class ExitButton : GUIButton
{	
	private static string MAP_LEVEL = "Map";
	
	public virtual void Start() {
		useGUILayout = false;
		setBlockable(false);
	}
	
	public override void performAction() {
		Application.LoadLevel(MAP_LEVEL);
	}
}
