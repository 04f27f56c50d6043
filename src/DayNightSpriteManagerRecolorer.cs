/*
 * Sets the material's _TintColor once in Start, using nightColor or dayColor depending on
 * GameGlobals.isNight(); by default that is half-transparent white at night and half-transparent
 * black by day.
 */
using UnityEngine;

[System.Serializable]
public class DayNightSpriteManagerRecolorer : MonoBehaviour {
	public Color dayColor;
	public Color nightColor;

	public DayNightSpriteManagerRecolorer() {
		dayColor = new Color(0, 0, 0, 0.5f);
		nightColor = new Color(1, 1, 1, 0.5f);
	}
	
	// Use this for initialization
	public virtual void Start () {
		renderer.material.SetColor("_TintColor", GameGlobals.isNight() ? nightColor : dayColor);
	}
}
