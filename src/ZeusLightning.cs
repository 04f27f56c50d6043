/*
 * Strike on one enemy. Start centres the sprite above the enemy, registers it with the texture
 * offset added, and plays the animation when it has at least two frames. Each Update keeps it over
 * the enemy while the enemy still exists. Damage is dealt once after ATTACK_DELAY, and the sprite
 * and object are removed after REMOVE_TIME.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ZeusLightning : MonoBehaviour
{
	public SpriteInfo spriteInfo;
	public SpriteAnimation lightningAnimation;
	public float damage = 200.0f;
	public EnemyController enemy;

	private Sprite sprite;
	private LinkedSpriteManager spriteManager;
	private static float REMOVE_TIME = 1.5f;
	private static float ATTACK_DELAY = 0.1f;
	private UVAnimation lightningAnim = new UVAnimation();

	public virtual void Start()
	{
		transform.position = enemy.getPos();
		var position = transform.position;
		// Example: worldSize.y 64 and a height offset of 10 place the centre 22 above the enemy
		// position.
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

		buildAnimation(lightningAnimation, lightningAnim, "LightningAnim");
		sprite.PlayAnim(lightningAnim);
		Invoke("attack", ATTACK_DELAY);
		Invoke("destroy", REMOVE_TIME);
	}

	public virtual void Update()
	{
		// Once the enemy is destroyed, the lightning stays at its last position until it is
		// removed.
		if (enemy)
		{
			transform.position = enemy.getPos();
			var position = transform.position;
			position.y = position.y + (0.5f * spriteInfo.worldSize.y - enemy.getHeightOffset());
			transform.position = position;
		}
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

	public ZeusLightning()
	{
	}

	public virtual void Main()
	{
	}
} //class ZeusLightning
