/*
 * On click, finds the scene's HandbookMover and steps it one slide forward within its current
 * range.
 */
using UnityEngine;

[System.Serializable]
public class HandbookArrowRight : GUIButton{
    
    public  HandbookArrowRight(){}    
    
    public override void performAction()
    {
        var mover = (HandbookMover)(HandbookMover.FindObjectOfType(typeof(HandbookMover)));
        mover.goRight();
    }
}
