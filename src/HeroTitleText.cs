/*
 * On awake, refreshes global state and shows the hero's rank as this object's GUI text.
 */
using UnityEngine;
[System.Serializable]
public class HeroTitleText : MonoBehaviour
{
    public virtual void Awake(){
        if(!guiText) return;
        GameGlobals.resetState();
        guiText.text = string.Empty + new HeroParams().getRank();
    }
    public virtual void  Main (){}
}
