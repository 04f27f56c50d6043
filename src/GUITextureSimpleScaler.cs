/*
 * Like GUITextureScaler, but only width and height are multiplied by the screen height over 320
 * and the inset's x and y stay put. A 32×32 inset becomes 48×48 on a screen 480 pixels high.
 */
using System;
using UnityEngine;

[Serializable]
public class GUITextureSimpleScaler : MonoBehaviour {
	
	public static Vector2 BASE_SIZE = new Vector2(480, 320);
	
	public virtual void Start() {
		Vector2 newScale = new Vector2(Camera.main.pixelWidth / BASE_SIZE.x, Camera.main.pixelHeight / BASE_SIZE.y);
		
		if(guiTexture) {
			float newWidth = guiTexture.pixelInset.width * newScale.y;
			float newHeight = guiTexture.pixelInset.height * newScale.y;
			
			Rect inset = guiTexture.pixelInset;
			inset.width = newWidth;
			inset.height = newHeight;
			guiTexture.pixelInset = inset;
		}
	}
}
