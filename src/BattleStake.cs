/*
 * One-shot strike on a given enemy. Start places the stake over the enemy, registers its sprite
 * with the texture offset added, and plays its animation when it has at least two frames. Damage
 * is dealt once after ATTACK_DELAY, and the sprite and object are removed after REMOVE_TIME; the
 * stake does not follow the enemy afterwards.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BattleStake : MonoBehaviour
{
	public SpriteInfo spriteInfo;
	public SpriteAnimation stakeAnimation;
	public float damage = 350.0f;
	public EnemyController enemy;

	private Sprite sprite;
	private LinkedSpriteManager spriteManager;
	private static float REMOVE_TIME = 2.0f;
	private static float ATTACK_DELAY = 0.1f;
	private UVAnimation stakeAnim = new UVAnimation();

	public virtual void Start()
	{
		transform.position = enemy.getPos();
		var position = transform.position;
		// Lifts the sprite centre by half its height less the enemy's height offset.
		position.y = position.y + (0.5f * spriteInfo.worldSize.y - enemy.getHeightOffset());
		transform.position = position;

		spriteInfo.prepare();
		spriteManager = (LinkedSpriteManager)spriteInfo.spriteManagerObject.GetComponent(typeof(LinkedSpriteManager));
		sprite = spriteManager.AddSprite(
				gameObject,
				spriteInfo.worldSize.x, spriteInfo.worldSize.y,
				(int)(spriteInfo.textureOffsetPx.x + spriteInfo.leftBottomPx.x), (int)(spriteInfo.textureOffsetPx.y + spriteInfo.leftBottomPx.y),
				(int)spriteInfo.widthHeightPx.x, (int)spriteInfo.widthHeightPx.y,
				false);

		buildAnimation(stakeAnimation, stakeAnim, "StakeAnim");
		sprite.PlayAnim(stakeAnim);
		Invoke("attack", ATTACK_DELAY);
		Invoke("destroy", REMOVE_TIME);
	}

	private void destroy()
	{
		spriteManager.RemoveSprite(sprite);
		UnityEngine.Object.Destroy(gameObject);
	}

	private void attack()
	{
		enemy.attacked(damage);
	}

	private void buildAnimation(SpriteAnimation from, UVAnimation to, string name)
	{
		// With fewer than two frames the animation is left unbuilt, and the unbuilt one is still
		// played.
		if (2 > from.frames.Length) return;
		to.name = name;
		to.loopCycles = from.loopCycles;
		to.loopReverse = false;
		to.BuildUVAnimFromInd(from.prepare(spriteInfo, spriteManager));
	}

	public BattleStake()
	{
	}

	public virtual void Main()
	{
	}
} //class BattleStake
