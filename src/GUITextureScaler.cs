/*
 * Once at start, scales a GUITexture's pixelInset position and size by the screen height over 320
 * only, so the texture keeps its shape. On a 960×640 screen an inset of (10, 10, 32, 32) becomes
 * (20, 20, 64, 64).
 */
using System;
using UnityEngine;

[Serializable]
public class GUITextureScaler : MonoBehaviour {
	
	public static Vector2 BASE_SIZE = new Vector2(480, 320);
	
	public virtual void Start() {
		Vector2 newScale = new Vector2(Camera.main.pixelWidth / BASE_SIZE.x, Camera.main.pixelHeight / BASE_SIZE.y);
		
		if(guiTexture) {
			float newX = guiTexture.pixelInset.x * newScale.y;
			float newY = guiTexture.pixelInset.y * newScale.y;
			float newWidth = guiTexture.pixelInset.width * newScale.y;
			float newHeight = guiTexture.pixelInset.height * newScale.y;
			
			Rect inset = guiTexture.pixelInset;
			inset.x = newX;
			inset.y = newY;
			inset.width = newWidth;
			inset.height = newHeight;
			guiTexture.pixelInset = inset;
		}
	}
}
