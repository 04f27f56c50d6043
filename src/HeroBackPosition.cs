    /*
     * On Awake, scales this GUITexture's inset by the ratio of screen height to the base menu
     * height and centres it vertically in the band above the lower base line.
     */
    using UnityEngine;

[System.Serializable]
public class HeroBackPosition : MonoBehaviour {
    
    public  HeroBackPosition(){}
    
    private static float HERO_MENU_LOWER_BASE = 253;
    
    public virtual void Awake()
    {
        var screenSize = new Vector2(Camera.main.pixelWidth, Camera.main.pixelHeight);
        
        var ratio = screenSize.y / MenusRelativePosition.BASE_SIZE.y;
        
        var inset = guiTexture.pixelInset;
        inset.width = inset.width * ratio;
        inset.height = inset.height * ratio;
        inset.x = inset.x * ratio;
        // The base line is scaled, and then half of the space left over between the scaled band
        // and the texture's height is added, which centres the texture in that band.
        inset.y = HERO_MENU_LOWER_BASE * ratio + 0.5f * ((MenusRelativePosition.BASE_SIZE.y - HERO_MENU_LOWER_BASE)*ratio - inset.height);
        guiTexture.pixelInset = inset;
    }
    
    public virtual Vector2 getScreenPos()
    {
        // Treats transform.position as a viewport point, converts it to screen pixels and adds the
        // inset's x and y offset.
        return (Vector2)(Camera.main.ViewportToScreenPoint(transform.position) + (Vector3)new Vector2(guiTexture.pixelInset.x, guiTexture.pixelInset.y));
    }
}
