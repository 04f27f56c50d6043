/*
 * Flies a projectile along a gravity arc, aiming at where a moving target will be. Start solves
 * the launch speed, angle and flight time, and creates the sprite only once. Update then places
 * the bullet from the closed-form trajectory each frame and hits when it comes within the attack
 * radius. Otherwise the flight ends once the predicted time has passed and the target is moving
 * away or gone. Subclasses define what a hit and an end of flight do, and clearBullet resets the
 * flight so a pooled bullet can run Start again.
 */
using UnityEngine;

/// <summary>
/// Represents bullet base behaviour.
/// </summary>
[System.Serializable]
public class BulletBase : MonoBehaviour {
	// Gravity acceleration constant and it's power2 divided by 4
	// for time to target count.
	private static float G_ACC = 490.5f;
	private static float G_ACC_POW2_DIV4 = G_ACC * G_ACC / 4.0f;
	// Radius to attack target.
	private static float ATTACK_RADIUS = 30;
	
	// Compute initial velocity tweaks for proper assault.
	private static float BULLET_SPEED_MIN = 200;
	private static float BULLET_SPEED_EPS = 10;
	// Iteration number to predict time to target.
	private static int TAU_ITER_NUM = 3;

	/**
	 * Data, common for all bullets 
	 */
	public SpriteInfo spriteInfo;

	/**
	 * Bullet controllers state
	 */
	public Transform target;
	public Vector2 targetSpeed = Vector2.zero;
	public float damage;
	public float speed;
	
	protected LinkedSpriteManager spriteManager;
	protected Sprite sprite;
	private bool created = true;
	
	private float tau;
	private float vx, vy;
	private float overalTime;
	// start position
	private Vector2 initialPos = Vector2.zero;
	// Distance to target at previous time moment
	private float distOld;
	
	private bool visualInited = false;
	private Transform cachedTransform;
	
	// Max audio sounds played for units in the same time
	private static int AUDIO_PLAY_SIEVE = 3;

	public virtual void Start() {
		cachedTransform = transform;
		initialPos = cachedTransform.position;
		var targetPos = target.position;
		var res = new Triplet(true, 0f, 0f);
		var tauIter = 0;
		float dx = 0;
		// Each pass aims at the target position extrapolated by the previous flight time, starting
		// from tau = 0. A stationary target stops after one pass, while a moving one is refined up
		// to three times unless no solution is found.
		for (; (tauIter < TAU_ITER_NUM) && System.Convert.ToBoolean(res.getFirst()); tauIter ++) {
			tau = System.Convert.ToSingle(res.getThird());
			dx = targetPos.x + targetSpeed.x * tau - initialPos.x;
			var dy = targetPos.y + targetSpeed.y * tau - initialPos.y;
			var dsum = dx * dx + dy * dy;
			// v² = g(dy + distance) gives the least launch speed that reaches the point; a margin
			// of 10 is added and 200 is the floor. For example, with dx = 300 and dy = 0,
			// sqrt(490.5 * 300) is about 383.6, giving about 393.6.
			speed = MathUtils.realMax(
				Mathf.Sqrt(G_ACC * (dy + Mathf.Sqrt(dsum))) + BULLET_SPEED_EPS, 
				BULLET_SPEED_MIN);
			// The flight time t solves (g²/4)t⁴ + (g·dy − v²)t² + dx² + dy² = 0. This follows from
			// dx = vx·t, dy = vy·t − g·t²/2 and vx² + vy² = v².
			res = MathUtils.biSquareRoots(G_ACC_POW2_DIV4, 
				G_ACC * dy - speed * speed, dsum);
			if (MathUtils.realEq(0, targetSpeed.x) && MathUtils.realEq(0, targetSpeed.y)){
				break;
			}
		}
		if (!System.Convert.ToBoolean(res.getFirst())){
			created = false;
		} else {
			tau = System.Convert.ToSingle(res.getThird());
			var cosa = dx / speed / tau;
			// Taking the positive square root keeps vy non-negative, so every shot leaves level or
			// upward.
			var sina = Mathf.Sqrt(1 - cosa * cosa);
			vx = speed * cosa;
			vy = speed * sina;
		}
		// The sprite is created once and survives pooling. It stays hidden until the first Update
		// shows it.
		if (!visualInited){
			// Initialize sprite
			spriteInfo.prepare();
			spriteManager = spriteInfo.spriteManagerObject.GetComponent(typeof(LinkedSpriteManager)) as LinkedSpriteManager;
			// Bullet sprite
			sprite = spriteManager.AddSprite(
				gameObject, 
				spriteInfo.worldSize.x, 
				spriteInfo.worldSize.y,
				(int)spriteInfo.leftBottomPx.x,
				(int)spriteInfo.leftBottomPx.y,
				(int)spriteInfo.widthHeightPx.x, 
				(int)spriteInfo.widthHeightPx.y, 
				false);
			spriteManager.HideSprite(sprite);
			visualInited = true;
		}
	}

	protected virtual void destroyBullet() {
	}
	
	public virtual void Update() {
		if (!created) {
			destroyBullet();
			return;
		}
		var prevPos = (Vector2)cachedTransform.position;
		overalTime += Time.deltaTime;
		var position = cachedTransform.position;
		position.x = initialPos.x + vx * overalTime;
		position.y = initialPos.y + vy * overalTime - G_ACC * overalTime * overalTime / 2.0f;
		cachedTransform.position = position;
		prevPos = (Vector2)(cachedTransform.position - (Vector3)prevPos);
		
		// Turns the bullet to face along this frame's displacement; 57.29578 converts radians to
		// degrees.
		cachedTransform.rotation = Quaternion.Euler(0,0, Mathf.Atan2(prevPos.y, prevPos.x) * 57.29578f);
		spriteManager.ShowSprite(sprite);
		var dist = float.MaxValue;
		if (target){
			var toTarget = (Vector2)(target.position - cachedTransform.position);
			dist = toTarget.magnitude;
			if (MathUtils.realLs(dist, ATTACK_RADIUS)){
				attackTarget();
				destroyBullet();
				return;
			}
		}

		// After the predicted flight time, the bullet ends once its distance to the target starts
		// growing or the target is gone, in which case dist stays float.MaxValue.
		if (MathUtils.realGt(overalTime, tau)) {
			if (MathUtils.realGt(dist, distOld) || !target) {
				destroyBullet();
			}
		}
		distOld = dist;
	}
	
	public virtual void attackTarget(){
	}
	
	public virtual void clearBullet(){
		tau = 0;
		vx = 0;
		vy = 0;
		overalTime = 0;
		created = true;
		initialPos = Vector2.zero;
		distOld = 0;
	}
	
	public virtual Transform getTransform() {
		return cachedTransform;
	}
}
