/*
 * Shows a series of help objects while the game is paused. Start pauses time, blocks the UI and
 * shows the first object. Each mouse release hides the current object and shows the next one.
 * After the last, the saved time scale is restored, the UI is unblocked and this object
 * deactivates itself.
 */
using UnityEngine;

[System.Serializable]
public class InteractiveHelp : MonoBehaviour {
	private static float STOP_TIME_SPEED = 0.0f;
	
	public GameObject[] helpTextures;
	
	bool isPaused;
	float oldTimeScale;
	int curInd;
	
	public InteractiveHelp() {
		oldTimeScale = 1.0f;
	}
		
	public virtual void Start() {
		invertPauseState();
	
		if (helpTextures.Length != 0) helpTextures[0].active = true;
	}
	
	// Update is called once per frame
	public virtual void Update() {
		if (Input.GetMouseButtonUp(0)) {
  			helpTextures[curInd++].active = false;
			if (helpTextures.Length == curInd) {
				invertPauseState();
			
				gameObject.active = false; 
			} else
				helpTextures[curInd].active = true;
		}
	}

	/// <summary>
	/// Calls must come in pairs, because the time scale saved when pausing is what the next call
	/// restores.
	/// </summary>
	private void invertPauseState() {
		isPaused = !isPaused;
		UIGlobals.blockUI = isPaused;
		
		if (isPaused) {
			oldTimeScale = Time.timeScale;
			Time.timeScale = STOP_TIME_SPEED;						
		} else
			Time.timeScale = oldTimeScale;
	}
}
