/*
 * Moves a background layer and an optional middle layer by a fraction of each camera displacement,
 * giving a parallax effect. Awake caches the level rectangle and the layer renderers.
 * CameraScrolling calls shiftBackground with the camera's movement, which runs shift once per
 * layer. After moving a layer, shift restores the old coordinate on any axis where the layer's
 * rendered edge would come inside the level bounds.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraBackgroundParallax : MonoBehaviour
{
	public Transform background;
	public Transform middle;
	/// <summary>
	/// The four factors are, in order: horizontal max, horizontal min, vertical max and vertical
	/// min. shiftBackground passes them to shift in that order.
	/// </summary>
	private static float[] PARALLAX_BACKGROUND = new float[]{ 0.6f, 0.2f, 0.4f, 0.2f };
	private static float[] PARALLAX_MIDDLE = new float[]{ 0.3f, 0.1f, 0.2f, 0.1f };
	private float minCameraSize;
	private Rect levelBounds;
	private Renderer backRenderer;
	private Renderer middleRenderer;
	
	public virtual void Awake()
	{
		var levelAttributes = LevelBounds.GetInstance();
		levelBounds = levelAttributes.bounds;
		// This uses the same formula as CameraPinchZoom, which keeps the camera size between this
		// value and twice it.
		minCameraSize = levelBounds.width * 0.25f / CameraPinchZoom.ASPECT;
		
		backRenderer = background.renderer;
		middleRenderer = (!middle ? null : middle.renderer);
	}
	
	public virtual void shiftBackground(Vector2 delta)
	{
		if (MathUtils.realEq(0, delta.x) && MathUtils.realEq(0, delta.y)) return;
		
		shift(background, backRenderer, delta, PARALLAX_BACKGROUND[0], PARALLAX_BACKGROUND[1], PARALLAX_BACKGROUND[2], PARALLAX_BACKGROUND[3]);
		shift(middle, middleRenderer, delta, PARALLAX_MIDDLE[0], PARALLAX_MIDDLE[1], PARALLAX_MIDDLE[2], PARALLAX_MIDDLE[3]);
	}
	
	private void shift(Transform trans, Renderer rend, Vector2 delta, float parallaxHMax, float parallaxHMin, float parallaxVMax, float parallaxVMin)
	{
		if (!trans) return;
		
		var oldBackPos = trans.position;
		// The lerp parameter 2 - size/min is 1 at the closest zoom and 0 at the widest, and
		// Mathf.Lerp clamps it. For example, a background at size 1.5*min gives t=0.5 and a factor
		// of 0.4, so a camera delta of 10 moves the layer by 4.
		var newx = trans.position.x + Mathf.Lerp(parallaxHMin, parallaxHMax, 2-camera.orthographicSize/minCameraSize)*delta.x;
		var p = trans.position;
		p.x = newx;
		trans.position = p;
		var newy = trans.position.y + Mathf.Lerp(parallaxVMin, parallaxVMax, 2-camera.orthographicSize/minCameraSize)*delta.y;
		p = trans.position;
		p.y = newy;
		trans.position = p;
		//check bounds
		var pos = rend.bounds.min;
		if (MathUtils.realGt(pos.x, levelBounds.xMin)) { p = trans.position; p.x = oldBackPos.x; trans.position = p; }
		if (MathUtils.realGt(pos.y, levelBounds.yMin)) { p = trans.position; p.y = oldBackPos.y; trans.position = p; }
		pos = rend.bounds.max;
		if (MathUtils.realLs(pos.x, levelBounds.xMax)) { p = trans.position; p.x = oldBackPos.x; trans.position = p; }
		if (MathUtils.realLs(pos.y, levelBounds.yMax)) { p = trans.position; p.y = oldBackPos.y; trans.position = p; }
	}
}
