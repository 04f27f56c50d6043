using UnityEngine;

[System.Serializable]
public class PlayMusicIfNo : MonoBehaviour {
	public string objectName;

 	float pauseTime;
	bool playing;

	/// <summary>
	/// Plays only when no object with the given name exists, so a second music source is not
	/// started on top of one that survived a scene load.
	/// </summary>
	public virtual void Awake() {
		if (null == objectName) return;
		GameObject existing = GameObject.Find(objectName);
		if (null == existing) audio.Play();
	}
	
	/// <summary>
	/// Keeps the playback position across an app pause so music resumes where it stopped instead of
	/// from the start; music this object did not play stays silent.
	/// </summary>
	public virtual void OnApplicationPause(bool pause) {
    	if (pause) {
			playing = audio.isPlaying;
			pauseTime = audio.time;
			audio.Stop();
		} else if (playing) {
			audio.time = pauseTime;
			audio.Play();			
		}
	} 	
}
