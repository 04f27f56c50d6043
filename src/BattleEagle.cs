/*
 * Homing projectile. Awake places it at a random x along the top of the level bounds, and Start
 * registers its sprite. Each Update steers it toward its enemy at speed units per second and turns
 * it to face the flight direction. Within ATTACK_R it damages the enemy. After a hit, or when the
 * enemy is gone or in a cave, it stops acting and removes its sprite and object after
 * DIE_ANIM_TIME.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BattleEagle : MonoBehaviour
{
	public SpriteInfo spriteInfo;
	public float speed = 300.0f;
	public float damage = 250.0f;
	public EnemyController enemy;

	private static float ATTACK_R = 25.0f;
	private Sprite sprite;
	private LinkedSpriteManager spriteManager;
	private bool dead = false;
	private static float DIE_ANIM_TIME = 0.5f;

	public virtual void Awake()
	{
		LevelBounds levelBounds = LevelBounds.GetInstance();

		Rect bounds = levelBounds.bounds;
		transform.position = new Vector3(UnityEngine.Random.Range(bounds.xMin, bounds.xMax), bounds.yMax, transform.position.z);
	}

	public virtual void Start()
	{
		spriteInfo.prepare();
		spriteManager = (LinkedSpriteManager)spriteInfo.spriteManagerObject.GetComponent(typeof(LinkedSpriteManager));
		sprite = spriteManager.AddSprite(
				gameObject,
				spriteInfo.worldSize.x, spriteInfo.worldSize.y,
				(int)spriteInfo.leftBottomPx.x, (int)spriteInfo.leftBottomPx.y,
				(int)spriteInfo.widthHeightPx.x, (int)spriteInfo.widthHeightPx.y,
				false
				);
	}

	public virtual void Update()
	{
		if (dead) return;

		if (!enemy || enemy.isInCave())
		{
			die();
			return;
		}

		Vector3 enemyPos = enemy.getPos();
		Vector3 dir = enemyPos - transform.position;
		dir.z = 0;

		// After a hit the movement below still runs once this frame; the dead flag stops it in
		// later frames.
		if (MathUtils.realLsEq(dir.magnitude, ATTACK_R))
		{
			enemy.attacked(damage);
			die();
		}

		dir /= dir.magnitude;
		transform.position += dir * speed * Time.deltaTime;
		transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg);
	}

	private void die()
	{
		// The guard keeps destroy from being scheduled twice.
		if (!dead)
		{
			dead = true;
			Invoke("destroy", DIE_ANIM_TIME);
		}
	}

	private void destroy()
	{
		spriteManager.RemoveSprite(sprite);
		UnityEngine.Object.Destroy(gameObject);
	}

	public BattleEagle()
	{
	}

	public virtual void Main()
	{
	}
} //class BattleEagle
