/*
 * Handles single-finger taps after the frame's other updates. A tap counts only on release, and
 * only if the finger was not dragged for 0.3 seconds or more and the touch is not over an active
 * texture under the GUI object. A tap first closes the castle opened before. If nothing closed, it
 * raycasts and clicks the highest-priority Clickable, or else opens the first castle that accepts
 * the touch. That sets the shared UIGlobals.guiTouch flag until the next tap closes it.
 */
using UnityEngine;
using System;

[Serializable]
public class CastlesTouchController : MonoBehaviour {

	private static String GUI_CONTROLLER_OBJ = "GUI";
	private static float MOVE_TIME_SIEVE = 0.3f;

	private bool moved = false;
	private bool castleTouched;
	private CastleBase lastCastle;
	private float moveTime = 0;
	private GUITexture[] highOrderGUITextures;


	public virtual void Awake () {
		GameObject guiCt = GameObject.Find (GUI_CONTROLLER_OBJ);
		if (guiCt) {
			// Inactive children are collected too; hasHighOrderTouches skips them when it tests.
			Component[] matches = guiCt.GetComponentsInChildren(typeof(GUITexture), true);
			int number = matches.Length;
			highOrderGUITextures = new GUITexture[number];
			for (int i = 0; i < number; i ++) {
				highOrderGUITextures[i] = (GUITexture) matches[i];
			}
		}
	}

	public virtual void LateUpdate () {
		if(!UIGlobals.blockUI && 1 == Input.touchCount) {			
			Touch t = Input.GetTouch(0);		
			if (TouchPhase.Ended == t.phase && checkTouches () && !hasHighOrderTouches(t.position)) {
				bool clickableTouched = false;
				if (castleTouched) {
					if(lastCastle)
						clickableTouched = lastCastle.untouch ();
					castleTouched = false;
					UIGlobals.guiTouch = false;
				}
				if(!clickableTouched && !UIGlobals.guiTouch) {
					Ray ray = Camera.main.ScreenPointToRay( t.position );			
					RaycastHit[] hits = Physics.RaycastAll(ray);
					if (!findClickable (hits)) {
						findCastle (hits);
					}
				}
			}
		}
		// Runs after the tap check, so on the release frame the movement state still comes from
		// earlier frames, and only then is it cleared.
		if (1 == Input.touchCount) {
			logTouch(Input.GetTouch(0).phase);	
		}
	}

	private bool findClickable (RaycastHit[] hits) {		
		Clickable bestClicable = null;
		// The comparison is strict, so on equal priority the earlier hit wins; Clickables already
		// clicked are passed over.
		int bestPriority = System.Int32.MinValue;
		for (int i = 0, imax = hits.Length; i < imax; i ++) {
			RaycastHit h = hits[i];
			Clickable clic = (Clickable) h.transform.GetComponent(typeof(Clickable));
			if (clic && !clic.clicked()) {
				int curPriority = clic.getPriority ();
				if (bestPriority < curPriority) {
					bestPriority = curPriority;
					bestClicable = clic;
				}
			}
		}
		if (bestClicable) {
			bestClicable.performClick ();
			return true;
		}
		return false;
	}

	private bool findCastle (RaycastHit[] hits) {
		for (int i = 0, imax = hits.Length; i < imax; i ++) {
			RaycastHit h = hits[i];
			// CastleBase is looked up on the hit object's parent, so the collider sits on a child
			// of the castle.
			CastleBase castle = (CastleBase) (h.transform.parent ? h.transform.parent.GetComponent(typeof(CastleBase)) : null);
			if (castle && castle.performTouch()) {
				lastCastle = castle;
				castleTouched = true;
				UIGlobals.guiTouch = true;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// moveTime adds up over Moved frames, and Stationary or Ended clears both it and moved. For
	/// example, a drag of 0.5 seconds then a release leaves moved true and moveTime 0.5 when the
	/// release is checked, so no tap.
	/// </summary>
	void logTouch (TouchPhase phase) {			
		if (TouchPhase.Moved == phase) {
			moveTime += Time.deltaTime;
		} else if (TouchPhase.Stationary == phase || TouchPhase.Ended == phase) {
			moveTime = 0;
		}
		moved = moved || TouchPhase.Moved == phase;
		moved &= TouchPhase.Stationary != phase;
		moved &= TouchPhase.Ended != phase;
	}

	/// <summary>
	/// Passes when there was no drag or the drag lasted under 0.3 seconds.
	/// </summary>
	private bool checkTouches () {
		bool check = !moved;		
		check |= MOVE_TIME_SIEVE > moveTime;
		return check;
	}

	private bool hasHighOrderTouches (Vector3 mousePos) {
		if (null != highOrderGUITextures) {
			int numGui = highOrderGUITextures.Length;
			for (int i = 0; i < numGui; i ++) {
				if (!highOrderGUITextures[i] || !highOrderGUITextures[i].gameObject.active) {
					continue;
				}
				if (highOrderGUITextures[i].HitTest(mousePos)) {
					return true;
				}
			}
		}
		return false;
	}
}
