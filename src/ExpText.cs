/*
 * On Awake, resets the global game state and then shows the global experience value in this
 * object's GUIText, skipping both steps when there is no GUIText.
 */
using UnityEngine;

[System.Serializable]
public class ExpText : MonoBehaviour {
    
    public  ExpText(){}
    
    public virtual void Awake()
    {
        if (!guiText)	
            return;
        
        GameGlobals.resetState();
        
        guiText.text = GameGlobals.getExp().ToString();
    }
    
}
