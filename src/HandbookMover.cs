/*
 * Shows one slide material on this renderer and cycles counter inside [lowerBound, upperBound].
 * The range is set through setLowerUpperBound by the handbook buttons, and it also decides whether
 * the arrows and the global return object are shown. Pressing Escape on the main range loads the
 * Map scene, while on any other range it goes back to the main slide.
 */
using UnityEngine;

[System.Serializable]
public class HandbookMover : MonoBehaviour {
    
    public  HandbookMover()
    {
        upperBound = 1;
    }
    
    private static int HANDBOOK_MAIN_IND = 0;
    
    public Material[] slides;
    public GameObject movers;
    public GameObject globalReturn;
    
    private int lowerBound;
    private int upperBound;
    private int counter;
    
    private static string MAP_LEVEL = "Map";
    
    public virtual void Update()
    {
        // Escape leaves the scene only when the current range starts at the main index, and
        // otherwise it returns to the main slide.
        if (Input.GetKeyUp(KeyCode.Escape))	
            if (HANDBOOK_MAIN_IND == lowerBound)	
                Application.LoadLevel(MAP_LEVEL);
            else 
                setLowerUpperBound(HANDBOOK_MAIN_IND, HANDBOOK_MAIN_IND);
    }
    
    public virtual void goLeft()
    {	
        // Decrements first and then wraps around: with range 2..4 and counter 2, counter becomes
        // 1, which is below 2, so it jumps to 4.
        if (lowerBound > --counter)	
            counter = upperBound;
        
        this.changeSlide();
    }
    
    public virtual void goRight()
    {
        // Increments first and then wraps around: with range 2..4 and counter 4, counter becomes
        // 5, which is above 4, so it goes back to 2.
        if (upperBound < ++counter)	
            counter = lowerBound;
        
        this.changeSlide();
    }
    
    private void changeSlide()
    {
        var mats = new Material[1] {slides[counter]};	
        renderer.materials = mats;
    }
    
    public virtual void setLowerUpperBound(int lower, int upper)
    {	
        lowerBound = lower;
        upperBound = upper;
        // Every new range starts on its first slide.
        counter = lower;
        this.changeSlide();
        
        // The arrows are only shown when the range holds at least two slides.
        if ( (upper - lower) >= 1 )	
            movers.SetActiveRecursively(true);
        else 
            movers.SetActiveRecursively(false);
        
        globalReturn.SetActiveRecursively(HANDBOOK_MAIN_IND == lower);
    }
    
}
