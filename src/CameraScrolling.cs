/*
 * Turns a one-finger drag into camera movement inside the level bounds. Update converts the
 * finger's screen delta into a world-space offset each frame. LateUpdate clamps the resulting
 * position so the view stays within the level and passes the actual displacement to the parallax
 * component, if one is attached.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraScrolling : MonoBehaviour
{
	public CameraScrolling()
	{
		scrollOffset = Vector3.zero;
	}
	
	LevelBounds levelAttributes;
	Rect levelBounds;
	private Vector3 scrollOffset;
	private CameraBackgroundParallax parallax;
	
	public virtual void Awake()
	{
		UIGlobals.resetState();
		
		levelAttributes = LevelBounds.GetInstance();
		levelBounds = levelAttributes.bounds;
		parallax = (CameraBackgroundParallax)GetComponent(typeof(CameraBackgroundParallax));
	}
	
	public virtual void Update()
	{
		// The offset is cleared every frame, so the camera stops as soon as the drag stops or a
		// GUI touch takes over.
		scrollOffset = Vector3.zero;
		
		if (Input.touchCount != 1 || UIGlobals.guiTouch || UIGlobals.blockUI) {
			return;
		}
		
		var touch = Input.GetTouch(0);
		if (TouchPhase.Moved == touch.phase) {
			// Subtracting the world point of the screen origin turns the pixel delta into a
			// world-space length. Negating it makes the scene follow the finger.
			var pos = camera.ScreenToWorldPoint(new Vector3(touch.deltaPosition.x, touch.deltaPosition.y, 0));
			var worldOrigin = camera.ScreenToWorldPoint(new Vector3(0, 0, 0));
			scrollOffset.x = -pos.x + worldOrigin.x;
			scrollOffset.y = -pos.y + worldOrigin.y;
		}
	}
	
	public virtual void LateUpdate()
	{
		var position = ComputePosition();
		// The displacement is taken after clamping, so background layers move only as far as the
		// camera really does.
		if (parallax && (!MathUtils.realEq(0, scrollOffset.x) || !MathUtils.realEq(0, scrollOffset.y))) parallax.shiftBackground(position - transform.position);
		transform.position = position;
	}
	
	/// <summary>
	/// Moves the transform temporarily so that ViewportToWorldPoint reports the edges for the
	/// candidate position. It first pulls back a right or top edge that lies past the maximum (for
	/// example, xMax 100 with the view's right edge at 105 gives a correction of -5). It then
	/// pushes forward a left or bottom edge that lies before the minimum, so the minimum wins when
	/// the view is larger than the level. The original position is restored, and the caller assigns
	/// the result.
	/// </summary>
	private Vector3 ComputePosition()
	{
		var newPosition = transform.position + scrollOffset;
		var correction = new Vector3();
			//вычисляем новую позицию лево, низ обзора камеры в координатах сцены
		var prevPosition = transform.position;
		
		transform.position = newPosition;
		
		var viewRightTop = camera.ViewportToWorldPoint(new Vector3(1.0f, 1.0f, 0));

		correction.x = Mathf.Min(levelBounds.xMax - viewRightTop.x, 0f);
		correction.y = Mathf.Min(levelBounds.yMax - viewRightTop.y, 0f);
		
		newPosition = newPosition + correction;

		transform.position = newPosition;

		var viewLeftBottom = camera.ViewportToWorldPoint(new Vector3(0.0f, 0.0f, 0));
		correction.x = Mathf.Max(levelBounds.xMin - viewLeftBottom.x, 0f);
		correction.y = Mathf.Max(levelBounds.yMin - viewLeftBottom.y, 0f);

		newPosition = newPosition + correction;
		
		transform.position = prevPosition;
		return newPosition;
	}
}
