/*
 * Moves one enemy along the waypoints of a path object, attacks units that hold it in melee or
 * come within its ranged radius, takes damage, and dies with rewards and optional loot. The
 * manager calls _Awake, _Start and then _Update each frame, so these steps run in the order the
 * manager chooses. Paired teleport waypoints hide the enemy for as long as walking the gap would
 * take. On death it plays its death state, then destroyEnemy notifies the trigger trackers, the
 * aggro unit, the animator and the manager.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[Serializable]
public class EnemyController : TrackerCallback
{
	public AudioClip deathSound;
	public GameObject wayToGo;
	public EnemyMoveSpeed movementSpeed = EnemyMoveSpeed.MOVE_SLOW;
	public EnemyAttackSpeed attackSpeed = EnemyAttackSpeed.ATTACK_SLOW;
	public int campDamage = 1;
	public float damage;
	public float health;
	public float gold;
	public float exp;
	public EnemyImmunity immunity = EnemyImmunity.IMMUNITY_LOW;
	public Transform bullet;
	public float attackRadius = -1;
	/// <summary>
	/// Extra achievement counters raised on a kill, in addition to the kill counter.
	/// </summary>
	public AchievementsIntParameter[] additionalOnKillAchParamToInc = null;
	private static float INVISIBLE_Z = 1000;
	private static float DEATH_ANIM_DELAY = 0.5f;
	private float speed;
	private float attackOldTime;
	private float attackDelay;
	/// <summary>
	/// Waypoint positions raised by heightOffset, so the sprite's centre sits half its height above
	/// the path.
	/// </summary>
	private Vector3[] way;
	private int wayLen;
	private bool[] isTeleport;
	private GameObject[] rawWP;
	private int nextPoint = 0;
	private EnemyState state = EnemyState.JUST_BORN;
	private Vector3 dir = Vector3.zero;
	private Vector2 velocity = Vector2.zero;
	private Vector3 heightOffset = Vector3.zero;
	/// <summary>
	/// Caches the aggro roll per unit id so each unit gets a fixed answer for this enemy.
	/// </summary>
	private Hashtable canBeAggred = new Hashtable();
	private bool aggred;
	private GameObject aggredUnit;
	private UnitController aggredUnitController;
	private ArrayList trackers = new ArrayList();
	private bool destroyed;
	
	private GameObject nearUnit;
	private EnemiesTracker enemiesTracker;
	private Transform loot;
	private Transform cachedTransform;
	private int id = -1;
	private EnemyAnimator eAnim;
	/// <summary>
	/// Until Time.time reaches this value the enemy stays hidden after a teleport.
	/// </summary>
	private float timeToAppearAfterTeleporting;
	private bool killed = false;
	private bool inCave;
	
	public virtual void _Awake()
	{
		// init runs only once across all enemies, so repeating the call here costs nothing.
		EnemyParameters.init();
		speed = EnemyParameters.getMoveSpeed(movementSpeed);
		attackDelay = EnemyParameters.getAttackReloadTime(attackSpeed);
		cachedTransform = transform;
	}
	
	public virtual void _Start()
	{
		eAnim = (EnemyAnimator)GetComponent(typeof(EnemyAnimator));
		heightOffset.y = 0.5f * eAnim.getHeight();
		Way wayComponent = (Way)wayToGo.GetComponent(typeof(Way));
		rawWP = wayComponent.waypoint;
		wayLen = rawWP.Length;
		way = new Vector3[wayLen];
		isTeleport = new bool[wayLen];
		for (int i = 0; i < wayLen; i++)
		{
			GameObject cur = rawWP[i];
			way[i] = cur.transform.position + heightOffset;
			Waypoint waypoint = (Waypoint)cur.GetComponent(typeof(Waypoint));
			isTeleport[i] = waypoint.isTeleport;
		}
		if (0 < wayLen)
		{
			cachedTransform.position = way[0];
			nextPoint++;
			// Starts on the first waypoint heading for the second, so a path with waypoints needs
			// at least two of them.
			dir = way[nextPoint] - cachedTransform.position;
			dir /= dir.magnitude;
		}
		state = EnemyState.MOVE;
		// Backdates the last attack by a full reload, so the first attack can fire as soon as any
		// time has passed.
		attackOldTime = Time.time - attackDelay;
	}
	
	public virtual void destroyEnemy()
	{
		// Several callers can reach this, so only the first call tears down and reports the death.
		if (destroyed)
		{
			return;
		}
		int trLen = trackers.Count;
		for (int i = 0; i < trLen; i++)
		{
			if (null != trackers[i])
			{
				ObjectsInTriggerTracker tr = (ObjectsInTriggerTracker)trackers[i];
				tr.OnCollidersDeath(gameObject);
			}
		}
		if (aggred && null != aggredUnit)
		{
			aggredUnitController.aggredEnemyDead(transform);
		}
		EnemyAnimator enemyAnimator = (EnemyAnimator)GetComponent(typeof(EnemyAnimator));
		enemyAnimator.destroy();
		enemiesTracker.onEnemyDeath(id);
		Destroy(gameObject);
		destroyed = true;
	}

	public virtual void _Update()
	{
		_Update(Time.deltaTime);
	}
	
	public virtual void _Update(float deltaTime)
	{
		if (killed)
		{
			return;
		}
		// While hidden after a teleport, the enemy neither moves nor attacks, and isInCave reports
		// it as hidden.
		if (Time.time < timeToAppearAfterTeleporting)
		{
			inCave = true;
			return;
		}
		inCave = false;
		Vector3 pos = cachedTransform.position;
		// Restoring z from the target waypoint also brings the enemy back from the hidden depth
		// after a teleport.
		pos.z = way[nextPoint].z;
		cachedTransform.position = pos;
		if (aggred)
		{
			// A melee-held enemy attacks and stands still; a destroyed holder releases it and it
			// moves on.
			if (aggredUnit)
			{
				attack(aggredUnit, aggredUnitController);
				velocity = Vector2.zero;
				return;
			}
			else
			{
				aggred = false;
			}
		}
		bool nearAttack = false;
		// Several enemies have no ranged attack
		if (null != bullet)
		{
			float nearUnitDist = getNearUnitDist();
			// A ranged attack keeps the enemy moving, and the state stays ATTACK because MOVE is
			// not set below.
			if (MathUtils.realLsEq(nearUnitDist, attackRadius))
			{
				nearAttack = true;
				attack(nearUnit, null);
			}
		}
		dir = way[nextPoint] - cachedTransform.position;
		float len = dir.magnitude;
		float currentSpeed = speed * deltaTime;
		// The step is capped at the remaining distance, so the enemy stops exactly on the waypoint
		// instead of overshooting it.
		if (MathUtils.realLsEq(len, currentSpeed))
		{
			currentSpeed = len;
			nextPoint++;
			bool shouldReturn = false;
			if (isTeleport[nextPoint - 1] && isTeleport[nextPoint])
			{
				// Teleport enemy
				cachedTransform.position = way[nextPoint];
				Vector3 hiddenPos = cachedTransform.position;
				hiddenPos.z = INVISIBLE_Z;
				cachedTransform.position = hiddenPos;
				// Hidden time equals walking time over the gap, e.g. teleport points 84 units
				// apart at speed 42 hide the enemy for 2 seconds.
				timeToAppearAfterTeleporting = Time.time + (way[nextPoint] - way[nextPoint - 1]).magnitude / speed;
				nextPoint++;
				shouldReturn = true;
			}
			if (wayLen <= nextPoint)
			{
				// Enemy reached camp
				GameGlobals.subLife(campDamage);
				destroyEnemy();
				shouldReturn = true;
			}
			if (shouldReturn)
			{
				return;
			}
		}
		dir /= dir.magnitude;
		if (!nearAttack)
		{
			state = EnemyState.MOVE;
		}
		// Velocity is in units per second, since the per-frame step is divided back by deltaTime.
		velocity = dir * currentSpeed / deltaTime;
		cachedTransform.position = (cachedTransform.position + dir * currentSpeed);
		if (nearAttack)
		{
			// Turns the facing toward the target so the animator mirrors the sprite to face it.
			dir = nearUnit.transform.position - cachedTransform.position;
		}
	}
	
	public virtual void attack(GameObject unit, UnitController unitController)
	{
		// ATTACK_ALT is shown only for a melee hold by an enemy that also has a ranged weapon.
		state = (aggred && null != aggredUnit && null != bullet) ?
				EnemyState.ATTACK_ALT : EnemyState.ATTACK;
		// Still reloading: the animation state changes, but no damage is dealt.
		if (Time.time - attackOldTime <= attackDelay)
		{
			return;
		}
		if (aggred && aggredUnit)
		{
			unitController.attacked(damage);
		}
		else if (null != bullet)
		{
			emitBullet(unit.transform);
		}		
		attackOldTime = Time.time;
	}
	
	private void emitBullet(Transform target)
	{
		// The bullet starts at the enemy's x and y but on the target's z layer.
		Transform newBullet = (Transform)Instantiate(bullet,
				new Vector3(transform.position.x, transform.position.y, target.position.z),
				bullet.rotation);
		EnemyBullet enemyBullet = (EnemyBullet)newBullet.GetComponent(typeof(EnemyBullet));
		enemyBullet.target = target;
		enemyBullet.damage = damage;
	}
	
	public virtual void attacked(float damage)
	{
		if (killed || destroyed)
		{
			return;
		}
		health -= damage;
		// The bar is given zero rather than negative health.
		eAnim.updateHealthBar(MathUtils.realMax(health, 0));
		if (MathUtils.realLsEq(health, 0))
		{
			if (aggredUnit)
			{
				// A dying enemy gets one last melee attack on its holder, which still obeys the
				// reload check.
				attack(aggredUnit, aggredUnitController);
			}
			// Gold and experience are truncated to whole numbers.
			GameGlobals.addGold((int)gold);
			GameGlobals.addExp((int)exp);
			emitLoot();
			kill();
		}
	}
	
	public virtual bool isAggred()
	{
		return aggred;
	}
	
	public virtual void aggr(GameObject unit)
	{
		if (unit)
		{
			aggredUnit = unit;
			aggredUnitController = (UnitController)unit.GetComponent(typeof(UnitController));
			if (aggredUnitController)
			{
				dir = unit.transform.position - cachedTransform.position;
				dir /= dir.magnitude;
				aggred = true;
			}
		}
	}
	
	public virtual EnemyState getState()
	{
		return state;
	}
	
	public virtual Vector3 getDirection()
	{
		return dir;
	}
	
	public override void register(ObjectsInTriggerTracker tracker)
	{
		trackers.Add(tracker);
	}
	
	public override void unregister(ObjectsInTriggerTracker tracker)
	{
		trackers.Remove(tracker);
	}
	
	public override bool toTrack()
	{
		return !killed && !destroyed;
	}
	
	public virtual bool isAggrable(int unitId)
	{
		if (!canBeAggred.ContainsKey(unitId))
		{
			canBeAggred[unitId] = EnemyParameters.isAggrable(movementSpeed, immunity);
		}
		return (bool)canBeAggred[unitId];
	}
	
	public virtual bool needNearUnit()
	{
		// True for a ranged enemy whose current near unit is missing or out of range, so it asks
		// for a new one.
		return null != bullet && MathUtils.realGt(getNearUnitDist(), attackRadius);
	}
	
	private float getNearUnitDist()
	{
		return null == nearUnit ? float.MaxValue :
			Vector3.Distance(nearUnit.transform.position, cachedTransform.position);
	}
	
	public virtual void setNearUnit(GameObject unit)
	{
		float curDist = getNearUnitDist();
		float newDist = null == unit ? float.MaxValue :
			Vector3.Distance(unit.transform.position, cachedTransform.position);
		// The unit is replaced only while the current one is out of range, and only by one at
		// least as close; a null unit counts as infinitely far.
		if (MathUtils.realLsEq(newDist, curDist) && MathUtils.realGt(curDist, attackRadius))
		{
			nearUnit = unit;
		}
	}
	
	public virtual void setEnemiesTracker(EnemiesTracker tracker)
	{
		enemiesTracker = tracker;
	}
	
	public virtual void setLoot(Transform loot)
	{
		this.loot = loot;
	}
	
	private void emitLoot()
	{
		float depth = -0.5f;
		if (!loot) {
			return;
		}
		Vector3 lootPos = transform.position;
		Transform lootInstance = (Transform)Instantiate(loot, transform.position, loot.rotation);
		LootController controller = (LootController)lootInstance.GetComponent(typeof(LootController));
		// The enemy sits heightOffset above the path, so subtracting it and adding half the loot's
		// height rests the loot on the path.
		lootPos.y += (0.5f * controller.spriteInfo.worldSize.y - heightOffset.y);
		lootPos.z += depth;
		lootInstance.position = lootPos;
		// The loot is tied to the path segment the enemy was on when it died.
		controller.setEdge(rawWP[nextPoint - 1], rawWP[nextPoint]);
	}
	
	public virtual void setId(int id)
	{
		this.id = id;
	}
	
	public virtual Vector2 getVelocity()
	{
		return velocity;
	}
	
	private void kill()
	{
		if (killed)
		{
			return;
		}
		if (null != deathSound)
		{
			AudioSource.PlayClipAtPoint(deathSound, Vector3.zero);
		}
		AchievementsParamCounter.incIntParameter(AchievementsIntParameter.ENEMIES_KILLED);
		if (null != additionalOnKillAchParamToInc)
		{
			int len = additionalOnKillAchParamToInc.Length;
			for (int i = 0; i < len; i++)
			{
				AchievementsParamCounter.incIntParameter(additionalOnKillAchParamToInc[i]);
			}
		}
		state = EnemyState.DEATH;
		killed = true;
		// Removal waits DEATH_ANIM_DELAY seconds so the death animation can play; killed blocks
		// further updates and damage meanwhile.
		Invoke("destroyEnemy", DEATH_ANIM_DELAY);
	}
	
	public virtual Vector3 getPos()
	{
		return cachedTransform.position;
	}
	
	public virtual bool isInCave()
	{
		// Enemies at extra-fast speed, such as path markers, also count as hidden.
		return inCave || MathUtils.realEq(speed, EnemyParameters.getMoveSpeed(EnemyMoveSpeed.MOVE_EXTRA_FAST));
	}
	
	public virtual float getHeightOffset()
	{
		return heightOffset.y;
	}
	
	public virtual void setDefaultSpeed()
	{
		speed = EnemyParameters.getMoveSpeed(movementSpeed);
	}
	
	public virtual void setSlowSpeed()
	{
		speed = EnemyParameters.getMoveSpeed(EnemyMoveSpeed.MOVE_SLOW);
	}
	
	public virtual void setExtraFastSpeed()
	{
		speed = EnemyParameters.getMoveSpeed(EnemyMoveSpeed.MOVE_EXTRA_FAST);
	}
}
