/*
 * Static UI flags; while blockUI is set, blockable touchables ignore input.
 */
using UnityEngine;

public class UIGlobals {
	
	public static bool guiTouch;
	public static bool blockUI;
	
	public static void resetState()
	{
		guiTouch = false;
		blockUI = false;
	}
}
