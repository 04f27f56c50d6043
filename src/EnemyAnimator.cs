/*
 * Draws an enemy as an animated sprite in a shared LinkedSpriteManager, choosing the animation
 * from its controller's state and mirroring it to face the movement direction. Start registers the
 * sprite, builds the four UV animations and creates a health bar sized from the controller's
 * health at that moment. Update polls the controller each frame, and the controller calls destroy
 * and updateHealthBar.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyAnimator : MonoBehaviour
{
	public SpriteInfo spriteInfo;
	public SpriteAnimation movementAnimation;
	public SpriteAnimation attackAnimation;
	public SpriteAnimation deathAnimation;
	public SpriteAnimation attackAltAnimation;
	private LinkedSpriteManager spriteManager;
	private Sprite sprite;
	private UVAnimation movementAnim;
	private UVAnimation attackAnim;
	private UVAnimation deathAnim;
	private UVAnimation attackAltAnim;
	private EnemyState prevState = EnemyState.JUST_BORN;
	private EnemyController controller;
	private HealthBar healthBar;
	
	public virtual void Awake()
	{
		controller = (EnemyController)GetComponent(typeof(EnemyController));
	}

	public virtual void Start()
	{
		spriteInfo.prepare();
		spriteManager = (LinkedSpriteManager)spriteInfo.spriteManagerObject.GetComponent(typeof(LinkedSpriteManager));
		// The sprite's texture origin is the sprite sheet offset plus the frame's bottom-left
		// corner, in pixels.
		sprite = spriteManager.AddSprite(
				gameObject,
				spriteInfo.worldSize.x,
				spriteInfo.worldSize.y,
				(int)(spriteInfo.textureOffsetPx.x + spriteInfo.leftBottomPx.x),
				(int)(spriteInfo.textureOffsetPx.y + spriteInfo.leftBottomPx.y),
				(int)spriteInfo.widthHeightPx.x,
				(int)spriteInfo.widthHeightPx.y,
				false);
		buildAllAnimations();
		// The bar sits half the sprite height above the object's origin.
		healthBar = new HealthBar(gameObject, new Vector2(0, getHeight() / 2), controller.health, true);
	}

	private void buildAllAnimations()
	{
		movementAnim = buildAnimation(movementAnimation, "EnemyMovement");
		attackAnim = buildAnimation(attackAnimation, "EnemyAttack");
		deathAnim = buildAnimation(deathAnimation, "EnemyDeath");
		attackAltAnim = buildAnimation(attackAltAnimation, "EnemyAttackAlt");
	}
	
	private UVAnimation buildAnimation(SpriteAnimation from, string name)
	{
		UVAnimation res = new UVAnimation();
		res.name = name;
		res.loopCycles = from.loopCycles;
		res.loopReverse = false;
		res.BuildUVAnimFromInd(from.prepare(spriteInfo, spriteManager));
		return res;
	}
	
	private void animate(EnemyState state)
	{
		// PlayAnim runs only on a state change; prevState starts as JUST_BORN, so the first MOVE
		// starts the movement animation.
		if (state != prevState)
		{
			switch (state)
			{
				case EnemyState.MOVE:
				sprite.PlayAnim(movementAnim);
				break;
				
				case EnemyState.ATTACK:
				sprite.PlayAnim(attackAnim);
				break;
				
				case EnemyState.DEATH:
				sprite.PlayAnim(deathAnim);
				break;
				
				case EnemyState.ATTACK_ALT:
				sprite.PlayAnim(attackAltAnim);
				break;
			}
			prevState = state;
		}
		// Facing is updated every frame: a direction with x of zero or more keeps the default
		// orientation, and a negative x turns the sprite 180 degrees about y.
		transform.rotation = MathUtils.realGtEq(controller.getDirection().x, 0) ? 
				Quaternion.Euler(0, 0, 0) : Quaternion.Euler(0, 180, 0);
	}

	public virtual void Update()
	{
		animate(controller.getState());
	}
	
	/// <summary>
	/// Frees the sprite slot and the health bar; called when the enemy object is destroyed.
	/// </summary>
	public virtual void destroy()
	{
		spriteManager.RemoveSprite(sprite);
		healthBar.cleanup();
	}
	
	public virtual float getHeight()
	{
		return spriteInfo.worldSize.y;
	}
	
	public virtual void updateHealthBar(float health)
	{
		healthBar.updateHealth(health);
	}
}
