/*
 * Replaces the object's material in Awake with the campaign screen for the current level's race,
 * mapping the race value through raceInds to an index in raceScreens.
 */
using UnityEngine;

[System.Serializable]
public class CampaignScreen : MonoBehaviour {
	
	public Material[] raceScreens;
	
	static int[] raceInds = {
		-1, 0, 1, -1, 2 };
	
	public CampaignScreen() {
	}
	
	// Use this for initialization
	public virtual void Awake() {
		Material[] newMats = { raceScreens[raceInds[(int)GameGlobals.getLevelRace()]] };
		renderer.materials = newMats;
	}
}
