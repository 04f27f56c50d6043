/*
 * Resumes by calling the pause icon's onTouch, which toggles pause. It stays clickable while the
 * UI is blocked.
 */
using UnityEngine;

public class ResumeButton : GUIButton
{
	public GameObject pauseIcon;
	
	public virtual void Start ()
	{
		useGUILayout = false;
		setBlockable(false);
	}
	
	public override void performAction ()
	{
		PauseIconController pauseIconController = (PauseIconController)pauseIcon.GetComponent(typeof(PauseIconController));
		pauseIconController.onTouch(Vector3.zero);
	}
}
