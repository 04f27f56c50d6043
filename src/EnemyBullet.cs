using UnityEngine;

/// <summary>
/// Represents enemy bullet behaviour. Attacks target by it's possition (or 
/// predicted possition in case if target moves). Damages it and destroys itself.
/// </summary>
[System.Serializable]
public class EnemyBullet : BulletBase{
	public override void attackTarget (){
		var unitScript = target.GetComponent(typeof(UnitController)) as UnitController;
		// Assumes the target carries a UnitController.
		unitScript.attacked(damage);
	}
	
	protected override void destroyBullet (){
		spriteManager.RemoveSprite(sprite);
		// Enemy bullets are not pooled; the sprite is removed and the object destroyed.
		Destroy(gameObject);
	}
}
