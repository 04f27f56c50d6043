/*
 * A pause toggle driven by a tap or the Escape key. Pausing stores the time scale, sets it to
 * zero, blocks the other UI, shows the menu and swaps the icon. Resuming restores each of these.
 */
using UnityEngine;

public class PauseIconController : GUITouchable 
{
	private static float STOP_TIME_SPEED = 0;
	
	public Texture2D playTexture;
	public Texture2D pauseTexture;
	public GameObject MenuParent;
	
	private bool isPaused = false;
	private float oldTimeScale = 1f;
	
	public virtual void Start () 
	{
		useGUILayout = false;
		guiTexture.texture = pauseTexture;
	}
	
	public override void onUpdate ()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			changePauseState();
		}
	}
	
	public override void onTouch(Vector3 mouse) 
    {
		changePauseState();
    }
	
	private void changePauseState()
	{
		isPaused = !isPaused;
		UIGlobals.blockUI = isPaused;
		if (isPaused)
		{
			// The old scale is saved so that a game running at double speed resumes at 2, not 1.
			oldTimeScale = Time.timeScale;
			guiTexture.texture = playTexture;
			Time.timeScale = STOP_TIME_SPEED;
			MenuParent.SetActiveRecursively(true);
		}
		else
		{
			guiTexture.texture = pauseTexture;
			Time.timeScale = oldTimeScale;
			MenuParent.SetActiveRecursively(false);
		}
	}
}
