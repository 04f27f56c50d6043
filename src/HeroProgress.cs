/*
 * Sets a GUI texture's width as a bar showing the experience gained within the current hero level.
 */
using UnityEngine;
[System.Serializable]
public class HeroProgress : MonoBehaviour
{
    public int progressLength = 98;
    public virtual void Awake(){
        if(!guiTexture) return;
        GameGlobals.resetState();
        int curExp = GameGlobals.getExp();
        HeroParams heroParam = new HeroParams();
        int nextLevelExp = heroParam.getNextLevelExp();
        int curLevelExp  = heroParam.getCurLevelExp();
        // Both values are made relative to the current level's start. For example, thresholds 100
        // and 200 with 150 exp give 50 of 100, so 0.5 * 98 + 0.5 = 49.5. At the highest level the
        // bar is full.
        curExp -= curLevelExp;
        nextLevelExp -= curLevelExp;
        float progress = heroParam.heroAtHighestLevel() ? 1f * progressLength : Mathf.Lerp(0, progressLength, 1f * curExp / nextLevelExp) + 0.5f;
        Rect rect = guiTexture.pixelInset;
        rect.width = progress;
        guiTexture.pixelInset = rect;
    }
    public virtual void Main(){}
}
