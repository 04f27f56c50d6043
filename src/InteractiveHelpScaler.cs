/*
 * Scales the GUITexture's pixel inset from a 480x320 layout to the main camera's size. Height uses
 * the horizontal ratio, so at 960x480 a 100x50 inset becomes 200x100.
 */
using UnityEngine;

public class InteractiveHelpScaler : MonoBehaviour {
	
	private static Vector2 BASE_SIZE = new Vector2(480, 320);
	
	public virtual void Start () {
		if (!guiTexture){
			Debug.Log("InteractiveHelpScaler not on the GUITexture.");
			return;
		}
				
		var ratio = new Vector2(1f * Camera.main.pixelWidth / BASE_SIZE.x, 
			1f * Camera.main.pixelHeight / BASE_SIZE.y);
		Rect inset = guiTexture.pixelInset;
		inset.x = inset.x * ratio.x;
		inset.y = inset.y * ratio.y;
		inset.width = inset.width * ratio.x;
		inset.height = inset.height * ratio.x;
		guiTexture.pixelInset = inset;
	}
}
