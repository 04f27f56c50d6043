/*
 * On click, finds the scene's HandbookMover and steps it one slide back within its current range.
 */
using UnityEngine;

[System.Serializable]
public class HandbookArrowLeft : GUIButton{
    
    public  HandbookArrowLeft(){}    
    
    public override void performAction()
    {
        var mover = (HandbookMover)(HandbookMover.FindObjectOfType(typeof(HandbookMover)));
        mover.goLeft();	
    }    
}
