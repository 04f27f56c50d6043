/*
 * Recycles unit bullets instead of destroying them, keeping inactive bullet transforms in lists
 * keyed by object name inside one lazily created instance. A bullet enters a list through
 * releaseUnitBullet, and getUnitBullet later reactivates and re-aims it. resetState discards the
 * whole pool.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Manages unit bullets pool ready to be reused 
/// </summary>
[System.Serializable]
public class BulletsPool {
	private static BulletsPool pool;
	private Hashtable bullets;
	
	private BulletsPool (){
		bullets = new Hashtable();
	}
	
	public static BulletsPool getInstance() {
		if (null == pool)
			pool = new BulletsPool();
		return pool;
	}
	
	/// <summary>
	/// Returns null when no free bullet with the prefab's name exists, which leaves creation to the
	/// caller. Otherwise it takes the last entry of that name's list.
	/// </summary>
	public virtual Transform getUnitBullet ( Transform bullet ,   Transform enemy  ,   Vector3 pos  ,   float damage  ){
		// bullets pool
		var name = bullet.name;
		var hasBulletsBucket = bullets.Contains(name);
		ArrayList bulletsBucket = null;
		var bulletsCounter = 0;
		if (hasBulletsBucket) {
			bulletsBucket = bullets[name] as ArrayList;
			bulletsCounter = bulletsBucket.Count;
			hasBulletsBucket = hasBulletsBucket && (0 != bulletsCounter);
		}
		if (!hasBulletsBucket) {
			return null;
		}
		var unitBullet = bulletsBucket[bulletsCounter - 1] as Transform;
		unitBullet.position = pos;
		bulletsBucket.RemoveAt(bulletsCounter - 1);
		unitBullet.gameObject.active = true;
		var bulletController = unitBullet.GetComponent(typeof(UnitBullet)) as UnitBullet;
		bulletController.target = enemy;
		bulletController.damage = damage;
		var enemyController = enemy.GetComponent(typeof(EnemyController)) as EnemyController;
		bulletController.targetSpeed = enemyController.getVelocity();
		unitBullet.name = name;
		// Start is called here by hand because Unity runs it only once per component, and a reused
		// bullet must recompute its arc for the new target.
		bulletController.Start();
		return unitBullet;
	}
	
	public virtual void  releaseUnitBullet ( BulletBase bulletController ){
		bulletController.clearBullet();
		var transform = bulletController.getTransform();
		transform.gameObject.active = false;
		var name = transform.name;
		if (!bullets.Contains(name)){
			bullets.Add(name, new ArrayList());
		}
		var bulletsBucket = bullets[name] as ArrayList;
		bulletsBucket.Add(transform);
	}
	
	public static  void  resetState (){
		pool = null;
	}
}
