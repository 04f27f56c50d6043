/*
 * Fits a GUIText to the screen once at start. Its pixel offset scales by the width and height
 * ratios to 480×320. Its font switches to the FontInfo whose size is nearest the first font's size
 * times the larger ratio.
 */
using System;
using UnityEngine;

[Serializable]
public class GUITextScaler : MonoBehaviour {
	
	public FontInfo[] fonts;
	
	private static int BASE_FONT_INDEX;
	
	public virtual void Start() {
		Vector2 scaleSize =  new Vector2(Camera.main.pixelWidth / GUITextureScaler.BASE_SIZE.x, Camera.main.pixelHeight / GUITextureScaler.BASE_SIZE.y);
		float scale = Mathf.Max(scaleSize.x, scaleSize.y);
		
		if(guiText) {
			float newX = guiText.pixelOffset.x * scaleSize.x;
			float newY = guiText.pixelOffset.y * scaleSize.y;
			Vector2 offset = guiText.pixelOffset;
			offset.x = newX;
			offset.y = newY;
			guiText.pixelOffset = offset;
			
			int fontsCount = fonts.Length;
			if(fontsCount != 0) {
				// BASE_FONT_INDEX is never assigned, so it is 0. On a 960×640 screen scale is 2,
				// so a base size of 12 becomes 24, and sizes 12, 24, 36 pick index 1.
				float newSize = fonts[BASE_FONT_INDEX].size * scale;
				float diff = Mathf.Abs(newSize - fonts[BASE_FONT_INDEX].size);
				int newFontIndex = 0;
				
				for(int i = 1; i < fontsCount; i++) {
					float d = Mathf.Abs(newSize - fonts[i].size);
					if(MathUtils.realLs(d, diff)) {
						diff = d;
						newFontIndex = i;	
					}
				}
						
				guiText.font = fonts[newFontIndex].font;
				guiText.material = fonts[newFontIndex].material;
			} 
		}
	}
}
