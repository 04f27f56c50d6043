/*
 * Turns single-finger taps on the level map into clicks on Clickable objects hit by a ray from the
 * main camera. Taps are ignored during the first 0.55 seconds after Awake, after 0.3 seconds or
 * more of finger movement, and on any listed GUI texture. A tap while anything is still clicked
 * only unclicks those objects, so closing one menu and opening another takes two taps. Escape
 * quits the application.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class LevelsTouchController : MonoBehaviour
{
    public GameObject[] highOrderGUIElements;

    private static float NEAR_Z = -100;
    private static float TIME_CLICK_SIEVE = 0.55f;
    private static float MOVE_TIME_SIEVE = 0.3f;

    private bool moved;
    private ArrayList lastClicked = new ArrayList();

    private float begTime;
    private float moveTime;

    public virtual void Awake(){
        // Restores normal time and resets the global UI state when the map loads.
        Time.timeScale = 1;

        UIGlobals.resetState();

        begTime = Time.time;
    }

    public virtual void LateUpdate(){
        if(Input.GetKeyUp(KeyCode.Escape)) Application.Quit();
        if(TIME_CLICK_SIEVE > Time.time - begTime) return;
        if(1 == Input.touchCount){
            Touch touch = Input.GetTouch(0);
            // logTouch runs after this check, so the Ended frame is judged with movement state
            // from earlier frames and is reset afterwards.
            if(TouchPhase.Ended == touch.phase && checkTouches() && !hasHighOrderTouches(touch.position)){
                if(cleanClicked()) return;//unClick
                Ray ray = Camera.main.ScreenPointToRay(touch.position);
                // Starts the ray at z = -100 with the same x and y, so hits are searched from that
                // depth along the ray.
                ray.origin = new Vector3(ray.origin.x, ray.origin.y, NEAR_Z);
                RaycastHit[] hits = Physics.RaycastAll(ray);
                findClickable(hits);
            }
        }
        if(1 == Input.touchCount){
            logTouch(Input.GetTouch(0).phase);
        }
    }

    /// <summary>
    /// Clicks only the first hit, in RaycastAll's unsorted order, whose Clickable is not already
    /// clicked, and records it so that the next tap unclicks it.
    /// </summary>
    private bool findClickable(RaycastHit[] hits){
        int size = hits.Length;
        for(int i = 0; i < size; i++){
            RaycastHit hit = hits[i];
            Clickable clickable = (Clickable) hit.transform.GetComponent(typeof (Clickable));
            if(clickable && !clickable.clicked()){
                lastClicked.Add(clickable);
                clickable.performClick();
                return true;
            }
        }
        return false;
    }

    private void logTouch(TouchPhase phase){
        // moveTime grows only during Moved frames. For example, 20 moved frames at 0.02 s give 0.4
        // s, which is over the 0.3 limit, so the tap is dropped.
        if(TouchPhase.Moved == phase) moveTime += Time.deltaTime;
        else if(TouchPhase.Canceled == phase || TouchPhase.Ended == phase) moveTime = 0;
        // moved turns true on any Moved phase and resets when the touch ends or is cancelled.
        moved = moved || TouchPhase.Moved == phase;
        moved = moved && TouchPhase.Canceled != phase && TouchPhase.Ended != phase;
    }

    private bool checkTouches(){
        // A moved touch still counts as a tap if its movement lasted under 0.3 seconds.
        return !moved || MOVE_TIME_SIEVE > moveTime;
    }

    private bool hasHighOrderTouches(Vector3 mousePos){
        if(null == highOrderGUIElements) return false;
        foreach(GameObject curElem in highOrderGUIElements){
            if(null == curElem || null == curElem.guiTexture)
                continue;
            if(curElem.guiTexture.HitTest(mousePos))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Unclicks everything from earlier taps and reports whether anything was there, so the caller
    /// treats this tap as a dismissal.
    /// </summary>
    private bool cleanClicked(){
        int size = lastClicked.Count;
        for(int i = 0 ; i < size; i++){
            Clickable curCl = (Clickable) lastClicked[i];
            curCl.unClick();
        }
        lastClicked.Clear();
        return 0 != size;
    }
    public virtual void  Main (){}
}
