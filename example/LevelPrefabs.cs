// The level's prefabs: enemies and their bullets, loot, towers and their units, the camp's units,
// the icons a tap opens and the abilities' strikes.
using UnityEngine;

public static partial class Scenes
{
	public const string LEVEL_SHEET = "LevelSprites";
	public const string OVER_SHEET = "OverCharacters";
	private const SpriteManagerName LEVEL = SpriteManagerName.SPRITE_MANAGER_LEVEL_OBJECTS;

	private static Transform meleeEnemy, rangedEnemy, pathShower, goldLoot, expLoot;
	private static Transform meleeTower, rangedTower, mixedTower, campUpgradeIcon, hero, aquilifer;
	private static Transform eagle, stake, lightning, fog, stone;

	/// <summary>
	/// Records the region name in ScreenPrinter.regions under "LevelSprites@px,py", so a sprite is
	/// found by the pixel corner of its cell; px, py, pw and ph are pixels on the sheet, while w
	/// and h are its size in the world.
	/// </summary>
	private static SpriteInfo levelSprite(string region, float px, float py, float pw, float ph, float w, float h)
	{
		return Make.sprite(LEVEL_SHEET, null, LEVEL, region, px, py, pw, ph, w, h);
	}

	/// <summary>
	/// Every animation reads a four-column sheet; frames lists cell indices in the order given.
	/// </summary>
	private static SpriteAnimation anim(params int[] frames)
	{
		return new SpriteAnimation { columns = 4, frames = frames };
	}

	/// <summary>
	/// Bullets are built before the enemies and units that hold them, units before the towers that
	/// spawn them, and the icons before the towers, because each later call stores the Transform an
	/// earlier one returned.
	/// </summary>
	private static void buildLevelPrefabs()
	{
		// The returned SpriteInfo is dropped here, so these calls only record the region names
		// under the OVER_SHEET key.
		Make.sprite(OVER_SHEET, null, 0, "health bar back", 50, 136, 1, 1, 0, 0);
		Make.sprite(OVER_SHEET, null, 0, "health bar green", 105, 146, 1, 1, 0, 0);
		Make.sprite(OVER_SHEET, null, 0, "health bar red", 154, 311, 1, 1, 0, 0);
		string[] roman = { "I", "II", "III", "IV", "V", "VI" };
		// Numeral i sits at px 70 * i, so "III" (i = 2) is the 70x24 cell at (140, 158); the sheet
		// name matches the object level() creates for the numbers.
		for (int i = 0; i < 6; i++) Make.sprite("RomanNumbersSpriteManager", null, 0, roman[i], 70 * i, 158, 70, 24, 0, 0);

		// One bullet prefab serves every slinger.
		Transform enemyBullet = bullet<EnemyBullet>("SlingStone", levelSprite("sling stone", 16, 450, 8, 8, 6, 6));
		// The arguments after the speed are damage 6, health 60, gold 10 and exp 50; a null bullet
		// makes enemy() set attackRadius to -1.
		meleeEnemy = enemy("Barbarian", levelSprite("barbarian", 0, 400, 32, 32, 20, 26), EnemyMoveSpeed.MOVE_MEDIUM, 6, 60, 10, 50, null);
		rangedEnemy = enemy("Slinger", levelSprite("slinger", 32, 400, 32, 32, 20, 26), EnemyMoveSpeed.MOVE_SLOW, 4, 40, 15, 60, enemyBullet);
		// Only the two fighting enemies get a 16x24x10 box; the path shower gets none.
		Make.box(meleeEnemy.gameObject, 16, 24, 10);
		Make.box(rangedEnemy.gameObject, 16, 24, 10);
		// Deals no damage, has one health point and drops no gold or exp.
		pathShower = enemy("PathShower", levelSprite("path shower", 64, 400, 16, 16, 8, 8), EnemyMoveSpeed.MOVE_EXTRA_FAST, 0, 1, 0, 0, null);
		pathShower.gameObject.AddComponent<EnemyPathShower>();
		// Clears the "E" tag enemy() gave it.
		pathShower.gameObject.tag = "Untagged";
		((EnemyController)pathShower.GetComponent(typeof(EnemyController))).campDamage = 0;
		goldLoot = loot<GoldLoot>("GoldLoot", levelSprite("gold loot", 0, 500, 16, 16, 12, 12));
		((GoldLoot)goldLoot.GetComponent(typeof(GoldLoot))).price = 20;
		expLoot = loot<ExperienceLoot>("ExperienceLoot", levelSprite("experience loot", 16, 500, 16, 16, 12, 12));
		((ExperienceLoot)expLoot.GetComponent(typeof(ExperienceLoot))).exp = 100;

		// The arrow is shared by the archer and the auxiliary.
		Transform arrow = bullet<UnitBullet>("Arrow", levelSprite("arrow", 0, 450, 8, 8, 8, 3));
		Transform fireArrow = bullet<UnitBullet>("FireArrow", levelSprite("fire arrow", 8, 450, 8, 8, 8, 3));
		// px is the unit's column on row 300: its plain sprite is at px and its veteran sprite at
		// px + 32, so units are 64 px apart; the last argument is aggro, 1 here and 0 for the
		// archer.
		Transform legionary = unit<CloseCombatUnit>("Legionary", 0, UnitMoveSpeed.MOVE_MEDIUM, 12, 60, 1);
		Transform archer = unit<FiringUnit>("Archer", 64, UnitMoveSpeed.MOVE_SLOW, 10, 40, 0);
		FiringUnit archerUnit = (FiringUnit)archer.GetComponent(typeof(FiringUnit));
		archerUnit.bullet = arrow;
		archerUnit.extBullet = fireArrow;
		Transform auxiliary = unit<MixedTypeUnit>("Auxiliary", 128, UnitMoveSpeed.MOVE_MEDIUM, 10, 50, 1);
		((MixedTypeUnit)auxiliary.GetComponent(typeof(MixedTypeUnit))).bullet = arrow;
		// Hero and aquilifer are kept in fields for camp(), with damage, health and aggro all
		// zero.
		hero = unit<HeroUnit>("Hero", 192, UnitMoveSpeed.MOVE_FAST, 0, 0, 0);
		aquilifer = unit<AquiliferUnit>("Aquilifer", 256, UnitMoveSpeed.MOVE_FAST, 0, 0, 0);

		// The same sell and upgrade icons go to all three towers, and the upgrade icon is also the
		// camp's.
		Transform sell = icon<SellCastle>("SellIcon", "sell");
		Transform upgrade = icon<UpgradeCastle>("UpgradeIcon", "upgrade");
		campUpgradeIcon = upgrade;
		// The three flag-match values fill the tower's matching array in near, middle, far order;
		// px picks the tower's sheet column.
		meleeTower = tower("MeleeTower", 0, legionary, 80, 2, FlagMatchType.PERFECT_MATCH, FlagMatchType.NORMAL_MATCH, FlagMatchType.NOT_MATCH, AchievementsIntParameter.NEAR_TOWERS_BUILT, sell, upgrade);
		rangedTower = tower("RangedTower", 64, archer, 100, 1, FlagMatchType.NOT_MATCH, FlagMatchType.NORMAL_MATCH, FlagMatchType.PERFECT_MATCH, AchievementsIntParameter.FAR_TOWERS_BUILT, sell, upgrade);
		mixedTower = tower("MixedTower", 128, auxiliary, 120, 2, FlagMatchType.NORMAL_MATCH, FlagMatchType.PERFECT_MATCH, FlagMatchType.NORMAL_MATCH, AchievementsIntParameter.MIXED_TOWERS_BUILT, sell, upgrade);

		GameObject e = Make.prefab("BattleEagle", null, 0, 0, -1);
		e.AddComponent<BattleEagle>().spriteInfo = levelSprite("eagle", 0, 550, 32, 32, 30, 20);
		eagle = e.transform;
		GameObject s = Make.prefab("BattleStake", null, 0, 0, -1);
		BattleStake bs = s.AddComponent<BattleStake>();
		bs.spriteInfo = levelSprite("stake", 32, 550, 32, 32, 16, 40);
		bs.stakeAnimation = anim(0, 1, 2);
		stake = s.transform;
		GameObject l = Make.prefab("ZeusLightning", null, 0, 0, -1);
		ZeusLightning zl = l.AddComponent<ZeusLightning>();
		zl.spriteInfo = levelSprite("lightning", 64, 550, 32, 32, 20, 60);
		zl.lightningAnimation = anim(0, 1);
		lightning = l.transform;
		// The fog has a mesh renderer with the "fog" material and no SpriteInfo, at z -5.
		GameObject f = Make.prefab("FogOfWar", null, 0, 0, -5);
		Make.renderer(f, "fog");
		f.AddComponent<FogOfWar>();
		fog = f.transform;
		// A trigger sphere of radius 8 plus four sprite variants laid along row 550, 32 px apart.
		GameObject j = Make.prefab("JupiterStone", null, 0, 0, 0);
		SphereCollider sc = j.AddComponent<SphereCollider>();
		sc.radius = 8;
		sc.isTrigger = true;
		JupiterStone js = j.AddComponent<JupiterStone>();
		js.spriteInfo = levelSprite("stone", 96, 550, 32, 32, 20, 20);
		js.spriteType01Info = levelSprite("stone 2", 128, 550, 32, 32, 20, 20);
		js.spriteType02Info = levelSprite("stone 3", 160, 550, 32, 32, 20, 20);
		js.spriteType03Info = levelSprite("stone 4", 192, 550, 32, 32, 20, 20);
		stone = j.transform;
	}

	private static Transform bullet<T>(string name, SpriteInfo sprite) where T : BulletBase
	{
		GameObject b = Make.prefab(name, null, 0, 0, 0);
		b.AddComponent<T>().spriteInfo = sprite;
		return b.transform;
	}

	/// <summary>
	/// Each enemy shares ATTACK_MEDIUM; the death sound is named from the prefab, so "Barbarian"
	/// asks for "barbarian death".
	/// </summary>
	private static Transform enemy(string name, SpriteInfo sprite, EnemyMoveSpeed speed, float damage, float health, float gold, float exp, Transform bullet)
	{
		GameObject e = Make.prefab(name, null, 0, 0, 0);
		e.tag = "E";
		EnemyController c = e.AddComponent<EnemyController>();
		c.movementSpeed = speed;
		c.attackSpeed = EnemyAttackSpeed.ATTACK_MEDIUM;
		c.damage = damage;
		c.health = health;
		c.gold = gold;
		c.exp = exp;
		c.bullet = bullet;
		// 90 is the ranged reach; -1 when there is no bullet.
		c.attackRadius = null == bullet ? -1 : 90;
		c.deathSound = Make.clip(name.ToLower() + " death");
		EnemyAnimator a = e.AddComponent<EnemyAnimator>();
		a.spriteInfo = sprite;
		// Cells 0 to 3 walk, 4 and 5 attack and 6 and 7 die; the alternative attack reuses the
		// attack cells.
		a.movementAnimation = anim(0, 1, 2, 3);
		a.attackAnimation = anim(4, 5);
		a.deathAnimation = anim(6, 7);
		a.attackAltAnimation = anim(4, 5);
		return e.transform;
	}

	/// <summary>
	/// The loot's box is 20x20x10; cells 0 and 1 loop while it lies, 2 and 3 play once it is
	/// collected.
	/// </summary>
	private static Transform loot<T>(string name, SpriteInfo sprite) where T : LootController
	{
		GameObject g = Make.prefab(name, null, 0, 0, 0);
		Make.box(g, 20, 20, 10);
		T l = g.AddComponent<T>();
		l.spriteInfo = sprite;
		l.lootAnimation = anim(0, 1);
		l.lootCollectedAnimation = anim(2, 3);
		return g.transform;
	}

	/// <summary>
	/// Each unit shares ATTACK_MEDIUM; aggro is stored as baseAggro.
	/// </summary>
	private static Transform unit<T>(string name, float px, UnitMoveSpeed speed, int damage, int health, int aggro) where T : UnitController
	{
		GameObject u = Make.prefab(name, null, 0, 0, 0);
		T c = u.AddComponent<T>();
		c.movementSpeed = speed;
		c.attackSpeed = UnitAttackSpeed.ATTACK_MEDIUM;
		c.baseDamage = damage;
		c.baseHealth = health;
		c.baseAggro = aggro;
		c.deathSound = Make.clip(name.ToLower() + " death");
		UnitAnimator a = u.AddComponent<UnitAnimator>();
		// For "Archer" with px 64 this records "archer" at (64, 300) and "veteran archer" at (96,
		// 300), both 32x32 on the sheet and 16x24 in the world.
		a.spriteInfo = levelSprite(name.ToLower(), px, 300, 32, 32, 16, 24);
		a.extSpriteInfo = levelSprite("veteran " + name.ToLower(), px + 32, 300, 32, 32, 16, 24);
		a.idleAnimation = anim(0, 1);
		a.movementAnimation = anim(0, 1, 2, 3);
		a.attackAnimation = anim(4, 5);
		// The extended attack adds cell 6, which the alternative attack also starts on.
		a.attackExtAnimation = anim(4, 5, 6);
		a.attackAlternativeAnimation = anim(6, 7);
		a.deathAnimation = anim(8, 9);
		a.standAnimation = anim(0);
		return u.transform;
	}

	/// <summary>
	/// The texture is named image + " icon", as "sell icon", drawn 32x32; the "Price" child's
	/// GUIText starts empty at offset (4, 0).
	/// </summary>
	private static Transform icon<T>(string name, string image) where T : GUITouchable
	{
		GameObject i = Make.prefab(name, null, 0, 0, 0);
		Make.texture(i, image + " icon", 0, 0, 32, 32);
		i.AddComponent<T>();
		Make.text(Make.prefab("Price", i.transform, 0, 0, 0), "", 4, 0);
		return i.transform;
	}

	private static Transform tower(string name, float px, Transform unit, int price, int units, FlagMatchType near, FlagMatchType middle, FlagMatchType far,
		AchievementsIntParameter ach, Transform sell, Transform upgrade)
	{
		GameObject t = Make.prefab(name, null, 0, 0, 0);
		// The tower's range is 90; castle() must run before look(), which reads this radius back.
		CastleController c = castle<CastleController>(t, 90);
		c.price = price;
		c.unit = unit;
		c.unitsNumber = units;
		c.unitsRespawnTime = 7;
		c.touchSound = Make.clip("tower touched");
		// Index 0 is near, 1 middle and 2 far.
		c.matching = new FlagMatchType[] { near, middle, far };
		c.bonus = new UnitBonus { health = 20, damage = 5 };
		c.antiBonus = new UnitBonus { health = -10, damage = -3 };
		// Six levels, with level 0 costing nothing.
		c.upgradeTable = new TowerUpgradeTable { upgradeTable = new TowerUpgrade[6] };
		// Level i adds 2i damage and 5i health, aggro i / 2 (0, 0, 1, 1, 2, 2) and costs 50 + 25i
		// (75 to 175). A unit is added only at i = 1 and i = 3, and only while units + (i + 1) / 2
		// stays at most 3: the ranged tower (1 unit) gains one at each, reaching 3, while the
		// melee and mixed towers (2 units) gain one only at i = 1.
		for (int i = 0; i < 6; i++)
			c.upgradeTable.upgradeTable[i] = new TowerUpgrade { unitsNumUp = (1 == i || 3 == i) && units + (i + 1) / 2 <= 3 ? 1 : 0, damageUp = 2 * i, healthUp = 5 * i, aggroUp = i / 2, price = 0 == i ? 0 : 50 + 25 * i };
		c.sellIcon = sell;
		c.upgradeIcon = upgrade;
		c.specialOnBuildAch = ach;
		// Plain sprite at (px, 64), veteran at (px, 128), 64x64 on the sheet and 40x50 in the
		// world.
		look(c, name, "veteran " + name, "tower flag", px, 64, px, 128, 64, 40);
		// Make.prefab sets the world position after parenting; as the prefab root is at the
		// origin, (0, 30) is also the offset from the tower.
		Make.prefab("LevelFlag", t.transform, 0, 30, -1).AddComponent<LevelFlagController>();
		// The tap box is a child of its own, 40x50, apart from the root's range sphere.
		Make.box(Make.prefab("TapArea", t.transform, 0, 0, 0), 40, 50, 10);
		return t.transform;
	}

	/// <summary>A castle with its range: a trigger that keeps the enemies inside.</summary>
	private static T castle<T>(GameObject go, float range) where T : CastleBase
	{
		// range() and look() read this radius, so a castle needs its SphereCollider before look()
		// runs.
		SphereCollider trigger = go.AddComponent<SphereCollider>();
		trigger.radius = range;
		trigger.isTrigger = true;
		go.AddComponent<ObjectsInTriggerTracker>();
		return go.AddComponent<T>();
	}

	/// <summary>A castle's sprites, plain at pixel (px, py) and upgraded at (upx, upy), with its flags on the row of py.</summary>
	private static void look(CastleBase c, string name, string upgraded, string flag, float px, float py, float upx, float upy, float size, float width)
	{
		c.spriteInfo = levelSprite(name, px, py, size, size, width, 50);
		c.upgradeSI = levelSprite(upgraded, upx, upy, size, size, width, 50);
		c.flagSpriteInfo = levelSprite(flag, 192, py, 16, 32, 8, 16);
		// The upgraded flag is named after the first word of the upgraded name: "veteran
		// MeleeTower" gives "veteran tower flag", and "fortified camp" gives "fortified camp
		// flag".
		c.flagSpriteInfoUp = levelSprite(upgraded.Split(' ')[0] + " " + flag, 208, py, 16, 32, 8, 16);
		c.flagAnimation = anim(0, 1);
		// The circle spans the diameter: 180 world units for a tower with range 90, 160 for the
		// camp with 80.
		c.visCircle = levelSprite("range circle", 256, 0, 128, 128, 2 * range(c), 2 * range(c));
	}

	/// <summary>
	/// Reads the first SphereCollider on the castle, the one castle() added.
	/// </summary>
	private static float range(CastleBase c) { return ((SphereCollider)c.GetComponent(typeof(SphereCollider))).radius; }
}
