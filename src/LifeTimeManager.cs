/*
 * Keeps its object across scene loads unless destroyOnLoad is set, in which case the next load
 * destroys it.
 */
using UnityEngine;
[System.Serializable]
public class LifeTimeManager : MonoBehaviour
{
    public bool destroyOnLoad = true;

    public virtual void Awake(){
        if(!destroyOnLoad)
            DontDestroyOnLoad(gameObject);
    }
    /// <summary>
    /// The flag is read at load time, so setting it later still ends the object at the next load.
    /// </summary>
    public virtual void OnLevelWasLoaded(){
        if(destroyOnLoad)
            Destroy(gameObject);
    }
    public virtual void  Main (){}
}
