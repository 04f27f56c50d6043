// Stand-in for UnityEngine's renderers and assets: blank placeholders that keep their names and state.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		public Texture2D(string name) { this.name = name; }
	}

	public class Font : Object
	{
		public Font(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
		public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material(string name) { this.name = name; }

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
	}

	public class Renderer : Component
	{
		public Material[] materials = new Material[0];

		public Material material
		{
			// Returns the shared first material, whereas Unity's getter hands back a copy for this
			// renderer.
			get { return 0 == materials.Length ? null : materials[0]; }
			set { materials = new Material[] { value }; }
		}

		/// <summary>
		/// Always a unit cube scaled by lossyScale around the position, whatever the mesh, while
		/// Unity uses the mesh's own extent.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	/// <summary>Stands on screen at transform.position times the screen size, plus pixelInset.</summary>
	public class GUITexture : Component
	{
		public Texture2D texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public Rect screenRect
		{
			get
			{
				Vector3 p = transform.position;
				return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			}
		}

		public bool HitTest(Vector3 screenPosition) { return screenRect.Contains(screenPosition); }
	}

	public class GUIText : Component
	{
		public string text = "";
		public Vector2 pixelOffset;
		public Font font;
		public Material material;

		public Vector2 screenPosition
		{
			get
			{
				Vector3 p = transform.position;
				return new Vector2(p.x * Screen.width, p.y * Screen.height) + pixelOffset;
			}
		}
	}

	public static class GUI
	{
		public static void Box(Rect position, string text) { Engine.labels.Add(position + " " + text.Replace("\n", " ")); }
	}
}
