// Stand-in for the sprite-batching renderer's UVAnimation: the UV corner of each frame of a clip.
using UnityEngine;

public class UVAnimation
{
	public string name;
	public int loopCycles;
	public bool loopReverse;
	public float framerate;
	public Vector2[] frames = new Vector2[0];

	/// <summary>Frame index i is cell (i mod columns, i div columns) of a grid laid right and down from textureOffset.</summary>
	public Vector2[] BuildUVAnimFromInd(SpriteAnimationPrepared anim)
	{
		frames = new Vector2[anim.frames.Length];
		for (int i = 0; i < frames.Length; i++)
		{
			int cell = anim.frames[i];
			frames[i] = new Vector2(anim.textureOffset.x + (cell % anim.columns) * anim.widthHeightSprite.x,
				anim.textureOffset.y - (cell / anim.columns) * anim.widthHeightSprite.y);
		}
		framerate = anim.fps;
		return frames;
	}
}
