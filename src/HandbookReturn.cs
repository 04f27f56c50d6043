/*
 * On click, finds the scene's HandbookMover and returns it to the single main slide at index 0.
 */
using UnityEngine;

[System.Serializable]
public class HandbookReturn : GUIButton
{
    
    public HandbookReturn(){}
    
    public override void performAction()
    {
        var mover = (HandbookMover)(HandbookMover.FindObjectOfType(typeof(HandbookMover)));
        mover.setLowerUpperBound(0, 0);
    }
    
}
