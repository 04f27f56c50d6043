// The player's view of the screen: what `show` and `gizmos` print, in screen pixels.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class ScreenPrinter
{
	/// <summary>Names of the regions of the placeholder sprite sheets, by manager and pixel corner.</summary>
	public static readonly Dictionary<string, string> regions = new Dictionary<string, string>();

	/// <summary>
	/// The "0.#" format keeps at most one decimal and drops a trailing zero: 2.50 prints as "2.5"
	/// and 3 prints as "3".
	/// </summary>
	private static string f(float v) { return v.ToString("0.#", CultureInfo.InvariantCulture); }

	private static string at(Vector2 p) { return "(" + f(p.x) + ", " + f(p.y) + ")"; }

	public static void show()
	{
		Engine.write("screen: " + Application.loadedLevelName + " time " + f(Time.time) + " timeScale " + f(Time.timeScale));
		Camera cam = Camera.main;
		// Labels are cleared before the OnGUI calls so that only labels from this pass are printed
		// at the end.
		Engine.labels.Clear();
		foreach (GameObject go in Engine.sceneObjects())
		{
			if (!go.active) continue;
			// Each component is printed by the first kind it matches. A LinkedSpriteManager is
			// caught earlier in the chain, so it never gets OnGUI here.
			foreach (Component c in go.GetComponents(typeof(Component)))
			{
				if (c is GUITexture)
				{
					GUITexture t = (GUITexture)c;
					Engine.write("texture " + go.name + " \"" + (t.texture ? t.texture.name : "") + "\" " + t.screenRect + " " + t.color);
				}
				else if (c is GUIText)
				{
					GUIText t = (GUIText)c;
					Engine.write("text " + go.name + " \"" + t.text + "\" at " + at(t.screenPosition) + (t.font ? " font \"" + t.font.name + "\"" : ""));
				}
				else if (c is TextMesh && cam)
					Engine.write("mesh " + go.name + " \"" + ((TextMesh)c).text + "\" at " + at(cam.WorldToScreenPoint(go.transform.position)));
				else if (c is Renderer && null != ((Renderer)c).material && cam)
					Engine.write("material " + go.name + " \"" + ((Renderer)c).material.name + "\" at " + at(cam.WorldToScreenPoint(go.transform.position))
						+ looks(((Renderer)c).material));
				else if (c is LinkedSpriteManager && cam)
				{
					foreach (Sprite s in ((LinkedSpriteManager)c).sprites)
					{
						// A sprite with no client gets a zero position but is skipped. Sprites
						// beyond the far clip plane are not listed.
						Vector3 p = s.client ? cam.WorldToScreenPoint(s.client.transform.position + s.offset) : Vector3.zero;
						if (!s.hidden && s.client && p.z <= cam.farClipPlane)
							Engine.write("sprite " + s.client.name + " \"" + region(go, s) + "\" at " + at(p)
								+ (null != s.animation && null != s.animation.name ? " playing " + s.animation.name : ""));
					}
				}
				else if (c is MonoBehaviour)
					Engine.send(c, "OnGUI");
			}
		}
		foreach (string label in Engine.labels) Engine.write("label " + label);
	}

	/// <summary>A material's texture offset, when it is moved, and the colours set on it by property.</summary>
	private static string looks(Material m)
	{
		// The offset is printed only when it is not zero, with up to three decimals.
		string s = Vector2.zero == m.mainTextureOffset ? "" : " offset (" + m.mainTextureOffset.x.ToString("0.###", CultureInfo.InvariantCulture)
			+ ", " + m.mainTextureOffset.y.ToString("0.###", CultureInfo.InvariantCulture) + ")";
		foreach (KeyValuePair<string, Color> color in m.colors) s += " " + color.Key + " " + color.Value;
		return s;
	}

	private static string region(GameObject manager, Sprite s)
	{
		string name;
		return regions.TryGetValue(manager.name + "@" + f(s.pixelRect.x) + "," + f(s.pixelRect.y), out name) ? name : s.pixelRect.ToString();
	}

	public static void gizmos()
	{
		// Drawn items are cleared first so that only this call's gizmos are printed.
		Engine.drawn.Clear();
		foreach (GameObject go in Engine.sceneObjects().FindAll(o => o.active))
			foreach (Component c in go.GetComponents(typeof(MonoBehaviour)))
			{
				Engine.send(c, "OnDrawGizmos");
				Engine.send(c, "OnDrawGizmosSelected");
			}
		foreach (string d in Engine.drawn) Engine.write("gizmo " + d);
	}
}
