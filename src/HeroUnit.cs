using UnityEngine;

[System.Serializable]
public class HeroUnit : CloseCombatUnit {
	/// <summary>
	/// HeroParams reads saved experience when the object is constructed.
	/// </summary>
	HeroParams @params;
	
	public HeroUnit() {
		@params = new HeroParams();
	}

	public override void Awake() {
		base.Awake();
		GameGlobals.setHero(this);
	}
	
	override public int getHealth() {
		// Max health comes from the hero level; damage taken is subtracted from it.
		return @params.getHealth() - damageFromEnemies;
	}
		
	override public int getDamage() {
		return @params.getDamage();
	}
	
	override public int getAggro() {
		return @params.getAggro();
	}

	/// <summary>
	/// Unlike other melee units, the hero can aggro any enemy that is not already aggroed, without
	/// the isAggrable check.
	/// </summary>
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

	/// <summary>
	/// Goes up at most one level per call even if experience covers several thresholds.
	/// </summary>
	virtual public void updateLevel() {
		int exp = GameGlobals.getExp();
		if (@params.getNextLevelExp() <= exp)
			@params.incLevel();
	}
}
