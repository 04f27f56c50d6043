/*
 * Once at start, picks the FontInfo whose size is closest to the first entry's size times the
 * larger of the width and height ratios to 480×320. Unlike GUITextScaler, it leaves pixelOffset
 * unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class GUITextSimpleScaler : MonoBehaviour {
	
	public FontInfo[] fonts;
	
	private static int BASE_FONT_INDEX;
	
	public virtual void Start() {
		Vector2 scaleSize =  new Vector2(Camera.main.pixelWidth / GUITextureScaler.BASE_SIZE.x, Camera.main.pixelHeight / GUITextureScaler.BASE_SIZE.y);
		float scale = Mathf.Max(scaleSize.x, scaleSize.y);
		
		if(guiText) {
			int fontsCount = fonts.Length;
			// An empty fonts array leaves the GUIText's font and material unchanged.
			if(fontsCount != 0) {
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
