/*
 * Gets the GUIController from its parent in Awake; its tap handler does nothing.
 */
using UnityEngine;

public class TowersMenu : GUITouchable 
{
    private GUIController guiController;
	
	public virtual void Awake()
	{
		useGUILayout = false;
		guiController = (GUIController)transform.parent.GetComponent(typeof(GUIController));
	}
	
	public override void onTouch(Vector3 mouse)
	{
	}
}
