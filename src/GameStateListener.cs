/*
 * Ends a stage on victory or defeat. The component registers itself with GameGlobals in Awake, and
 * GameGlobals then calls onVictory or onDefeat. Both paths restore normal time, play a sound,
 * block the UI, activate the result objects and load the Map scene 4.5 seconds later. Victory also
 * sets achievement counters and records an unlocked race. Defeat acts only once per instance.
 */
using UnityEngine;

public class GameStateListener : MonoBehaviour 
{
	public static int RACES_DESTRYOED_DEFAULT_VALUE = 0;
	public static string RACES_DESTROYED_SAVE_KEY = "RacesDestroyed";
	
	public Race raceToOpen = Race.NONE;
	
	public GameObject[] victoryObjects;
	public GameObject[] defeatObjects;
	public AudioClip victorySound;
	public AudioClip defeatSound;
	
	public AchievementsIntParameter[] onVictoryAchievements;
	
	private bool alreadyDefeated = false;
	
	private static float LOAD_MAP_TIMEOUT = 4.5f;
	private static float NORMAL_TIME_SCALE = 1f;
	private static string MAP_LEVEL = "Map";
	
	public virtual void Awake()
	{
		GameGlobals.setGameStateListener(this);
	}
	
	public virtual void onVictory()
	{
		Time.timeScale = NORMAL_TIME_SCALE;
		if (null != victorySound) {
			AudioSource.PlayClipAtPoint(victorySound, Vector3.zero);
		}
		if (null != onVictoryAchievements) 
		{
			int len = onVictoryAchievements.Length;
			for (var i = 0; i < len ; i++)
			{
				AchievementsParamCounter.setIntParameter(onVictoryAchievements[i], 1);
			}
		}
		
		showAll(victoryObjects);	
		
		openRace();
	}
	
	public virtual void onDefeat()
	{
		if (alreadyDefeated) {return;}
		
		// Invoke runs on scaled time, so the scale is reset first; if the game were still paused
		// at zero, loadMap would never fire.
		Time.timeScale = NORMAL_TIME_SCALE;
		if (null != defeatSound) {
			AudioSource.PlayClipAtPoint(defeatSound, Vector3.zero);
		}
		showAll(defeatObjects);	
		alreadyDefeated = true;
	}
	
	private void showAll(GameObject[] objs)
	{
		UIGlobals.blockUI = true;
		var len = objs.Length;
		for (var i = 0; i < len ; i++)
		{
			objs[i].SetActiveRecursively(true);
		}
		
		Invoke("loadMap", LOAD_MAP_TIMEOUT);
	}
	
	private void loadMap()
	{
		Application.LoadLevel(MAP_LEVEL);	
	}
	
	private void openRace()
	{
		if (Race.NONE != raceToOpen)
		{
			var racesDestroyed = PlayerPrefs.GetInt(RACES_DESTROYED_SAVE_KEY, RACES_DESTRYOED_DEFAULT_VALUE);
			// Races are stored as bit flags, and OR keeps the earlier ones: a stored 1 with
			// raceToOpen 4 becomes 5.
			PlayerPrefs.SetInt(RACES_DESTROYED_SAVE_KEY, racesDestroyed | (int)raceToOpen);
		}
	}
}
