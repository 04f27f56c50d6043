// Stand-in for the sprite-batching renderer (LinkedSpriteManager): it draws nothing, but keeps each
// sprite's state so that the host can list what would be drawn.
using System.Collections.Generic;
using UnityEngine;

public class LinkedSpriteManager : MonoBehaviour
{
	/// <summary>Pixel size of the sheet that the UV coordinates refer to.</summary>
	public Vector2 textureSize = new Vector2(1024, 1024);

	public readonly List<Sprite> sprites = new List<Sprite>();

	public Sprite AddSprite(GameObject client, float width, float height, int leftPixelX, int bottomPixelY, int pixelWidth, int pixelHeight, bool billboarded)
	{
		return AddSprite(client, width, height, leftPixelX, bottomPixelY, pixelWidth, pixelHeight, billboarded, Vector3.zero);
	}

	public Sprite AddSprite(GameObject client, float width, float height, int leftPixelX, int bottomPixelY, int pixelWidth, int pixelHeight, bool billboarded, Vector3 offset)
	{
		Sprite s = new Sprite();
		s.client = client;
		s.width = width;
		s.height = height;
		s.offset = offset;
		s.pixelRect = new Rect(leftPixelX, bottomPixelY, pixelWidth, pixelHeight);
		s.lowerLeftUV = PixelCoordToUVCoord(new Vector2(leftPixelX, bottomPixelY));
		s.uvDimensions = PixelSpaceToUVSpace(new Vector2(pixelWidth, pixelHeight));
		sprites.Add(s);
		return s;
	}

	public void RemoveSprite(Sprite sprite) { sprites.Remove(sprite); }

	public void HideSprite(Sprite sprite) { sprite.hidden = true; }

	public void ShowSprite(Sprite sprite) { sprite.hidden = false; }

	/// <summary>Puts front right after behind in the drawing order.</summary>
	public void MoveInfrontOf(Sprite front, Sprite behind)
	{
		if (!sprites.Contains(front) || !sprites.Contains(behind)) return;
		sprites.Remove(front);
		sprites.Insert(sprites.IndexOf(behind) + 1, front);
	}

	public void SortDrawingOrder() { sprites.Sort((a, b) => a.drawLayer.CompareTo(b.drawLayer)); }

	public Vector2 PixelCoordToUVCoord(Vector2 xy) { return new Vector2(xy.x / textureSize.x, 1 - xy.y / textureSize.y); }

	public Vector2 PixelSpaceToUVSpace(Vector2 xy) { return new Vector2(xy.x / textureSize.x, xy.y / textureSize.y); }
}
