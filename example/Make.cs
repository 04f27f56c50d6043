// The player's shorthand for building scene objects and prefabs, as a scene file would hold them.
using UnityEngine;

public static class Make
{
	public static GameObject obj(string name, Transform parent, float x, float y, float z)
	{
		return place(new GameObject(name), parent, x, y, z);
	}

	/// <summary>An object of a prefab: outside the scene until Instantiate clones it in.</summary>
	public static GameObject prefab(string name, Transform parent, float x, float y, float z)
	{
		return place(Engine.prefab(name), parent, x, y, z);
	}

	private static GameObject place(GameObject go, Transform parent, float x, float y, float z)
	{
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	public static Camera camera(string name)
	{
		GameObject go = obj(name, null, 0, 0, -10);
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	/// <summary>A GUITexture at pixel rect (x, y, w, h) of the 480x320 layout.</summary>
	public static GUITexture texture(GameObject go, string texture, float x, float y, float w, float h)
	{
		GUITexture t = go.AddComponent<GUITexture>();
		t.texture = new Texture2D(texture);
		t.pixelInset = new Rect(x, y, w, h);
		return t;
	}

	public static GUIText text(GameObject go, string text, float x, float y)
	{
		GUIText t = go.AddComponent<GUIText>();
		t.text = text;
		t.pixelOffset = new Vector2(x, y);
		return t;
	}

	/// <summary>The same texture at twice the size and more, as GUITextScaler picks from.</summary>
	public static FontInfo[] fonts(string name)
	{
		int[] sizes = { 12, 18, 24, 36 };
		FontInfo[] f = new FontInfo[sizes.Length];
		for (int i = 0; i < sizes.Length; i++) f[i] = new FontInfo { font = new Font(name + " " + sizes[i]), material = new Material(name + " " + sizes[i]), size = sizes[i] };
		return f;
	}

	/// <summary>A GUITexture that keeps the 480x320 layout on other screens.</summary>
	public static GUITexture scaledTexture(GameObject go, string texture, float x, float y, float w, float h)
	{
		go.AddComponent<GUITextureScaler>();
		return Make.texture(go, texture, x, y, w, h);
	}

	public static GUIText scaledText(GameObject go, string text, float x, float y)
	{
		go.AddComponent<GUITextScaler>().fonts = fonts("hud font");
		return Make.text(go, text, x, y);
	}

	public static T button<T>(GameObject go, string image, float x, float y, float w, float h) where T : GUIButton
	{
		texture(go, image, x, y, w, h);
		T b = go.AddComponent<T>();
		b.passiveTexture = go.guiTexture.texture;
		b.activeTexture = new Texture2D(image + " pressed");
		return b;
	}

	public static Renderer renderer(GameObject go, string material)
	{
		Renderer r = go.AddComponent<MeshRenderer>();
		r.material = new Material(material);
		return r;
	}

	public static Material[] materials(params string[] names)
	{
		Material[] m = new Material[names.Length];
		for (int i = 0; i < names.Length; i++) m[i] = new Material(names[i]);
		return m;
	}

	public static Texture2D[] textures(string prefix, int count)
	{
		Texture2D[] t = new Texture2D[count];
		for (int i = 0; i < count; i++) t[i] = new Texture2D(prefix + " " + (i + 1));
		return t;
	}

	public static AudioClip clip(string name) { return new AudioClip(name); }

	public static BoxCollider box(GameObject go, float w, float h, float d)
	{
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = new Vector3(w, h, d);
		return b;
	}

	/// <summary>A sprite of a named region of a sheet; manager is null for the scene's managers by name.</summary>
	public static SpriteInfo sprite(string sheet, GameObject manager, SpriteManagerName byName, string region, float px, float py, float pw, float ph, float w, float h)
	{
		SpriteInfo s = new SpriteInfo();
		s.spriteManagerObject = manager;
		s.spriteManagerName = byName;
		s.leftBottomPx = new Vector2(px, py);
		s.widthHeightPx = new Vector2(pw, ph);
		s.worldSize = new Vector2(w, h);
		ScreenPrinter.regions[sheet + "@" + px + "," + py] = region;
		return s;
	}
}
