/*
 * Melee unit that reacts when it is given a list of enemies inside its reach. It picks a target,
 * preferring the nearest enemy heading toward it, and lets subclasses take over through
 * performFarActions. Otherwise it walks toward the target, or, once within attackRadius, tries to
 * aggro it and strikes, no more often than attackDelay allows. Once any enemy has been aggroed,
 * strikes go to the first enemy in aggredEnemies rather than the chosen one.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class CloseCombatUnit : UnitController {
	/// <summary>
	/// Equals 0.5; isMovingToMe uses it as the smallest cosine that still counts as heading toward
	/// this unit.
	/// </summary>
	static float COS_60 = Mathf.Cos(Mathf.PI / 3);
	
	static float attackRadius = 30.0f;
	
	static float homeRadius = 3.0f;
	
	public AudioClip aggrSound;
	
	protected float attackTimeOld;

	// Use this for initialization
	public override void Awake() {
		base.Awake();
		// Setting the last attack time one delay into the past lets the first attack land at once.
		attackTimeOld = Time.time - attackDelay;
	}
	
	override public void enemiesInside(ArrayList enemies) {
		if (killed) return;
		
		if (0 == enemies.Count) return;
		
		Transform enemy = getNearestMovingToMeEnemy(enemies);

		if (performFarActions(enemy)) return;
		
		float dist = Vector3.Distance(cachedTransform.position, enemy.position);
		
		if (MathUtils.realLsEq(dist, attackRadius)) {
			tryToAggr(enemy);
			// Aggroed enemies take priority, so the unit keeps hitting the first one it aggroed.
			if (0 != aggredEnemies.Count)
				enemy = (Transform)aggredEnemies[0];
				
			attack(enemy);
		} else {
			moveTo(enemy.position);
		}
	}
	
	virtual protected bool performFarActions(Transform enemy) {
		return false;
	}
		
	virtual protected void tryToAggr(Transform enemy) {
		if (enemy && canAggr()) {
			EnemyController script = (EnemyController)enemy.GetComponent(typeof(EnemyController));

			if (script && !script.isAggred() && script.isAggrable(getId())) {
				if (null != aggrSound) AudioSource.PlayClipAtPoint(aggrSound, Vector3.zero);

				script.aggr(gameObject);
				aggredEnemies.Add(enemy);
			}
		}
	}

	private void attack(Transform enemy) {
		// The delay must be strictly exceeded, e.g. with attackDelay 1 and a last attack at 10.0,
		// the next strike comes only after 11.0.
		if (Time.time - attackTimeOld <= attackDelay) 
			return;
		
		setState(UnitState.ATTACK);
		
		EnemyController script = (EnemyController)enemy.GetComponent(typeof(EnemyController));
		script.attacked(getDamage());
				
		directionRight = MathUtils.realGtEq(enemy.position.x, cachedTransform.position.x);
		
		attackTimeOld = Time.time;
	}
		
	override public void idle(bool forceIdle) {
		base.idle(forceIdle);
	}
	
	private Transform getNearestMovingToMeEnemy(ArrayList enemies) {
		int amount = enemies.Count;
		
		float minDistMove = -1.0f;
		int nearestMoveInd = -1;
		
		float minDist = -1;	
		int nearestInd = -1;
		
		Vector3 pos = cachedTransform.position;
		
		for (int i = 0; i < amount; ++i) {
			GameObject enemy = (GameObject)enemies[i];
			
			float dist = Vector3.Distance(pos, enemy.transform.position);
			if (isMovingToMe(enemy.transform, pos)) {
				// The -1 check makes the first candidate win regardless of distance, because
				// minDistMove starts at -1.
				if (MathUtils.realLs(dist, minDistMove) || -1 == nearestMoveInd) {
					nearestMoveInd = i;
					minDistMove = dist;
				}
			}
			
			if (MathUtils.realLs(dist, minDist) || -1 == nearestInd) {
				nearestInd = i;
				minDist = dist;
			}
		}
		
		// Falls back to the nearest enemy overall when none is heading toward this unit.
		GameObject nearestEnemy = (GameObject)((-1 != nearestMoveInd)
			? enemies[nearestMoveInd] : enemies[nearestInd]);
		return nearestEnemy.transform;
	}
	
	private bool isMovingToMe(Transform enemy, Vector3 selfPos) {
		EnemyController script = (EnemyController)enemy.GetComponent(typeof(EnemyController));
		Vector3 dirE = script.getDirection();
		Vector3 dirA = selfPos - enemy.transform.position;
		dirA /= dirA.magnitude;
		float cosAngle = Vector3.Dot(dirE, dirA);
		// True when the enemy's direction lies within 60 degrees of the line toward this unit,
		// e.g. a cosine of 0.7 passes and 0.3 fails.
		return MathUtils.realLsEq(COS_60, cosAngle) && MathUtils.realGtEq(1.0f, cosAngle);
	}
}
