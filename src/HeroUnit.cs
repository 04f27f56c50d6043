/*
 * Hero version of the melee unit: health, damage and aggro come from a HeroParams built from saved
 * experience, and the unit registers itself with GameGlobals in Awake. It aggroes enemies without
 * the isAggrable check, and updateLevel raises at most one level per call.
 */
using UnityEngine;

[System.Serializable]
public class HeroUnit : CloseCombatUnit {
	HeroParams heroParams;
	
	public HeroUnit() {
		heroParams = new HeroParams();
	}

	public override void Awake() {
		base.Awake();
		GameGlobals.setHero(this);
	}
	
	override public int getHealth() {
		// Current health is the level's maximum minus the damage taken, so a level-up also raises
		// the remaining health.
		return heroParams.getHealth() - damageFromEnemies;
	}
		
	override public int getDamage() {
		return heroParams.getDamage();
	}
	
	override public int getAggro() {
		return heroParams.getAggro();
	}

	override protected void tryToAggr(Transform enemy) {
		if (enemy && canAggr()) {
			EnemyController script = (EnemyController)enemy.GetComponent(typeof(EnemyController));

			if (script && !script.isAggred()) {
				if (null != aggrSound) AudioSource.PlayClipAtPoint(aggrSound, Vector3.zero);

				script.aggr(gameObject);
				aggredEnemies.Add(enemy);
			}
		}
	}

	virtual public void updateLevel() {
		int exp = GameGlobals.getExp();
		if (heroParams.getNextLevelExp() <= exp)
			heroParams.incLevel();
	}
}
