/*
 * Loads the scene named levelName one frame after Start, optionally first resetting the time scale
 * and the static state of the game's global managers, so the new scene starts from a fresh state.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SceneLoader : MonoBehaviour {
	
	public string levelName;
	public bool reinitAll;
	
	public SceneLoader() {
		reinitAll = true;
	}
	
	// Use this for initialization
    public virtual IEnumerator Start() {
		// Yielding once puts off the reset and the load until the next frame.
		yield return null;
		if (reinitAll) resetGlobals();
        Application.LoadLevel(levelName);
    }
	
	private void resetGlobals() {
		Time.timeScale = 1.0f;
		
		JupiterStone.resetState();
		EnemiesManager.resetState();
		LevelBounds.resetState();
		GameGlobals.resetState();
		UIGlobals.resetState();
		Waypoint.resetIdsCounter();
		
		RomanNumbersInfo.setInited(false);
		BulletsPool.resetState();
	}
}
