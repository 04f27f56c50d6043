/*
 * Places this object's GUI text or texture at the first HeroBackPosition found, plus the
 * configured offset scaled by screen height against the menus' base height. With no
 * HeroBackPosition in the scene, nothing moves.
 */
using UnityEngine;
[System.Serializable]
public class HeroMenuRelativePosition : MonoBehaviour
{
	public Vector2 relativeOffset = new Vector2(0,0);
    public virtual void Start(){
        HeroBackPosition[] heroBackPos = (HeroBackPosition[]) FindObjectsOfType(typeof (HeroBackPosition));
        if(heroBackPos.Length != 0){
            Vector2 screenSize = new Vector2(Camera.main.pixelWidth, Camera.main.pixelHeight);
            // For example, a 640 pixel tall screen over a 320 base gives 2, so an offset of (10,
            // 5) becomes (20, 10).
            float relativeCoef = screenSize.y / MenusRelativePosition.BASE_SIZE.y;
            HeroBackPosition heroBack = heroBackPos[0];
            Vector2 targetScreenPos = heroBack.getScreenPos() + relativeOffset * relativeCoef;
            if(null != guiText)
                guiText.pixelOffset = targetScreenPos;
            if(null != guiTexture){
                // pixelInset is a struct copy, so each coordinate is set on a copy and then
                // written back.
                Rect rect = guiTexture.pixelInset;
                rect.x = targetScreenPos.x;
                guiTexture.pixelInset = rect;
                rect = guiTexture.pixelInset;
                rect.y = targetScreenPos.y;
                guiTexture.pixelInset = rect;
            }
        }
    }
    public virtual void  Main (){}
}
