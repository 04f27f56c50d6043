/*
 * Runs the player's camp building. Awake reads the saved camp level, looks up that level's
 * parameters and publishes health, level and the camp itself through GameGlobals. Start spawns the
 * hero and the aquilifer beside the camp and begins paying gold once per second. Each frame,
 * Update passes the enemies inside the camp's trigger to the hero and lets enemies that need a
 * nearby unit target the hero. An upgrade charges the next level's price, raises the base's lives,
 * grants experience and refreshes the units' look at the view-change level.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class CampController : CastleBase
{
	public Transform upgradeIcon;
	public GameObject[] waypoints;
	public Transform aquiliferUnit;
	
	private Transform upgradeClone;
	private static float GOLD_PRODUCE_INTERVAL = 1.0f;
	private static Vector2 UPGRADE_ICON_OFFSET = new Vector2(-1.5f, -0.5f);
	private static int DEFAULT_LEVEL = 1;
	private static String LEVEL_SAVE_KEY = "CampLevel";
	
	private CampParameters _params;
	private UnitController uController;
	private GameObject heroUnit;
	private GameObject aquilifer;
	private AquiliferUnit aController;

	private static String GUI_OBJECT_NAME = "GUI";
	private GUIController guiController;
	
	public override void Awake()
	{
		base.Awake();
		// When nothing has been saved, the level falls back to 1. saveState writes the value under
		// the same key.
		level = PlayerPrefs.GetInt(LEVEL_SAVE_KEY, DEFAULT_LEVEL);
		
		// The parameter table stays unbuilt until init runs, so init must come before any
		// getCampParameters call.
		CampLevelParameters.init();
		_params = CampLevelParameters.getCampParameters(level);
		
		GameGlobals.setBaseLifes(_params.health);
		GameGlobals.setCampLevel(level);
		GameGlobals.setCamp(this);
		
		var guiGO = GameObject.Find(GUI_OBJECT_NAME);
		guiController = (GUIController) guiGO.GetComponent(typeof(GUIController));
	}
	
	public override void Start()
	{
		base.Start();
		//unit cloning
		instUnit();
		instAquailifer();
		produceGold();
		// Gold is paid once immediately and then every GOLD_PRODUCE_INTERVAL seconds.
		InvokeRepeating("produceGold", GOLD_PRODUCE_INTERVAL, GOLD_PRODUCE_INTERVAL);
	}
	
	public virtual void Update()
	{
		// hero actions
		performUnitActions();
	}
	
	private void performUnitActions()
	{
		if (!uController) return;
		
		// retreive all enemies in a circle
		var enemies = enemyTracker.getObjects();
		var enemiesRemained = enemies.Count;
		
		// The hero idles when no enemies are tracked and otherwise receives the whole list.
		if (enemiesRemained == 0)
			uController.idle(false);
		else 
			uController.enemiesInside(enemies);
		
		// while first target might be too close to reach, tell witch enemies allowed to attack hero
		if (enemies.Count > 0 && heroUnit)
			registerUnitsForEnemies(enemies);
	}
	
	/// <summary>
	/// Only enemies whose needNearUnit returns true are given the hero as their near unit. The
	/// others are left unchanged.
	/// </summary>
	private void registerUnitsForEnemies(ArrayList enemies)
	{
		int enemiesCount = enemies.Count;
		// if enemy's attack type is 'KEEP_FROM_BASE', then allow him to attack
		for (int i=0; i<enemiesCount; ++i)
		{
			GameObject enemy = (GameObject) enemies[i];
			EnemyController eController = (EnemyController) enemy.GetComponent(typeof(EnemyController));
			if (eController.needNearUnit())
				eController.setNearUnit(heroUnit);
		}
	}
	
	public override void unitDead(int index)
	{
		// The index is ignored. The single hero is recreated by instUnit after unitsRespawnTime
		// seconds.
		Invoke("instUnit", unitsRespawnTime);
	}
	
	private void instUnit()
	{
		Transform heroTrans = (Transform)Instantiate(unit, transform.position, unit.rotation);
		heroTrans.parent = gameObject.transform;
		
		UnitAnimator anim = (UnitAnimator) heroTrans.GetComponent(typeof(UnitAnimator));
		anim.initAnimations();
		
		Vector3 position = transform.position;
		// The hero is shifted left by half the camp's width. Its vertical centre is offset by half
		// the height difference, so a camp 2 high with a hero 1 high gives y -= 0.5.
		position.x += -0.5f * spriteInfo.worldSize.x;
		position.y += 0.5f * (anim.spriteInfo.worldSize.y - spriteInfo.worldSize.y);
		position.z = unit.position.z - position.z;
		heroTrans.position = position;
		
		heroUnit = heroTrans.gameObject;
		uController = (UnitController) heroTrans.GetComponent(typeof(UnitController));
		uController.setTowerIndex(0);
		uController.setWaypoints(getWaypoints());
		uController.setBonusFromTower(new TowerUpgrade());
	}
	
	protected override bool touched()
	{
		// The upgrade icon appears while the level is below either TowerUpgradeTable.LEVELS_NUM or
		// the hero's max camp level. It shows the next level's price.
		if (TowerUpgradeTable.LEVELS_NUM > level || new HeroParams().getMaxCampLevel() > level)
			upgradeClone = showIcon(upgradeIcon, Camera.main.WorldToScreenPoint(transform.position), UPGRADE_ICON_OFFSET, CampLevelParameters.getCampParameters(level+1).price);
			
		circlesSpriteManager.ShowSprite(visCircleSprite);
		
		guiController.showAbilities();
		return true;
	}
	
	public override bool untouch()
	{
		if (upgradeClone)
			Destroy(upgradeClone.gameObject);
		
		circlesSpriteManager.HideSprite(visCircleSprite);
		return true;
	}
	
	public override bool canUpgrade()
	{
		// An upgrade needs a next level within the table and enough gold for that level's price.
		var ok = CampLevelParameters.LEVELS_NUM > level;
		if (ok)
		{
			ok = GameGlobals.canBuy(CampLevelParameters.getCampParameters(level+1).price);
		}
		return ok;
	}
	
	public override void onUpgrade()
	{
		if (!canUpgrade()) return;
		
		// The base call increments level first, so the parameters fetched after it, including the
		// price charged, belong to the new level.
		base.onUpgrade();
		_params = CampLevelParameters.getCampParameters(level);
		GameGlobals.buy(_params.price);
		GameGlobals.setBaseLifes(_params.health);
		GameGlobals.addExp(_params.exp);
		GameGlobals.setCampLevel(level);

		// The units' sprites are refreshed only on the upgrade that reaches the view-change level,
		// matching the camp's own sprite swap in the base class.
		if (level == VIEW_UPDATE_BOUND_LEVEL)
		{
			UnitAnimator anim;
			if (null != heroUnit)
			{
				anim = (UnitAnimator) heroUnit.GetComponent(typeof(UnitAnimator));
				anim.updateView();
			}
			if (null != aquilifer)
			{
				anim = (UnitAnimator) aquilifer.GetComponent(typeof(UnitAnimator));
				anim.updateView();
			}
		}
	}
	
	private GameObject[] getWaypoints()
	{
		return waypoints;
	}
	
	private void produceGold()
	{
		// Fractions carry over between ticks. With 0.20001 per tick, five ticks reach about
		// 1.00005, so one gold is paid and about 0.00005 remains.
		goldAccumulation += _params.goldPerSecond;
		var wholeGold = Mathf.FloorToInt(goldAccumulation);
		GameGlobals.addGold(wholeGold);
		goldAccumulation -= wholeGold;
	}
	
	private float goldAccumulation;
	
	/// <summary>
	/// Returns null until Start has run instAquailifer.
	/// </summary>
	public virtual AquiliferUnit getAquilifer()
	{
		return aController;
	}
	
	private void instAquailifer()
	{
		Transform aquiliferTrans = (Transform)Instantiate(aquiliferUnit, transform.position, aquiliferUnit.rotation);
		aquiliferTrans.parent = gameObject.transform;
		
		UnitAnimator anim = (UnitAnimator) aquiliferTrans.GetComponent(typeof(UnitAnimator));
		anim.initAnimations();
		
		Vector3 position = transform.position;
		position.y += 0.5f * (anim.spriteInfo.worldSize.y - spriteInfo.worldSize.y);
		position.z = aquiliferUnit.position.z - position.z;
		aquiliferTrans.position = position;
		
		aquilifer = aquiliferTrans.gameObject;
		aController = (AquiliferUnit) aquiliferTrans.GetComponent(typeof(AquiliferUnit));
		aController.setWaypoints(getWaypoints());
	}
	
	public virtual void saveState()
	{
		PlayerPrefs.SetInt(LEVEL_SAVE_KEY, level);
	}
}
