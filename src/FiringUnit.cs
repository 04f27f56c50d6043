/*
 * Ranged unit: whenever enemies are inside its reach it switches to the attack state and, no more
 * often than attackDelay allows, fires at a randomly chosen enemy. A bullet comes from the shared
 * BulletsPool when the pool returns one; otherwise a new bullet is instantiated and given the
 * target, damage and the target's velocity.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class FiringUnit : UnitController {
	public Transform bullet;
	public Transform extBullet;
	
	float attackTimeOld;
	
	public FiringUnit() {
	}
		
	// Use this for initialization
	public override void Awake() {
		base.Awake();
	}
	
	public override void Start() {
		// Back-dating the last shot by one delay lets the first shot fire at once.
		attackTimeOld = Time.time - attackDelay;
	}
	
	public override void enemiesInside(ArrayList enemies) {
		if (killed || 0 == enemies.Count) return;
		
		setState(UnitState.ATTACK);
		
		if (Time.time - attackTimeOld <= attackDelay)	return;
		
		// The integer overload of Random.Range excludes its upper bound, so any enemy index from 0
		// to Count - 1 can be picked.
		GameObject enemy = (GameObject)enemies[Random.Range(0, enemies.Count)];
		Transform target = enemy.transform;
				
		directionRight = MathUtils.realGtEq(target.position.x, cachedTransform.position.x);
		
		emitBullet(target);
		
		attackTimeOld = Time.time;
	}
	
	private void emitBullet(Transform target) {
		// Once viewIsUpdated is true, extBullet replaces the bullet prefab for this and all later
		// shots.
		if (viewIsUpdated) bullet = extBullet;
		
		// The bullet takes the target's z so that it travels in the target's plane.
		Vector3 bulletPos = new Vector3(transform.position.x, transform.position.y, target.position.z);
		
		// A non-null result means a pooled bullet was set up, so no new instance is made.
		if (null != BulletsPool.getInstance().getUnitBullet(bullet, target, bulletPos, getDamage()))
			return;
		
		Transform newBullet = (Transform)Instantiate(
			bullet, bulletPos,
				bullet.rotation);

		// Keeps the prefab's name rather than the "(Clone)" suffix Unity adds to instances.
		newBullet.name = bullet.name;
		
		UnitBullet script = (UnitBullet)newBullet.GetComponent(typeof(UnitBullet));
		script.target = target;
		script.damage = getDamage();
		
		EnemyController enemy = (EnemyController)target.GetComponent(typeof(EnemyController));
		script.targetSpeed = enemy.getVelocity();
	}
}
