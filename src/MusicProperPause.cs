/*
 * Stops the attached audio on application pause, remembering its position, and resumes from that
 * position when the application returns.
 */
using UnityEngine;
[System.Serializable]
public class MusicProperPause : MonoBehaviour
{
    private float pauseTime;

    public virtual void OnApplicationPause(bool pause){
        if(pause){
            pauseTime = audio.time;
            audio.Stop();
        } else {
            audio.time = pauseTime;
            audio.Play();
        }
    }
    public virtual void  Main (){}
}
