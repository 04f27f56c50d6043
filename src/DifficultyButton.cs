/*
 * A GUI button that holds one difficulty and, once a map level listener is attached, starts that
 * level at that difficulty. performAction does nothing until setLevelOnMap has stored a listener.
 * When a listener is present, it sets the global difficulty, attaches a selection sound to this
 * object and then asks the listener to load the level.
 */
using UnityEngine;

[System.Serializable]
public class DifficultyButton : GUIButton
{
    public  DifficultyButton()
    {
        difficulty = GameDifficulty.EASY;
    }
    
    public GameDifficulty difficulty;
    
    private LevelOnMapListener levelOnMap;
    
    public override void Awake()
    {	
        base.Awake();
        setBlockable(false);
    }
    
    public override void performAction()
    {
        // If no listener has been set, the click is silently ignored.
        if (levelOnMap)	
        {
            GameGlobals.setDifficulty(difficulty);
            
            var selectSound = gameObject.AddComponent<ZTUPlaySnd>();
            selectSound.Awake();
            selectSound.mySndFire = "1_selected_choice_invisible_mixdown";	
            
            levelOnMap.loadLevel();	
        }
        
    }
    
    public virtual void setLevelOnMap(LevelOnMapListener levelOnMap)
    {
        if (!levelOnMap)	
            Debug.Log("Null level on map.");
        else
            this.levelOnMap = levelOnMap;
    }
    
    public virtual void setActiveState( bool isActive)
    {
        // Buttons that are not HARD stay active whatever isActive is, so only the HARD button
        // follows the flag.
        setIsActive( isActive || GameDifficulty.HARD != difficulty );
    }
    
}
