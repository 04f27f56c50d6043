/*
 * Runs a tower that stands on a flag, keeps up to three units in fixed slots, and handles selling
 * and upgrading. Start calls tryToInst, which succeeds only if setDestFlag gave a target before
 * then. If it succeeds, the tower moves onto the flag and fills its slots; if not, it refunds
 * price and destroys itself. Each frame after that, Update drives the units against the enemies
 * that enemyTracker reports. The arrays isUnitPlaceFree, uControllers and units share a slot
 * index, and unitDead and instUnit keep them in step.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class CastleController : CastleBase {

	/// <summary>
	/// Base of the sell price and the refund if no flag was set; each upgrade adds its own price.
	/// Sell value is round(0.7 * price) on a perfect match, else round(0.6 * price); for example,
	/// price 10 sells for 7 or 6.
	/// </summary>
	public int price = 10;

	/// <summary>
	/// Indexed by the integer value of the flag's type, so it needs an entry for every flag type.
	/// </summary>
	public FlagMatchType[] matching;

	/// <summary>
	/// Applied to new units only on PERFECT_MATCH; antiBonus only on NOT_MATCH; any other match
	/// kind gets neither.
	/// </summary>
	public UnitBonus bonus;

	public UnitBonus antiBonus;

	public TowerUpgradeTable upgradeTable;

	public Transform sellIcon;

	public Transform upgradeIcon;

	public AchievementsIntParameter specialOnBuildAch;

	private static Color[] MATCH_COLOR = new Color[]{
		new Color(0.002f, 0.2f, 0.065f, 0.85f),
		new Color(0.002f, 0.2f, 0.065f, 0.85f),
		new Color(0.375f, 0.96f, 0.225f, 0.85f)
	};

	private static Rect VEIWPORT_CENTRAL_RECT = new Rect(0.3f, 0.3f, 0.4f, 0.4f);
	private static float CAMERA_SPEED = 2.0f;
	/// <summary>
	/// Sizes the slot arrays; unitDead rejects any index outside 0 to 2.
	/// </summary>
	private static int MAX_UNITS_NUM = 3;
	/// <summary>
	/// Enemy-to-unit registration runs on one frame in every four.
	/// </summary>
	private static int FRAMES_SIEVE = 4;
	private static Vector2 UPGRADE_ICON_OFFSET = new Vector2(-1.5f, -0.5f);
	private static Vector2 SELL_ICON_OFFSET = new Vector2(0.5f, -0.5f);
	/// <summary>
	/// Seconds before the icon objects are destroyed after untouch.
	/// </summary>
	private static float ICONS_DISSAPEAR_DELAY = 0.2f;
	private static float PERFECT_MATCH_SELL_COEFF = 0.7f;
	private static float NON_PERFECT_MATCH_SELL_COEFF = 0.6f;

	private Transform sellClone;
	private Transform upgradeClone;

	/// <summary>
	/// Count of living units; tryToInst spawns until it equals unitsNumber.
	/// </summary>
	private int unitsInsted = 0;

	/// <summary>
	/// Running stat total: starts as the table entry for the current level and grows with each
	/// upgrade through addUpgrade.
	/// </summary>
	private TowerUpgrade cumLevelBonus;

	/// <summary>
	/// True means the slot is empty; the uControllers and units entries at that index hold meaning
	/// only while it is false.
	/// </summary>
	private bool[] isUnitPlaceFree = new bool[MAX_UNITS_NUM];
	private UnitController[] uControllers = new UnitController[MAX_UNITS_NUM];
	private GameObject[] units = new GameObject[MAX_UNITS_NUM];

	private CastleInstListener instListener;

	/// <summary>
	/// targetSet is set by setDestFlag; insted turns true only after tryToInst places the tower,
	/// and it gates Update and touched.
	/// </summary>
	private bool targetSet = false;
	private FlagController instTarget;
	private bool insted = false;
	private bool toMoveCamera;
	private int registerUnitFramesCounter;

	public override void Awake () {
		base.Awake ();
		// Awake runs before Start, so the bonus is ready before tryToInst spawns the first units.
		cumLevelBonus = upgradeTable.getUpgrade (level);
		for (int i = 0; i < MAX_UNITS_NUM; i ++) {
			isUnitPlaceFree [i] = true;
		}
	}

	public override void Start () {
		base.Start ();
		tryToInst ();
	}

	public virtual void Update () {
		if (insted) {
			performUnitActions ();
		}
	}

	/// <summary>
	/// Goes through slots up to unitsNumber, skips empty ones, idles units when no enemy is present
	/// and otherwise hands every unit the full enemy list.
	/// </summary>
	private void performUnitActions () {
		ArrayList enemies = enemyTracker.getObjects ();
		int enemiesCount = enemies.Count;
		for (int i = 0; i < unitsNumber; i ++) {			
			if (isUnitPlaceFree[i]) {
				continue;
			}
			if (enemiesCount == 0) {
				uControllers[i].idle (false);
			} else {
				uControllers[i].enemiesInside (enemies);
			}
		}
		if (enemies.Count != 0 && unitsInsted != 0) {
			registerUnitsForEnemies (enemies);
		}
	}
	
	/// <summary>
	/// The counter cycles 1, 2, 3, 0, and work is done only when it reaches 0.
	/// </summary>
	private void registerUnitsForEnemies (ArrayList enemies) {
		registerUnitFramesCounter = (registerUnitFramesCounter + 1) % FRAMES_SIEVE;
		if (registerUnitFramesCounter != 0) {
			return;
		}
		int numEnemies = enemies.Count;
		for (int i = 0; i < numEnemies; i ++) {
			GameObject go = (GameObject) enemies[i];
			EnemyController ec = (EnemyController) go.GetComponent(typeof(EnemyController));
			// Occupied slots are offered in slot order to each enemy while it still reports
			// needing a near unit; the break moves on to the next enemy once it does not.
			for (int u = 0; u < unitsNumber; u ++) {
				if (ec.needNearUnit()) {
					if (!isUnitPlaceFree[u]) {
						ec.setNearUnit(units[u]);
					}
				} else {
					break;
				}
			}
		}
	}

	/// <summary>
	/// Frees the slot, lowers the count and schedules instUnit by name after unitsRespawnTime, so
	/// the unit returns after a delay.
	/// </summary>
	public override void unitDead (int indexInTower) {
		if (0 > indexInTower || MAX_UNITS_NUM <= indexInTower) {
			Debug.Log("Illegal unit index.");
			return;
		}

		isUnitPlaceFree [indexInTower] = true;
		unitsInsted --;
		Invoke ("instUnit", unitsRespawnTime);
	}

	/// <summary>
	/// Claims the first free slot below unitsNumber before spawning, and returns false with a
	/// printed message when every slot is taken.
	/// </summary>
	private bool instUnit () {
		int freeIndex = -1;
		for (int i = 0; i < unitsNumber; i ++) {
			if (isUnitPlaceFree[i]) {
				isUnitPlaceFree[i] = false;
				freeIndex = i;
				break;
			}
		}
		if (-1 == freeIndex) {
			print ("Error while insting unit.");
			return false;
		}
		Transform tUnit = (Transform) Instantiate (unit, transform.position, unit.rotation);
		tUnit.parent = gameObject.transform;
		UnitAnimator uAnim = (UnitAnimator) tUnit.GetComponent (typeof(UnitAnimator));
		uAnim.initAnimations ();
		// Column arrangement code
		Vector3 tPosition = transform.position;
		// Slot 0 is shifted left and slot 1 right by half the tower width, and slot 2 stays
		// centred; with a width of 2, slot 0 sits at x-1 and slot 1 at x+1.
		switch (freeIndex) {
			case 0:
				tPosition.x -= 0.5f * spriteInfo.worldSize.x;
				break;
			case 1:
				tPosition.x += 0.5f * spriteInfo.worldSize.x;
				break;
		}
		// Raises the unit by half the height difference, so a unit 3 high on a tower 2 high moves
		// up 0.5.
		tPosition.y += 0.5f * (uAnim.spriteInfo.worldSize.y - spriteInfo.worldSize.y);
		// z is the prefab's z minus the tower's z; a prefab at z 1 and a tower at z 5 give -4.
		tPosition.z = unit.position.z - tPosition.z;
		tUnit.position = tPosition;
		UnitController uController = (UnitController) tUnit.GetComponent (typeof(UnitController));
		uController.setTowerIndex (freeIndex);
		uController.setWaypoints (getWaypoints ());
		// The flag bonus depends on how the flag matches, while the tower's cumulative bonus below
		// is applied whatever the match.
		FlagMatchType match = getMatch (instTarget);
		if (FlagMatchType.NOT_MATCH == match) {
			uController.applyBonusFromFlag(antiBonus);
		} else if (FlagMatchType.PERFECT_MATCH == match) {
			uController.applyBonusFromFlag(bonus);
		}
		uController.setBonusFromTower(cumLevelBonus);
		uControllers [freeIndex] = uController;
		units [freeIndex] = tUnit.gameObject;
		unitsInsted ++;
		return true;
	}

	/// <summary>
	/// Acts only once placed. The upgrade icon appears only below LEVELS_NUM, which keeps
	/// getUpgrade(level + 1) inside the table. Returning true tells the caller that this castle is
	/// now open.
	/// </summary>
	protected override bool touched () {
		if (insted) {
			Vector2 screenPos = Camera.main.WorldToScreenPoint (transform.position);
			if (TowerUpgradeTable.LEVELS_NUM > level) {
				upgradeClone = showIcon (upgradeIcon, screenPos, UPGRADE_ICON_OFFSET, upgradeTable.getUpgrade(level + 1).price);
			}
			int sellPrice = Mathf.RoundToInt (FlagMatchType.PERFECT_MATCH == getMatch (instTarget) ? PERFECT_MATCH_SELL_COEFF * price : NON_PERFECT_MATCH_SELL_COEFF * price);
			sellClone = showIcon (sellIcon, screenPos, SELL_ICON_OFFSET, sellPrice);

			circlesSpriteManager.ShowSprite (visCircleSprite);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Reports whether any icon was open; CastlesTouchController uses this to skip raycasting on
	/// that tap. The range circle is hidden in either case.
	/// </summary>
	public override bool untouch () {
		bool iconsClosed = false;
		if (sellClone) {
			Destroy (sellClone.gameObject, ICONS_DISSAPEAR_DELAY);
			iconsClosed = true;
		}
		if (upgradeClone) {
			removeUpgradeTooltip ();
			Destroy (upgradeClone.gameObject, ICONS_DISSAPEAR_DELAY);
			iconsClosed = true;
		}
		circlesSpriteManager.HideSprite (visCircleSprite);
		return iconsClosed;
	}

	/// <summary>
	/// The tooltip is reached through the UpgradeCastle component on the upgrade icon clone.
	/// </summary>
	void removeUpgradeTooltip () {
		if (null != upgradeClone) {
			UpgradeCastle uc = (UpgradeCastle) upgradeClone.GetComponent(typeof(UpgradeCastle));
			if (null != uc) {
				uc.hideTooltip ();
			}
		}
	}

	/// <summary>
	/// Uses the same sell formula as touched, so the price paid matches the one the icon showed.
	/// </summary>
	public virtual void onSell () {
		int sellPrice = Mathf.RoundToInt (FlagMatchType.PERFECT_MATCH == getMatch (instTarget) ? PERFECT_MATCH_SELL_COEFF * price : NON_PERFECT_MATCH_SELL_COEFF * price);
		GameGlobals.addGold (sellPrice);
		AchievementsParamCounter.incIntParameter (AchievementsIntParameter.TOWERS_SOLD);
		removeUpgradeTooltip ();
		destroy ();
	}

	/// <summary>
	/// The flag is freed only when the tower was placed, because the refund path in tryToInst also
	/// lands here. Units, the level flag and the sprites are removed before the object itself.
	/// </summary>
	void destroy () {
		if(insted)
			instTarget.makeFree ();
		for (int i = 0; i < unitsNumber; i ++) {
			if (!isUnitPlaceFree[i]) {
				uControllers[i].destroy ();
			}
		}
		levelFlagController.destroy ();
		spriteManager.RemoveSprite (sprite);
		spriteManager.RemoveSprite (flagSprite);
		circlesSpriteManager.RemoveSprite (visCircleSprite);
		Destroy (gameObject);
	}

	/// <summary>
	/// The checks run in order and stop at the first failure, so getUpgrade(level + 1) is read only
	/// when level is below LEVELS_NUM.
	/// </summary>
	public override bool canUpgrade () {
		bool ok = campLevelIsOkToUpgrade ();
		if (ok) {
			ok = TowerUpgradeTable.LEVELS_NUM > level;
		}
		if (ok) {
			ok = GameGlobals.canBuy(upgradeTable.getUpgrade(level + 1).price);
		}
		return ok;
	}

	public override bool campLevelIsOkToUpgrade () {
		return GameGlobals.getCampLevel () > level;
	}

	/// <summary>
	/// Charges the table entry for the level left after base.onUpgrade and adds that price to
	/// price, which raises the sell value. Units already present get the new cumulative bonus. At
	/// VIEW_UPDATE_BOUND_LEVEL their view is also refreshed. Then one unit is spawned for each
	/// added slot.
	/// </summary>
	public override void onUpgrade () {
		if (!canUpgrade ()) {
			return;
		}
		base.onUpgrade ();
		TowerUpgrade newLevelBonus = upgradeTable.getUpgrade (level);
		GameGlobals.buy (newLevelBonus.price);
		cumLevelBonus.addUpgrade (newLevelBonus);
		unitsNumber += newLevelBonus.unitsNumUp;
		price += newLevelBonus.price;
		foreach (Transform child in transform) {
			UnitController uController = (UnitController) child.GetComponent(typeof(UnitController));
			if (uController) {
				uController.setBonusFromTower (cumLevelBonus);
				if (VIEW_UPDATE_BOUND_LEVEL == level) {
					UnitAnimator uAnim = (UnitAnimator) child.GetComponent(typeof(UnitAnimator));
					uAnim.updateView ();
				}
			}
		}
		for (int i = 0; i < newLevelBonus.unitsNumUp; i ++) {
			instUnit ();
		}
	}

	private FlagMatchType getMatch (FlagController flag) {
		return matching [(int) flag.type];
	}

	private Color getColor (FlagController flag) {
		return MATCH_COLOR[(int) getMatch (flag)];
	}

	/// <summary>
	/// A null flag is ignored, which leaves targetSet false so Start refunds and destroys the
	/// tower; this call must come before Start.
	/// </summary>
	public virtual void setDestFlag (FlagController fController) {
		if (null == fController) {
			return;
		}
		this.targetSet = true;
		this.instTarget = fController;
	}

	/// <summary>
	/// The listener is told first, whatever the outcome. The tower is then placed using its own z
	/// and height, the flag is marked as built, and every slot up to unitsNumber is filled.
	/// </summary>
	private void tryToInst () {
		if (null != instListener) {
			instListener.onInstFinish ();
		}
		if (targetSet) {
			transform.position = instTarget.getPos (transform.position.z, spriteInfo.worldSize.y);
			instTarget.inst();
			while (unitsInsted < unitsNumber) {
				instUnit ();
			}
			AchievementsParamCounter.incIntParameter(AchievementsIntParameter.TOWERS_BUILT);
			AchievementsParamCounter.incIntParameter(specialOnBuildAch);
			insted = true;
		} else {
			GameGlobals.addGold (price);
			destroy ();
		}
	}

	private GameObject[] getWaypoints () {
		return instTarget.getWaypoints ();
	}
	
	/// <summary>
	/// Must be set before Start to receive onInstFinish.
	/// </summary>
	public virtual void setInstListener (CastleInstListener listener) {
		this.instListener = listener;
	}
}
