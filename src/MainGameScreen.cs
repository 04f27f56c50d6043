using UnityEngine;

[System.Serializable]
public class MainGameScreen : MonoBehaviour {
	
	static string MAP_LEVEL_NAME = "Map";
	
	public MainGameScreen() {
	}
	
	// Update is called once per frame
	public virtual void Update() {
		// Any touch leaves the title screen; mouse input is not checked.
		if (0 < Input.touchCount) Application.LoadLevel(MAP_LEVEL_NAME);
	}
}
