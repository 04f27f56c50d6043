/*
 * Draws a unit through a LinkedSpriteManager and switches its sprite animation to match the state
 * its UnitController reports. Awake finds the controller, Start builds the health bar, and
 * initAnimations must run before animate, destroy or updateView, since it creates the sprite and
 * builds the UV animations from the serialized SpriteAnimation definitions. animate restarts an
 * animation only when the state changes but re-applies facing every call. updateView swaps to the
 * extended sprite set and attack animation while the unit lives, replaying the current state on
 * the new sprite.
 */
using UnityEngine;


[System.Serializable]
public class UnitAnimator : MonoBehaviour{

	public SpriteInfo spriteInfo;
	public SpriteAnimation idleAnimation;
	public SpriteAnimation movementAnimation;
	public SpriteAnimation attackAnimation;
	public SpriteAnimation attackExtAnimation;
	public SpriteAnimation attackAlternativeAnimation;
	public SpriteAnimation deathAnimation;
	public SpriteAnimation standAnimation;
	public SpriteInfo extSpriteInfo;
	
	/// <summary>
	/// Filled by buildAnimation; an entry whose source has fewer than two frames is left unbuilt
	/// yet can still be passed to PlayAnim.
	/// </summary>
	UVAnimation attackAnim = new UVAnimation();
	UVAnimation attackAlternativeAnim = new UVAnimation();
	UVAnimation movementAnim = new UVAnimation();
	UVAnimation idleAnim = new UVAnimation();
	UVAnimation deathAnim = new UVAnimation();
	UVAnimation standAnim = new UVAnimation();
	
	LinkedSpriteManager spriteManager;
	Sprite sprite;
	HealthBar healthBar;
	UnitController controller;
	
	/// <summary>
	/// Starting at JUST_BORN means the first animate call with any other state plays an animation;
	/// a first call with JUST_BORN plays nothing.
	/// </summary>
	UnitState prevState = UnitState.JUST_BORN;
	bool prevDirectionRight = true;
	
	public void Awake(){
		controller = (UnitController)GetComponent(typeof(UnitController));
	}
	
	public void Start(){
		// The bar sits half the sprite's world height above the origin; until Start runs,
		// healthBar is null and health updates are skipped.
		healthBar = new HealthBar(gameObject, new Vector2(0, getHeight()/2f), controller.getHealth(), false);
	}
	
	public void initAnimations(){
		// Requires a CastleBase on the parent; when that tower's view is already upgraded, the
		// unit spawns directly with the extended sprite and attack animation and informs the
		// controller.
		CastleBase tower = (CastleBase)(transform.parent.GetComponent(typeof(CastleBase)));
		if(tower.isViewUpdated()){
			spriteInfo = extSpriteInfo;
			attackAnimation = attackExtAnimation;
			controller.setViewIsUpdated(true);
		}
		spriteInfo.prepare();
		spriteManager = (LinkedSpriteManager) spriteInfo.spriteManagerObject.GetComponent(typeof(LinkedSpriteManager));	
		sprite = spriteManager.AddSprite(	gameObject, 
											spriteInfo.worldSize.x, spriteInfo.worldSize.y, 
											(int)spriteInfo.leftBottomPx.x, (int)spriteInfo.leftBottomPx.y, 
											(int)spriteInfo.widthHeightPx.x, (int)spriteInfo.widthHeightPx.y,
											false, spriteInfo.worldSpriteOffset);
		
		buildAllAnimations();
	}
	
	private void buildAllAnimations(){
		buildAnimation(attackAnimation,attackAnim,"UnitAttack");
		buildAnimation(attackAlternativeAnimation,attackAlternativeAnim,"UnitAttackAlternative");
		buildAnimation(movementAnimation,movementAnim,"UnitMovement");
		buildAnimation(idleAnimation,idleAnim,"UnitIdle");
		buildAnimation(deathAnimation,deathAnim,"UnitDeath");
		buildAnimation(standAnimation,standAnim,"UnitStand");
	}
	
	/// <summary>
	/// Definitions with fewer than two frames are skipped, so that animation keeps its default,
	/// empty state.
	/// </summary>
	private void buildAnimation(SpriteAnimation from,UVAnimation to,string name){
		if(from.frames.Length >= 2){
			to.name = name;
			to.loopCycles = from.loopCycles;
			to.loopReverse = false;
			to.BuildUVAnimFromInd(from.prepare(spriteInfo,spriteManager));
		}
	}
	
	public void animate(UnitState state, bool directionRight){
		if(state != prevState){
			switch(state){
			case UnitState.MOVE:
				sprite.PlayAnim(movementAnim);
				break;
			case UnitState.ATTACK:
				sprite.PlayAnim(attackAnim);
				break;
			case UnitState.ATTACK_ALT:
				sprite.PlayAnim(attackAlternativeAnim);
				break;
			case UnitState.DEATH:
				sprite.PlayAnim(deathAnim);
				break;
			case UnitState.IDLE:
				sprite.PlayAnim(idleAnim);
				break;
			default:
				sprite.PlayAnim(standAnim);
				break;	
			}
			prevState = state;
		}
		// Facing left is shown by rotating 180 degrees about Y; this runs even when the state did
		// not change, so turning alone flips the sprite.
		transform.rotation = (!directionRight)? Quaternion.Euler(0,180,0): Quaternion.Euler(0,0,0);
		// Stored so updateView can replay the current state with the same facing.
		prevDirectionRight = directionRight;
	}
	
	public void destroy(){
		spriteManager.RemoveSprite(sprite);
		healthBar.cleanup();
	}
	
	public float getHeight(){
		return spriteInfo.worldSize.y;
	}
	
	public void updateHealth(float health){
		if(healthBar != null)
			healthBar.updateHealth(health);
	}
	
	public void updateInitialHealth(float initialHealth,float health){
		if(healthBar != null)
			healthBar.updateInitialHealth(initialHealth,health);
	}
	
	
	/// <summary>
	/// Skipped for killed units so the death animation is not replaced. The old sprite is removed
	/// before the new one is added, then prevState is reset to JUST_BORN so animate sees the saved
	/// state as new: a unit in ATTACK restarts attackAnim, now rebuilt from attackExtAnimation, on
	/// the new sprite.
	/// </summary>
	public void updateView(){
		if(controller.isKilled())
			return;
		spriteManager.RemoveSprite(sprite);
		spriteInfo = extSpriteInfo;
		attackAnimation = attackExtAnimation;
		spriteInfo.prepare();
		spriteManager = (LinkedSpriteManager) spriteInfo.spriteManagerObject.GetComponent(typeof(LinkedSpriteManager));	
		sprite = spriteManager.AddSprite(	gameObject, 
											spriteInfo.worldSize.x, spriteInfo.worldSize.y, 
											(int)spriteInfo.leftBottomPx.x, (int)spriteInfo.leftBottomPx.y, 
											(int)spriteInfo.widthHeightPx.x, (int)spriteInfo.widthHeightPx.y,
											false, spriteInfo.worldSpriteOffset);
		
		buildAllAnimations();
		UnitState bckState = prevState;
		prevState = UnitState.JUST_BORN;
		animate(bckState, prevDirectionRight);
		controller.setViewIsUpdated(true);
	}
	
}
