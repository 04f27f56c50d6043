/*
 * Defines unit speed tiers with lookup tables and the UnitController that keeps a unit's health,
 * aggro, facing and movement along a waypoint path. setWaypoints must run before any movement, and
 * getAggro and getDamage read the tower bonus, so setBonusFromTower must run before them. Movement
 * and idle wandering go through moveTo, which calls setState, which hands the state and facing to
 * the UnitAnimator on the same object. When health falls to zero, kill plays the death state, and
 * destroy runs after a delay to tell the parent tower, clean up the view and remove the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public enum UnitMoveSpeed{
	MOVE_SLOW, MOVE_MEDIUM, MOVE_FAST
}

[System.Serializable]
public enum UnitAttackSpeed{
	ATTACK_SLOW, ATTACK_MEDIUM, ATTACK_FAST
}

[System.Serializable]
public enum UnitIdleState{
	MOVE_RIGHT, MOVE_LEFT, STAND, RUN_RIGHT, RUN_LEFT
}


[System.Serializable]
public class UnitSpeedParameters{
	
	/// <summary>
	/// Indexed by enum ordinal, so each array must have one entry per enum member: MOVE_MEDIUM
	/// gives 28, ATTACK_FAST gives a 0.5 reload.
	/// </summary>
	private static float[] MOVE_SPEED = { 20f, 28f, 50f};
	private static float[] ATTACK_RELOAD_TIME = {1.5f, 1f, 0.5f};
	
	public static float getMoveSpeed(UnitMoveSpeed speed){
		return MOVE_SPEED[(int)speed];
	}
	
	public static float getAttackReloadTime(UnitAttackSpeed speed){
		return ATTACK_RELOAD_TIME[(int)speed];	
	}
	
}

[System.Serializable]
public class UnitController: MonoBehaviour{
	
	/// <summary>
	/// Each idle call re-rolls the idle state with chance 1 in round(100 / timeScale): 1 in 100 at
	/// timeScale 1, 1 in 50 at timeScale 2.
	/// </summary>
	protected static int CHANGE_STATE_RND_COEFF = 100;
	
	/// <summary>
	/// Equals the number of UnitIdleState members; Random.Range with ints excludes the upper bound,
	/// giving 0 to 4.
	/// </summary>
	private static int IDLE_STATES_NUM = 5;
	private static int IDLE_SPEED = 15;
	private static float IDLE_MAX_DIST_FROM_HOME = 40;
	private static float X_MOVE_TO_RADIUS = 1;
	private static float Y_OFFSET = -1;
	private static float DEATH_ANIM_DELAY = 1;
	
	/// <summary>
	/// Shared by all units, so each Awake hands out the next sequential id.
	/// </summary>
	static int idCounter = 0;
	
	public AudioClip deathSound;
	
	public int baseAggro = 0;
	public int baseDamage = 10;
	public int baseHealth = 10;
	public UnitMoveSpeed movementSpeed = UnitMoveSpeed.MOVE_SLOW;
	public UnitAttackSpeed attackSpeed = UnitAttackSpeed.ATTACK_SLOW;
	
	protected float speed = 10;
	protected float attackDelay = 0.5f;
	protected bool destroyed = false;
	protected int indexInTower;
	protected bool directionRight = true;
	protected Vector3[] waypoints;
	protected GameObject[] rawWP;
	/// <summary>
	/// canAggr compares this list's size with getAggro; aggredEnemyDead removes entries.
	/// </summary>
	protected ArrayList aggredEnemies = new ArrayList();
	/// <summary>
	/// Cumulative damage taken, truncated to an int after each hit.
	/// </summary>
	protected int damageFromEnemies;	
	protected bool killed = false;
	protected Transform cachedTransform;
	protected UnitAnimator anim;	
	protected Vector3 heightOffset = Vector3.zero;
	protected bool viewIsUpdated = false;
	
	UnitAnimator uAnim;
	TowerUpgrade bonusFromTower;
	int id;
	bool initalPosDefed = false;
	Vector3 initialPos = Vector3.zero;
	UnitIdleState idleState;
	
	public virtual void Awake(){
		speed = UnitSpeedParameters.getMoveSpeed(movementSpeed);
		attackDelay = UnitSpeedParameters.getAttackReloadTime(attackSpeed);
		uAnim = (UnitAnimator)GetComponent(typeof(UnitAnimator));
		cachedTransform = transform;
		anim = (UnitAnimator)GetComponent(typeof(UnitAnimator));
		// Raises the unit by half its sprite height plus Y_OFFSET above the waypoint line; moveTo
		// aims at waypoint plus this offset.
		heightOffset.y += anim.getHeight()/2 + Y_OFFSET;
		initialPos = transform.position;
		initalPosDefed = true;
		id = idCounter++;
		// Each unit starts in a random idle behaviour so units sharing a tower do not move in
		// step.
		idleState = (UnitIdleState)Random.Range(0, IDLE_STATES_NUM);
	}
	
	public virtual void Start(){
	}
	
	public virtual void enemiesInside(ArrayList enemies){}
	
	public virtual void idle(bool forceIdle){
		if(killed)
			return;
		if(forceIdle) {	
			setState(UnitState.STAND);
		} else {
			// RUN states move at the unit's speed and play MOVE; MOVE states wander at IDLE_SPEED
			// and play IDLE.
			bool isRunning = UnitIdleState.RUN_RIGHT == idleState || UnitIdleState.RUN_LEFT == idleState;
			bool isRight = UnitIdleState.MOVE_RIGHT == idleState || UnitIdleState.RUN_RIGHT == idleState;
			float distFromHome = initalPosDefed? Vector3.Distance(cachedTransform.position, initialPos) : 0;
			// Beyond IDLE_MAX_DIST_FROM_HOME, the state turns back toward the spawn point while
			// keeping walk or run; isRight was read earlier, so the new direction takes effect on
			// the next call.
			if(MathUtils.realGtEq(distFromHome, IDLE_MAX_DIST_FROM_HOME)){							
				idleState = !MathUtils.realGt(initialPos.x, cachedTransform.position.x)? 
								(isRunning? UnitIdleState.RUN_LEFT : UnitIdleState.MOVE_LEFT) : 
								(isRunning? UnitIdleState.RUN_RIGHT : UnitIdleState.MOVE_RIGHT);
			} 
			if(UnitIdleState.STAND != idleState) {
								
				// The target lies 100 units to one side so the unit keeps moving along the path;
				// moveTo returns true at the path's first or last waypoint, and the unit then
				// turns toward home.
				if(moveTo(cachedTransform.position + Vector3.right * 100 * (!isRight? -1 : 1), !isRunning)){	
					idleState = !MathUtils.realGt(initialPos.x, cachedTransform.position.x)? 
									(isRunning? UnitIdleState.RUN_LEFT : UnitIdleState.MOVE_LEFT) : 
									(isRunning? UnitIdleState.RUN_RIGHT : UnitIdleState.MOVE_RIGHT);
				}
			} else {
				setState(UnitState.STAND);
			}
			// Skipped at timeScale zero, where the division would be undefined.
			if(!MathUtils.realEq(0,Time.timeScale) && Random.Range(0, Mathf.RoundToInt(CHANGE_STATE_RND_COEFF / Time.timeScale)) == 0) 
				idleState = (UnitIdleState)Random.Range(0, IDLE_STATES_NUM);
		}
	}
	
	/// <summary>
	/// The destroyed flag makes repeat calls no-ops. Otherwise it frees the unit's tower slot,
	/// removes its sprite and health bar, counts the death for achievements and destroys the
	/// object.
	/// </summary>
	public virtual void destroy(){
		if(destroyed)
			return;
		destroyed = true;
		CastleBase tower = (CastleBase)(cachedTransform.parent.GetComponent(typeof(CastleBase)));
		tower.unitDead(indexInTower);
		UnitAnimator anim = (UnitAnimator)(GetComponent(typeof(UnitAnimator)));	
		anim.destroy();
		AchievementsParamCounter.incIntParameter(AchievementsIntParameter.UNITS_DEAD);
		Destroy(gameObject);
	}
	
	/// <summary>
	/// killed is set at once so attacks, bonuses and idling stop, while the actual destroy waits
	/// DEATH_ANIM_DELAY seconds to let the death animation play.
	/// </summary>
	private void kill(){
		setState(UnitState.DEATH);
		killed = true;
		if(null != deathSound)
			AudioSource.PlayClipAtPoint(deathSound, Vector3.zero);
		// Invoke finds the method by name, so renaming destroy breaks this call without a compile
		// error.
		Invoke("destroy", DEATH_ANIM_DELAY);	
	}
	
	public virtual void setTowerIndex(int index){
		indexInTower = index;
	}
	
	/// <summary>
	/// Changes base values permanently; the health bar is not refreshed here.
	/// </summary>
	public virtual void applyBonusFromFlag(UnitBonus bonus){
		baseDamage += bonus.damage;
		baseHealth += bonus.health;
	}
	
	public virtual void setBonusFromTower(TowerUpgrade bonus){
		if(killed || destroyed)
			return;
		bonusFromTower = bonus;
		// The new maximum is base health plus the tower's healthUp, passed with the current
		// health.
		uAnim.updateInitialHealth(baseHealth + bonusFromTower.healthUp, getHealth());
	}
	
	public virtual int getAggro(){
		return baseAggro + bonusFromTower.aggroUp;
	}
	
	public virtual int getDamage(){
		return baseDamage + bonusFromTower.damageUp;
	}
		
	public virtual int getHealth(){
		// E.g. base 10, damage taken 7, tower healthUp 5 gives 8; without a tower bonus it gives
		// 3.
		return baseHealth - damageFromEnemies + (null == bonusFromTower? 0 : bonusFromTower.healthUp);
	}
	
	/// <summary>
	/// Positions are copied once, so later moves of the waypoint objects do not change the path;
	/// moveTo treats higher indices as further right.
	/// </summary>
	public virtual void setWaypoints(GameObject[] waypoints){	
		int len = waypoints.Length;
		this.waypoints = new Vector3[len];
		for(int i = 0; i < len; ++i){
			this.waypoints[i] = waypoints[i].transform.position;
		}
		rawWP = waypoints;
	}
	
	public virtual bool canAggr(){
		return getAggro() > aggredEnemies.Count;
	}
	
	public virtual void aggredEnemyDead(Transform enemy){
		aggredEnemies.Remove(enemy);
	}
	
	public virtual void attacked(float damage){
		if(killed || destroyed)
			return;
		// Fractions are dropped after adding: 3 taken plus a 2.7 hit stores 5.
		damageFromEnemies = (int)(damageFromEnemies + damage);
		uAnim.updateHealth(getHealth());
		if(MathUtils.realLsEq(getHealth(), 0))
			kill();
	}
	
	public virtual int getId(){
		return id;
	}
	
	//------------------------- WALK ------------------------------------------------//
	
	protected virtual bool moveTo(Vector3 target){
		return moveTo(target, false);
	}
	
	/// <summary>
	/// Finds the path segment holding the unit's x; outside every segment, or within
	/// X_MOVE_TO_RADIUS of the target's x, the unit stands. Otherwise it steps speed times
	/// deltaTime toward the segment end in the travel direction. Example: speed 20 and deltaTime
	/// 0.05 give a step of 1. Only at the path's last or first waypoint is the step clamped and
	/// reached reported; at an inner waypoint the full step is taken and the next call picks the
	/// next segment from the new x.
	/// </summary>
	protected virtual bool moveTo(Vector3 target, bool fromIdle){
		bool reached = false;
		int wayPointIndex = findWaypointIndex();
		if(-1 == wayPointIndex || Mathf.Abs(target.x - cachedTransform.position.x) < X_MOVE_TO_RADIUS) {			
			idle(true);
		} else {
			setState(!fromIdle?UnitState.MOVE:UnitState.IDLE);	
			float currSpeed = !fromIdle? speed:IDLE_SPEED;		
			Vector3 toWayPoint = Vector3.zero;	
			directionRight = false;
			// Moving right aims at the segment's right end, index plus one; moving left aims at
			// its left end, index.
			if(MathUtils.realGtEq(target.x, cachedTransform.position.x)){
				directionRight = true;
				wayPointIndex += 1;
			}
			toWayPoint = waypoints[wayPointIndex] + heightOffset - cachedTransform.position;
			toWayPoint.z = 0;
			// EPS makes the unit stop just short of the exact point; the result is clamped at
			// zero.
			float distToWayPoint = Mathf.Max(toWayPoint.magnitude - MathUtils.EPS, 0);
			float moveLength = currSpeed * Time.deltaTime;
			if(MathUtils.realLs(distToWayPoint, moveLength)){
				if((directionRight && wayPointIndex + 1 == waypoints.Length) || (!directionRight && 0 == wayPointIndex)){
					moveLength = distToWayPoint;
					reached = true;
				}
			}
			toWayPoint /= toWayPoint.magnitude;
			cachedTransform.position += toWayPoint * moveLength;
		}
		return reached;
	}
	
	/// <summary>
	/// Returns the first segment whose x-range contains the unit, or -1 when none does, including
	/// paths with fewer than two waypoints.
	/// </summary>
	private int findWaypointIndex(){
		int len = waypoints.Length - 1;
		float posX = cachedTransform.position.x;
		for(int i = 0; i < len; ++i)
			if(MathUtils.realBetween(posX, waypoints[i].x, waypoints[i + 1].x))
				return i;
		return -1;			
	}
	
	//-------------------------------- ANIMATION ------------------------------------//
	
	protected virtual void setState(UnitState state){
		// UnitAnimator restarts the animation only when the state differs from the last one, so
		// calling this every frame is fine.
		uAnim.animate(state, directionRight);
	}
	
	public virtual void setViewIsUpdated(bool value){
		viewIsUpdated = value;	
	}
	
	public virtual bool isKilled(){
		return killed;
	}
	
}
