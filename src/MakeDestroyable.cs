/*
 * On awake, finds an object by name and, if it has a LifeTimeManager, marks it to be destroyed at
 * the next scene load.
 */
using UnityEngine;
[System.Serializable]
public class MakeDestroyable : MonoBehaviour
{
    public string objectName;
    public virtual void Awake(){
        // A null name or a missing object leaves everything unchanged.
        if(null == objectName) return;
        GameObject metaScene = GameObject.Find(objectName);
        if(null == metaScene) return;
        LifeTimeManager ltManager = (LifeTimeManager) metaScene.GetComponent(typeof (LifeTimeManager));
        if(null != ltManager)
            ltManager.destroyOnLoad = true;
    }
    public virtual void  Main (){}
}
