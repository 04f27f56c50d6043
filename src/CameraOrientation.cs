/*
 * Makes the screen follow the device between the two landscape orientations and keeps the
 * OpenFeint dashboard oriented to match. Awake turns off keyboard autorotation, so rotation
 * happens only through Update.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraOrientation : MonoBehaviour
{
	private DeviceOrientation lastOrientation;
	
	public CameraOrientation()
	{
		lastOrientation = DeviceOrientation.LandscapeLeft;
	}
	
	public virtual void Awake()
	{
		OpenFeint.SetDashboardOrientation(DeviceOrientation.LandscapeLeft);
		iPhoneKeyboard.autorotateToPortrait = false;
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		iPhoneKeyboard.autorotateToLandscapeLeft = false;
		iPhoneKeyboard.autorotateToLandscapeRight = false;
	}
	
	public virtual void Update()
	{
		if (Input.deviceOrientation != lastOrientation)
		{
			// The device orientation is recorded for every change. Only the two landscape values
			// rotate the screen, and portrait or face-up values leave it as it is.
			switch (Input.deviceOrientation)
			{
			case DeviceOrientation.LandscapeLeft:
				Screen.orientation = ScreenOrientation.LandscapeLeft;
				OpenFeint.SetDashboardOrientation(Input.deviceOrientation);
				break;
			case DeviceOrientation.LandscapeRight:
				Screen.orientation = ScreenOrientation.LandscapeRight;
				OpenFeint.SetDashboardOrientation(Input.deviceOrientation);
				break;
			}
			lastOrientation = Input.deviceOrientation;
		}
	}
}
