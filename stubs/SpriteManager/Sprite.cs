// Stand-in for the sprite-batching renderer's Sprite: one quad of a LinkedSpriteManager, kept as state.
using UnityEngine;

public class Sprite
{
	public GameObject client;
	public float width, height;
	public Vector3 offset;
	public Rect pixelRect;
	public Vector2 lowerLeftUV, uvDimensions;
	public bool hidden;
	public int drawLayer;
	public Color color = Color.white;
	public UVAnimation animation;

	public void SetDrawLayer(int layer) { drawLayer = layer; }

	public void SetColor(Color c) { color = c; }

	public void PlayAnim(UVAnimation anim) { animation = anim; }
}
