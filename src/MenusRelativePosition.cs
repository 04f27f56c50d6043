/*
 * Scales the GUITexture inset by screen height over 320, then centres the scaled 480x320 layout.
 * On a 1024x640 screen the ratio is 2, so x is doubled and shifted right by 32.
 */
using UnityEngine;

public class MenusRelativePosition : MonoBehaviour 
{	
	public static Vector2 BASE_SIZE = new Vector2(480, 320);
	
    public virtual void Awake () 
	{
		var scrSize = new Vector2(Camera.main.pixelWidth, Camera.main.pixelHeight);
		var ratio = scrSize.y / BASE_SIZE.y;
		var pos = new Vector2(guiTexture.pixelInset.x, guiTexture.pixelInset.y);
		pos *= ratio;
		pos +=  0.5f * (scrSize - BASE_SIZE * ratio); 
		Rect inset = guiTexture.pixelInset;
		inset.x = pos.x;
		inset.y = pos.y;
		inset.width *= ratio;
		inset.height *= ratio;
		guiTexture.pixelInset = inset;
    }
}
