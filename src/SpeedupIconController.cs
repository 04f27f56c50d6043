/*
 * A tap toggles between double speed and normal speed. While sped up, the icon shows
 * normalTexture, and speedupTexture otherwise.
 */
using UnityEngine;

public class SpeedupIconController : GUITouchable 
{
	private static float FAST_TIME_SPEED = 2;
	private static float NORMAL_TIME_SPEED = 1;
	
	public Texture2D normalTexture;
	public Texture2D speedupTexture;
	
	private bool isSpeedup = false;
	
	public virtual void Start() 
	{
		useGUILayout = false;
		guiTexture.texture = speedupTexture;
	}
	
	public override void onTouch(Vector3 mouse) 
    {
		isSpeedup = !isSpeedup;
		guiTexture.texture = isSpeedup ? normalTexture : speedupTexture;
		Time.timeScale = isSpeedup ? FAST_TIME_SPEED : NORMAL_TIME_SPEED;
    }
}
