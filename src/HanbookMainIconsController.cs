/*
 * On click, finds the scene's HandbookMover and limits its slides to this button's
 * lowerBound..upperBound range, which defaults to 0..1.
 */
using UnityEngine;

[System.Serializable]
public class HanbookMainIconsController : GUIButton{
    
    public  HanbookMainIconsController()
    {
        upperBound = 1;
    }
    
    public int lowerBound;
    public int upperBound;    
    
    public override void performAction()
    {
        var mover = (HandbookMover)(HandbookMover.FindObjectOfType(typeof(HandbookMover)));
        mover.setLowerUpperBound(lowerBound, upperBound);
    }    
}
