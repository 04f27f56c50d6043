using System;
using UnityEngine;

[Serializable]
public class CameraPinchZoom : MonoBehaviour
{
	public static float ASPECT = 1.5f;
	public static float BASE_WIDTH = 480;
	private float delta;
	private readonly float zoomSpeed = 0.6f;
	private readonly float targetMoveSpeed = 4.0f;
	private float minCameraSize;
	private bool zooming;
	private Vector3 target = Vector3.zero;
	
	public virtual void Awake()
	{
		//init ASPECT & orth size
		ASPECT = camera.pixelWidth/camera.pixelHeight;
		// Half of BASE_WIDTH over the aspect ratio. At 1.5 the size is 160, so the view spans 480
		// world units across.
		camera.orthographicSize = .5f*BASE_WIDTH/ASPECT;
		
		var levelAttributes = LevelBounds.GetInstance();
		minCameraSize = levelAttributes.bounds.width * 0.25f / ASPECT;
	}
	
	public virtual void Update()
	{
		// if two touches, perform zoom and save touches and save distance in between them
		if (Input.touchCount == 2 && !UIGlobals.guiTouch && !UIGlobals.blockUI) {
			// get the touches
			var touchZero = Input.GetTouch(0);
			var touchOne = Input.GetTouch(1);
			
			// if one of the touches ended, can't zoom
			if (touchZero.phase != TouchPhase.Moved || touchOne.phase != TouchPhase.Moved) {
				zooming = false;
				return;
			}
			
			// detect that zooming just started, remember on what point
			if (!zooming) {
				var touchesCenter = (touchZero.position + touchOne.position) / 2;
				// The world point between the fingers is stored once when the pinch starts. The
				// camera then drifts toward it on each zoom-in frame.
				target = camera.ScreenToWorldPoint(new Vector3(touchesCenter.x, touchesCenter.y, 0));
				target.z = transform.position.z;
				zooming = true;
			}
			
			var curTouchDistFor2 = touchZero.position - touchOne.position;
			var prevTouchDistFor2 = (touchZero.position-touchZero.deltaPosition) - (touchOne.position-touchOne.deltaPosition);
			// Positive when the fingers move together, which zooms out by making the size larger.
			// The result is clamped to [min, 2*min].
			delta = prevTouchDistFor2.magnitude - curTouchDistFor2.magnitude;
	
			camera.orthographicSize = Mathf.Clamp(camera.orthographicSize+delta*zoomSpeed, minCameraSize, 2*minCameraSize);
	
			//if zooming in, shift camera towards target zoom point
			if (delta >= 0) return;
			
			transform.position = Vector3.Lerp(transform.position, target, Time.deltaTime * targetMoveSpeed);
		}
		else zooming = false;
	}
}
