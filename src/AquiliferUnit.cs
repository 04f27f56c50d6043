/*
 * Collects loot objects queued through addLoot, one at a time. When no loot is being carried,
 * Update takes the next queued loot, asks the shared Graph for a waypoint path from the current
 * edge to the loot's edge, walks it waypoint by waypoint, and calls gathered on the loot when it
 * arrives. With an empty queue it walks back to the position recorded in Start and idles there. A
 * pair of teleport waypoints is crossed in one jump, after which the unit is hidden for as long as
 * walking that distance would take. myE tracks the edge the unit stands on, so each new path
 * search starts from the right place.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class AquiliferUnit : UnitController {
	static float RADIUS = 1.5f;
	
	/// <summary>
	/// Z coordinate given to the unit during a teleport so it drops out of view; Update puts back
	/// the saved oldZ once timeToAppearAfterTeleport has passed.
	/// </summary>
	static float INVISIBLE_Z = 1000.0f;

	/// <summary>
	/// Twice the base coefficient, so each idle call has about half the base chance of toggling
	/// between IDLE and STAND.
	/// </summary>
	static int AQ_CHANGE_STATE_RND_COEFF = CHANGE_STATE_RND_COEFF * 2;
	
	/// <summary>
	/// Queue of pending loot: addLoot appends and extractNextLoot removes from index 0, so loot is
	/// gathered first in, first out.
	/// </summary>
	ArrayList loots; 
	
	GameObject curLoot;
	LootController cLoot;
	
	Vector3 homePos;
	Edge homeE;
	
	Edge myE;
	
	Edge lootE;
	
	ArrayList path;
	
	/// <summary>
	/// Index in path of the waypoint being walked to; when it equals path.Count, only the final leg
	/// to destPoint remains.
	/// </summary>
	int nextP;
	
	Graph graph;
	
	Vector3 destPoint;

	/// <summary>
	/// Stops the path home from being searched again every frame while the unit is already
	/// returning.
	/// </summary>
	bool goingHome;
	
	float timeToAppearAfterTeleport;
	bool teleported;

	float oldZ;
	
	UnitState aqIdleState;
	
	public AquiliferUnit() {
		loots = new ArrayList();
		
		aqIdleState = UnitState.IDLE;
	}
	
	// Use this for initialization
	public override void Awake() {
		base.Awake();
		
		GameObject glob = GameObject.Find( "_GameControllers" );
		graph = (Graph)glob.GetComponent(typeof(Graph));
	}
	
	public override void Start() {
		homePos = transform.position;
		// homeE becomes the edge between the two waypoints whose x range contains the spawn x; if
		// no pair matches, or the index has no following raw waypoint, homeE and myE stay null.
		int ind = findAquiliferWaypointIndex();
		if (-1 == ind) print("Invalid waypoint index.");
		
		if (-1 != ind && rawWP.Length > ind + 1) homeE = new Edge(rawWP[ind], rawWP[ind + 1]);
		
		myE = homeE;
	}
	
	// Update is called once per frame
	public virtual void Update() {
		// While hidden after a teleport, the unit does nothing.
		if (Time.time < timeToAppearAfterTeleport) return;
		
		if (teleported) {
			Vector3 pos = transform.position;
			pos.z = oldZ;
			transform.position = pos;
			teleported = false;
		}
		
		if (null == curLoot) {
			if (0 == loots.Count) {
				float dist = Vector3.Distance(transform.position, homePos);
				// Within RADIUS of home with nothing to collect, the unit stands on its home edge
				// and idles instead of moving.
				if (MathUtils.realLs(dist, RADIUS)) {
					myE = homeE;
					idle(false);
					return;
				} else {
					if (!goingHome) {
						path = graph.findWaypointsToMove(myE, homeE);
						destPoint = homePos;
						nextP = 0;
						goingHome = true;
					}
				}
			} else {
				curLoot = extractNextLoot();
				if (null == curLoot) return;
				cLoot = (LootController)curLoot.GetComponent(typeof(LootController));
				if (null == cLoot) {
					curLoot = null;
					return;
				}
				lootE = cLoot.getEdge();
				
				path = graph.findWaypointsToMove(myE, lootE);
				destPoint = curLoot.transform.position;
		
				nextP = 0;
				goingHome = false;
			}
		}
		
		if (null == path) return;
		
		if (path.Count == nextP) {
			// On the final leg a loot target is approached at heightOffset minus the loot's own
			// offset, while home is approached with no offset.
			Vector3 offset = (null != curLoot) ? heightOffset - cLoot.getOffset() : Vector3.zero;
			if (aquiliferMoveTo(destPoint, offset) &&
				(null != curLoot)) {
				// Only after arrival is the loot marked gathered; clearing curLoot makes the next
				// frame take the next loot or head home.
				if (null != cLoot) cLoot.gathered();
				curLoot = null;
			}
			return;
		}
		
		if (0 > nextP || path.Count <= nextP) Debug.Log("Invalid path index.");
		
		GameObject nextWaypoint = (GameObject)path[nextP];
		// A teleport is tried first; when it happens, the waypoint counts as reached at once
		// without walking.
		if (tryToTeleport(heightOffset)
		||  aquiliferMoveTo(nextWaypoint.transform.position, heightOffset)) {
			++nextP;
			// After the last waypoint the unit is on the target's edge; otherwise it is on the
			// edge between the waypoint just reached and the next one.
			if (path.Count == nextP) myE = (null != curLoot) ? lootE : homeE;
			else myE = new Edge((GameObject)path[nextP - 1], (GameObject)path[nextP]);
		}
		
	}
	
	private bool tryToTeleport(Vector3 offset) {
		// With nextP at 0 there is no previous waypoint, and a jump needs both ends flagged as
		// teleports.
		if (0 == nextP) return false;
		GameObject prev = (GameObject)path[nextP - 1];
		GameObject cur = (GameObject)path[nextP];
		
		Waypoint prevWP = (Waypoint)prev.GetComponent(typeof(Waypoint));
		Waypoint curWP = (Waypoint)cur.GetComponent(typeof(Waypoint));
		
		if (!prevWP.isTeleport || !curWP.isTeleport) return false;
		
		float prevZ = transform.position.z;
		transform.position = cur.transform.position + offset;
		Vector3 pos = transform.position;
		pos.z = prevZ;
		transform.position = pos;
		
		teleported = true;
		oldZ = prevZ;
		pos = transform.position;
		// The unit already sits over the destination waypoint, so setting z to INVISIBLE_Z only
		// hides it until Update restores oldZ.
		pos.z = INVISIBLE_Z;
		transform.position = pos;
		
		// The hidden time equals the walking time, e.g. waypoints 30 apart at speed 10 keep the
		// unit hidden for 3 seconds.
		timeToAppearAfterTeleport = Time.time + (cur.transform.position - prev.transform.position).magnitude / speed;
		
		return true;
	}
	
	private bool aquiliferMoveTo(Vector3 pos, Vector3 offset) {
		setState(UnitState.MOVE);
		
		bool atTheEnd = false;
		
		// Z is zeroed so both the distance and the motion stay in the x/y plane.
		Vector3 moveVector = pos + offset - transform.position;
		moveVector.z = 0;
		float dist = moveVector.magnitude;
		float moveDist = speed * Time.deltaTime;
		// If the remaining distance is shorter than one frame's step, the unit snaps to the target
		// and reports arrival, e.g. 0.4 left with speed 20 and deltaTime 0.05 (step 1) moves 0.4
		// and returns true.
		if (MathUtils.realLs(dist, moveDist)) {
			moveDist = dist;
			atTheEnd = true;
		}
		moveVector.Normalize();
		directionRight = MathUtils.realGt(moveVector.x, 0);
		transform.position = transform.position + moveVector * moveDist;
		
		return atTheEnd;
	}

	virtual public void addLoot(GameObject loot) {
		if (null != loot) loots.Add(loot);
	}

	private GameObject extractNextLoot() {
		GameObject loot = null;
		if (0 == loots.Count) loot = null;
		else {
			loot = (GameObject)loots[0];
			loots.RemoveAt(0);
		}
		return loot;
	}
	
	int findAquiliferWaypointIndex() {
		// Checks each pair of neighbouring waypoints, stopping one short so waypoints[i + 1] stays
		// in range, and returns the first pair whose x span holds the unit.
		int end = waypoints.Length - 1;
		float x = transform.position.x;
		int i;
		for (i = 0; i < end; ++i)
			if (MathUtils.realBetween(x, waypoints[i].x, waypoints[i + 1].x)) return i;
		return -1;
	}

	public override void idle(bool forceIdle) {
		// A paused game (time scale 0) would make the division below divide by zero, so idle
		// returns early.
		if (MathUtils.realEq(0.0f, Time.timeScale)) return;
		
		// The upper bound shrinks as time speeds up, e.g. at time scale 2 it is halved, which
		// doubles the chance of a toggle on each call.
		if (0 == Random.Range(0,
			Mathf.RoundToInt(AQ_CHANGE_STATE_RND_COEFF / Time.timeScale)))
			aqIdleState = (UnitState.IDLE != aqIdleState) ? UnitState.IDLE : UnitState.STAND;
		
		setState(aqIdleState);
	}
}
