/*
 * Plays the assigned clip once at the world origin on start, if one is set.
 */
using UnityEngine;
[System.Serializable]
public class AudioClipPlayer : MonoBehaviour
{
    public AudioClip audioClip;

    public virtual void Start(){
        if(null !=  audioClip) AudioSource.PlayClipAtPoint(audioClip, new Vector3(0, 0, 0));
    }
    public virtual void  Main (){}
}
