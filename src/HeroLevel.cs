/*
 * Shows the level badge for the hero's current level on this object's GUI texture.
 */
using UnityEngine;
[System.Serializable]
public class HeroLevel : MonoBehaviour
{
    public Texture2D[] levelIcons;

    private static int LEVEL_MIN = 1;
    private static int LEVEL_MAX = 9;

    public virtual void Awake(){
        if(!guiTexture) return;
        GameGlobals.resetState();
        int level = new HeroParams().getLevel();
        // Level 1 maps to index 0, and levels outside 1 to 9 keep the current texture.
        if(LEVEL_MIN <= level && LEVEL_MAX >= level)
            guiTexture.texture = levelIcons[level-1];
    }

    public virtual void  Main (){}
}
