using UnityEngine;

/// <summary>
/// Lists the scene's sprite-manager objects by SpriteManagerName, for what a prefab can't hold.
/// </summary>
[System.Serializable]
public class SpriteManagersController : MonoBehaviour
{
	public GameObject[] spriteManagers;

	public static GameObject getSMObj(SpriteManagerName name)
	{
		SpriteManagersController controller = (SpriteManagersController)FindObjectOfType(typeof(SpriteManagersController));
		return controller.spriteManagers[(int)name];
	}
}
