using UnityEngine;

/// <summary>
/// Represents unit bullet behaviour. Attacks target by it's possition (or 
/// predicted possition in case if target moves). Damages it and destroys itself.
/// </summary>
[System.Serializable]
public class UnitBullet : BulletBase{
	public override void attackTarget (){
		var enemyScript = target.GetComponent(typeof(EnemyController)) as EnemyController;
		// Assumes the target carries an EnemyController.
		enemyScript.attacked(damage);
	}
	
	protected override void destroyBullet() {
		spriteManager.HideSprite(sprite);
		// Hidden rather than removed because the pooled bullet keeps its sprite for reuse.
		BulletsPool.getInstance().releaseUnitBullet(this);
	}
}
