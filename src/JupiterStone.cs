/*
 * Falling stone that lands on the waypoint graph and rolls along it by device tilt. The first
 * instance builds shared static data from the Graph: one segment per edge, an id-to-object map,
 * and each waypoint's lowest left and right neighbour; resetState clears this data. Each stone
 * drops from a random x at the top of the level bounds onto the highest non-teleport edge beneath
 * it and rolls toward one end of its edge. From that end it takes the next edge or falls again,
 * and it is removed on hitting an enemy-tagged collider or leaving the bounds.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Object = UnityEngine.Object;
using Input = UnityEngine.Input;
using Screen = UnityEngine.Screen;

/// <summary>
/// Per waypoint, the ids of the chosen left and right neighbour; -1 means none.
/// </summary>
[Serializable]
public class WPInfo
{
	public int left = -1;
	public int right = -1;
}

[Serializable]
public class JupiterStone : MonoBehaviour
{
	public SpriteInfo spriteInfo;
	public SpriteInfo spriteType01Info;
	public SpriteInfo spriteType02Info;
	public SpriteInfo spriteType03Info;
	public float damage = 150;
	private LinkedSpriteManager spriteManager;
	private static float G_ACC = -196.2f;
	private Sprite sprite;
	private static bool inited;
	private static Graph graph;
	private static int TRANSPARENT_OFFSET_Y = 3;
	private static Rect levelBounds;
	private static TSegment[] segs;
	private Vector3 velocity = Vector3.zero;
	private bool onSurface = false;
	private TIntersectRes inter;
	private Vector3 offset = Vector3.zero;
	private float radius;
	private static float SPEED_COEFF_MIN = 150;
	private static float SPEED_COEFF_MAX = 450;
	private float speedCoeff;
	private Edge curE;
	private GameObject eR;
	private GameObject eL;
	private static string ENEMY_TAG = "E";
	private bool destroyed = false;
	private static float DIAMETER_MIN = 15.0f;
	private static float DIAMETER_MAX = 32.0f;
	private static float MIN_Y_DELTA = 10;
	private static Hashtable idObj = new Hashtable();
	private static Hashtable WPSInfo = new Hashtable();

	public virtual void Awake()
	{
		if (!inited)
		{
			levelBounds = LevelBounds.GetInstance().bounds;
			GameObject gameConrollers = GameObject.Find("_GameControllers");
			graph = (Graph)gameConrollers.GetComponent(typeof(Graph));
			buildWaysInfo();
			buildSegments();
			inited = true;
		}

		transform.position = new Vector3(UnityEngine.Random.Range(levelBounds.xMin, levelBounds.xMax), levelBounds.yMax, transform.position.z);
		// Picks the landing point and, as a side effect, sets the current edge and its ends.
		inter = findHighestIntersectionPoint();
	}

	public virtual void Start()
	{
		int idx = UnityEngine.Random.Range(0, 4);
		if (1 == idx) spriteInfo = spriteType01Info;
		else if (2 == idx) spriteInfo = spriteType02Info;
		else if (3 == idx) spriteInfo = spriteType03Info;

		spriteInfo.worldSize.x = UnityEngine.Random.Range(DIAMETER_MIN, DIAMETER_MAX);
        spriteInfo.worldSize.y = spriteInfo.worldSize.x;

		spriteInfo.spriteManagerObject = SpriteManagersController.getSMObj(SpriteManagerName.SPRITE_MANAGER_LEVEL_OBJECTS);
		spriteManager = (LinkedSpriteManager)spriteInfo.spriteManagerObject.GetComponent(typeof(LinkedSpriteManager));

		sprite = spriteManager.AddSprite(
				gameObject,
				spriteInfo.worldSize.x, spriteInfo.worldSize.y,
				(int)spriteInfo.leftBottomPx.x, (int)spriteInfo.leftBottomPx.y,
				(int)spriteInfo.widthHeightPx.x, (int)spriteInfo.widthHeightPx.y,
				false
				);

		offset.y = 0.5f * spriteInfo.worldSize.y - TRANSPARENT_OFFSET_Y;
		radius = 0.5f * spriteInfo.worldSize.y;
		// Smaller stones roll faster: diameter 15 gives 450, 32 gives 150 and 23.5 gives 300.
		speedCoeff = Mathf.Lerp(SPEED_COEFF_MIN, SPEED_COEFF_MAX, 1 - (spriteInfo.worldSize.y - DIAMETER_MIN) / (DIAMETER_MAX - DIAMETER_MIN));
	}

	public virtual void destroy()
	{
		if (destroyed) return;
		destroyed = true;
		spriteManager.RemoveSprite(sprite);
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Update()
	{
		if (!onSurface)
		{
			velocity.y += G_ACC * Time.deltaTime;
			// The stone lands when the next y would drop below the target point plus offset, and
			// it is then snapped to that height.
			var y = transform.position.y + velocity.y * Time.deltaTime + G_ACC * Time.deltaTime * Time.deltaTime * 0.5f;
			if (TIntersectType.Miss != inter.type && MathUtils.realLs(y, inter.p.y + offset.y))
			{
				onSurface = true;
				var position = transform.position;
				position.y = inter.p.y + offset.y;
				transform.position = position;

			}
			else
			{
				var position = transform.position;
				position.y = y;
				transform.position = position;
			}
		}
		else
		{
			// Horizontal speed comes from the accelerometer y, negated unless the screen is in
			// LandscapeLeft.
			velocity.x = Input.acceleration.y;
			velocity.x *= (ScreenOrientation.LandscapeLeft != Screen.orientation ? 1 : -1);
			var toRight = MathUtils.realGt(velocity.x, 0);
			var bottomE = (toRight ? eR : eL);
			var topE = (toRight ? eL : eR);
			// If the end being rolled toward sits more than MIN_Y_DELTA above the other end, the
			// stone stays put this frame, and the bounds check is skipped.
			if (MathUtils.realGt(bottomE.transform.position.y - topE.transform.position.y, MIN_Y_DELTA))
			{
				return;
			}

			// A teleport edge moves the stone straight to the end; otherwise rollTo returns true
			// only on reaching it. From there the next edge goes to that end's neighbour on the
			// same side. With no neighbour the stone falls again and searches only below its
			// height minus 2 * offset.y.
			if (tryToTeleport(bottomE.transform.position, offset) || rollTo(bottomE.transform.position, offset))
			{
				var info = (WPInfo)WPSInfo[Graph.getId(bottomE)];
				int WPId = (toRight ? info.right : info.left);

				if (-1 != WPId)
				{
					curE = new Edge(bottomE, getWP(WPId));
					updateCurEdgeInfo();
				}
				else
				{
					onSurface = false;
					velocity.y = 0;
					inter = findHighestIntersectionPoint(transform.position.y - 2 * offset.y);
				}
			}
		}

		if (!levelBounds.Contains(transform.position)) destroy();
	}

	/// <summary>
	/// Both directions of each edge are recorded, so each endpoint sees the other as a neighbour.
	/// </summary>
	private static void buildWaysInfo()
	{
		var edges = graph.edges;
		int n = edges.Length;
		for (int i = 0; i < n; i++)
		{
			var e = edges[i];
			int u = Graph.getId(e.u);
			int v = Graph.getId(e.v);
			idObj[u] = e.u;
			idObj[v] = e.v;
			addToWaysInfo(u, v, e.u.transform.position, e.v.transform.position);
			addToWaysInfo(v, u, e.v.transform.position, e.u.transform.position);
		}
	}

	private static void addToWaysInfo(int u, int v, Vector3 uPos, Vector3 vPos)
	{
		if (!WPSInfo.Contains(u)) WPSInfo[u] = new WPInfo();
		var info = (WPInfo)WPSInfo[u];
		var toRight = MathUtils.realLs(uPos.x, vPos.x);
		int curWP = (toRight ? info.right : info.left);
		// Keeps the lower neighbour per side. Example: right neighbours met at y 40 and then at y
		// 20 leave the one at 20.
		bool needUpdate = -1 == curWP || MathUtils.realLs(vPos.y, getWP(curWP).transform.position.y);
		if (needUpdate)
			if (toRight) info.right = v; else info.left = v;
	}

	private static GameObject getWP(int id)
	{
		return (GameObject)(idObj.Contains(id) ? idObj[id] : null);
	}

	private static void buildSegments()
	{
		var edges = graph.edges;
		int n = edges.Length;
		segs = new TSegment[n];

		for (int i = 0; i < n; i++)
		{
			var e = edges[i];
			segs[i] = new TSegment(e.u.transform.position, e.v.transform.position);
		}
	}

	private TIntersectRes findHighestIntersectionPoint()
	{
		return findHighestIntersectionPoint(float.MaxValue);
	}

	/// <summary>
	/// Intersects a line built from the stone's x with every non-teleport segment and keeps the
	/// highest hit below yLevel, updating curE at each higher one. With no hit the result is Miss
	/// and the stone falls until it leaves the bounds.
	/// </summary>
	private TIntersectRes findHighestIntersectionPoint(float yLevel)
	{
		var ret = new TIntersectRes();
		ret.type = TIntersectType.Miss;
		var l = new TLine(1, 0, -transform.position.x);
		int n = segs.Length;
		for (int i = 0; i < n; i++)
		{
			if (graph.edges[i].teleportable())
			{
				continue;
			}
			var res = l.intersect(segs[i]);
			if ((TIntersectType.Miss != res.type) && MathUtils.realLs(res.p.y, yLevel))
				if ((TIntersectType.Miss == ret.type) || MathUtils.realGt(res.p.y, ret.p.y))
				{
					ret = res;
					curE = graph.edges[i];
					updateCurEdgeInfo();
				}
		}

		return ret;
	}

	private bool rollTo(Vector3 to, Vector3 offset)
	{
		to += offset;
		var end = false;
		var dir = to - transform.position;
		dir.z = 0;
		float len = dir.magnitude;
		dir.Normalize();
		// The step is tilt times frame time times speedCoeff; a step past the target is clipped to
		// it and true is returned.
		float tLen = Mathf.Abs(velocity.x) * Time.deltaTime * speedCoeff;
		if (MathUtils.realLs(len, tLen))
		{
			tLen = len;
			end = true;
		}
		var p = dir * tLen;
		transform.position += p;
		// Spins by arc length over radius in degrees, with the direction set by the sign of the
		// velocity.
		transform.Rotate(new Vector3(0, 0, -Mathf.Sign(velocity.x) * p.magnitude / radius * Mathf.Rad2Deg));
		return end;
	}

	private bool tryToTeleport(Vector3 to, Vector3 offset)
	{
		Waypoint wpu = (Waypoint)curE.u.GetComponent(typeof(Waypoint));
		Waypoint wpv = (Waypoint)curE.v.GetComponent(typeof(Waypoint));
		// Teleports only when both ends of the current edge are teleport waypoints.
		if (wpu.isTeleport && wpv.isTeleport)
		{
			to += offset;
			transform.position = new Vector3(to.x, to.y, transform.position.z);
			return true;
		}
		return false;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		var go = other.gameObject;
		if (ENEMY_TAG == go.tag)
		{
			var e = (EnemyController)go.GetComponent(typeof(EnemyController));
			e.attacked(damage);
			destroy();
		}
	}

	private void updateCurEdgeInfo()
	{
		// eR gets the end with the larger x; on equal x, eR is v and eL is u.
		eR = (MathUtils.realGt(curE.u.transform.position.x, curE.v.transform.position.x) ? curE.u : curE.v);
		eL = (MathUtils.realGt(curE.u.transform.position.x, curE.v.transform.position.x) ? curE.v : curE.u);
	}

	/// <summary>
	/// Lets the next Awake rebuild the static graph data.
	/// </summary>
	public static void resetState()
	{
		inited = false;
		idObj.Clear();
		WPSInfo.Clear();
	}

	public JupiterStone()
	{
	}

	public virtual void Main()
	{
	}
} //class JupiterStone
