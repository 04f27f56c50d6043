/*
 * Scrolls the credits object upward at speed units per second, starting from lowerBound; once y
 * reaches highBound it snaps to finalPos and stops. Escape loads the map scene at any time. Awake
 * resets UI state and sets the time scale to 1, so the scroll runs even if the game was paused.
 */
using UnityEngine;

[System.Serializable]
public class CreditsMover : MonoBehaviour {
	
	static string MAP_LEVEL_NAME = "Map";
	
	static float TIME_CLICK_SIEVE = 2.0f;

	public int lowerBound;
	public int highBound;

	public int finalPos;

	public int speed;

	bool stopMoving;
	
	float begTime;
	
	public CreditsMover() {
		speed = 100;
	}
	
	// Use this for initialization
	public virtual void Awake() {
		UIGlobals.resetState();
		
		Vector3 pos = transform.position;
		pos.y = lowerBound;
		transform.position = pos;
		begTime = Time.time;
		stopMoving = false;
		
		Time.timeScale = 1.0f;
	}
	
	// Update is called once per frame
	public virtual void Update() {
		if (Input.GetKeyUp(KeyCode.Escape)) Application.LoadLevel(MAP_LEVEL_NAME);
				
		if (stopMoving) return;
			
		Vector3 pos = transform.position;
		pos.y = transform.position.y + speed * Time.deltaTime;
		transform.position = pos;
		if (transform.position.y >= highBound) {
			pos = transform.position;
			pos.y = finalPos;
			transform.position = pos;
			stopMoving = true;
		}
	}
}
