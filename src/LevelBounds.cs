using UnityEngine;

/// <summary>
/// The level's extent in world units; the scene holds one.
/// </summary>
[System.Serializable]
public class LevelBounds : MonoBehaviour
{
	public Rect bounds;

	private static LevelBounds instance;

	/// <summary>
	/// Found in the scene on first use and kept until resetState.
	/// </summary>
	public static LevelBounds GetInstance()
	{
		if (!instance) instance = (LevelBounds)FindObjectOfType(typeof(LevelBounds));
		return instance;
	}

	public static void resetState()
	{
		instance = null;
	}
}
