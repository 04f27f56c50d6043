/*
 * Restarts the current scene through a blank loader scene. The button's grandparent is kept alive
 * across the load. Once the blank scene loads, it passes the saved scene name to the camera's
 * SceneLoader and destroys itself.
 */
using UnityEngine;

public class ReplayButton : GUIButton
{
	private static string LEVEL_LOADER_SCENE = "Blank";
	
	private string level;
	
	public virtual void Start () 
	{
		useGUILayout = false;
		// Stays usable while the pause menu blocks the UI.
		setBlockable(false);
	}
	
	public override void performAction ()
	{
		GameObject.DontDestroyOnLoad(transform.parent.parent);
		level = Application.loadedLevelName;
		Application.LoadLevel(LEVEL_LOADER_SCENE);
	}
	
	public virtual void OnLevelWasLoaded ()
	{
		if (LEVEL_LOADER_SCENE == Application.loadedLevelName)
		{
			var sceneLoader = (SceneLoader)Camera.main.GetComponent(typeof(SceneLoader));
			sceneLoader.levelName = level;
			GameObject.Destroy(transform.parent.parent.gameObject);
		}
	}
}
