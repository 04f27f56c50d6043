/*
 * Melee unit that also shoots: through performFarActions, enemies farther than closeCombatDistance
 * are shot at instead of approached, while closer ones go through the CloseCombatUnit melee logic.
 * Both kinds of attack share attackTimeOld, so they obey a single attackDelay.
 */
using UnityEngine;

[System.Serializable]
public class MixedTypeUnit : CloseCombatUnit {
	
	public Transform bullet;
	
	public float closeCombatDistance;
	
	public MixedTypeUnit() {
		closeCombatDistance = 45;
	}
	
	override protected bool performFarActions(Transform enemy) {
		float dist = Vector3.Distance(cachedTransform.position, enemy.position);
		
		// With the default of 45, an enemy 40 away is left to melee and one 50 away is shot at.
		if (MathUtils.realLsEq(dist, closeCombatDistance))
			return false;
		
		attackFarUnit(enemy);
		return true;
	}
	
	private void attackFarUnit(Transform enemy) {
		// The state is set before the cooldown check, so the ranged pose stays on between shots.
		setState(UnitState.ATTACK_ALT);
		
		if (Time.time - attackTimeOld <= attackDelay) return;
		
		emitBullet(enemy);
		
		directionRight = MathUtils.realGtEq(enemy.position.x, cachedTransform.position.x);
			
		attackTimeOld = Time.time;		
	}
	
	private void emitBullet(Transform target) {
		EnemyController enemy = (EnemyController)target.GetComponent(typeof(EnemyController));
		
		Transform newBullet = (Transform)Instantiate(
			bullet, new Vector3(
				cachedTransform.position.x, cachedTransform.position.y, target.position.z), 
					bullet.rotation);
					
		UnitBullet script = (UnitBullet)newBullet.GetComponent(typeof(UnitBullet));
		script.target = target;
		
		script.targetSpeed = enemy.getVelocity();
		
		script.damage = getDamage();
	}
}
