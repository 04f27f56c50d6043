/*
 * Loads the Map scene on a tap or on Escape. Taps within two seconds of Awake are ignored, but
 * Escape is not.
 */
using UnityEngine;

public class ReturnButton : GUIButton
{
	private static string MAP_LEVEL_NAME = "Map";
	private static float TIME_CLICK_SIEVE = 2;//preventing user from multiple clicking
	
	private float begTime;
	
	public override void Awake()
	{
		base.Awake();
		// Time.time advances with the time scale, so at zero the two-second window would never
		// end.
		Time.timeScale = 1f;
		begTime = Time.time;
	}
	
	public override void onUpdate()
	{ 
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			returnAction();
		}
	}
	
	public override void performAction ()
	{
		if (TIME_CLICK_SIEVE >= Time.time - begTime)
		{
			return; // preventing from multiple clicking
		}
		returnAction();
	}
	
	private void returnAction ()
	{
		Application.LoadLevel(MAP_LEVEL_NAME);
	}
}
