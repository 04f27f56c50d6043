/*
 * Runs the wave sequence: picks the wave set for the current difficulty, queues each wave's
 * enemies per path, spawns them over time, drives every live enemy's update, and starts the next
 * wave once all spawned enemies have died. Awake fixes the waves and their enemy counts, Start
 * schedules the first wave, and Update spawns from queues that sendNextWave fills. Enemies report
 * back through onEnemyDeath, which advances the wave counter. The shared counters eCounter,
 * curActiveEnemies and wCounter together decide when a wave, and the whole stage, has ended.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[Serializable]
public class EnemiesManager : EnemiesTracker
{
	/// <summary>
	/// Number of path-marker objects queued at the head of each path when pathShower is set.
	/// </summary>
	private int PATH_SHOWERS_NUM = 5;
	private float PATH_SHOWER_INTERVAL = 0.07f;
	/// <summary>
	/// A spawned enemy gets loot when a uniform roll in [0, 1] is at most this value, so about half
	/// of them do.
	/// </summary>
	public static float LOOT_PROBABILITY = 0.5f;
	public Transform pathShower;
	public float delayBetweenWaves = 3f;
	public WaveInfo[] wavesEasy;
	public WaveInfo[] waves;
	public WaveInfo[] wavesHard;
	public Transform[] loot;
	/// <summary>
	/// Clones are created far along z so they are out of sight until their controller moves them
	/// onto the path.
	/// </summary>
	public static Vector3 INVISIBLE_PLACE = new Vector3(0, 0, 1000);
	/// <summary>
	/// Static so ids keep growing across manager instances until resetState puts it back to zero.
	/// </summary>
	private static int eIdCounter = 0;
	private int eCounter = 0;
	private int wCounter = 0;
	private int curActiveEnemies = 0;
	private WaveInfo curWave;
	private int[] eCountInWave;
	/// <summary>
	/// Maps a way's instance id to the spawn queue for that path; the next entry to spawn is the
	/// last in the list.
	/// </summary>
	private Hashtable curPaths = new Hashtable();
	private Hashtable idWay = new Hashtable();
	private Hashtable enemies = new Hashtable();
	/// <summary>
	/// Ids reported dead during the enemy loop, removed afterwards because removing from a
	/// Hashtable while enumerating it throws.
	/// </summary>
	private UnityScript.Lang.Array enemiesToDie = new UnityScript.Lang.Array();
	private float timeCum;
	private bool makeEnemiesSlow;
	
	public virtual void Awake()
	{
		GameDifficulty curDiff = GameGlobals.getDifficulty();
		// Normal difficulty keeps the waves array as set in the inspector.
		if (curDiff == GameDifficulty.EASY)
		{
			waves = wavesEasy;
		}
		else if (curDiff == GameDifficulty.HARD)
		{
			waves = wavesHard;
		}
		countEnemiesInWaves();
	}
	
	public virtual void Start()
	{
		Invoke("sendNextWave", delayBetweenWaves);
	}
	
	public virtual void Update()
	{
		// Holds the time since the previous Update; it is reset to zero below after being passed
		// to every enemy.
		timeCum += Time.deltaTime;
		foreach (EnemyController curEnemy in enemies.Values)
		{
			if (curEnemy != null)
			{
				if (makeEnemiesSlow)
				{
					// The slow speed is reapplied every frame while the flag is set, so enemies
					// spawned during the slow effect are slowed too.
					curEnemy.setSlowSpeed();
				}
				curEnemy._Update(timeCum);
			}
		}
		foreach (int currEnemyId in enemiesToDie)
		{
			enemies.Remove(currEnemyId);
		}
		enemiesToDie.Clear();
		timeCum = 0;
		// No queued entries left in the current wave, so there is nothing to spawn.
		if (!hasEnemies())
		{
			return;
		}
		foreach (int wayId in curPaths.Keys)
		{
			ArrayList way = (ArrayList)curPaths[wayId];
			int queued = way.Count;
			if (queued == 0)
			{
				continue;
			}
			Triplet nextSpawn = (Triplet)way[queued - 1];
			float spawnTime = (float)nextSpawn.getSecond();
			// At most one entry per path spawns per frame, and only once its scheduled time has
			// passed.
			if (Time.time <= spawnTime)
			{
				continue;
			}
			float creationInterval = (float)nextSpawn.getThird();
			cloneEnemy((Transform)nextSpawn.getFirst(), (GameObject)idWay[wayId]);
			way.RemoveAt(queued - 1);
			queued--;
			if (0 < queued)
			{
				Triplet nextEnemy = (Triplet)way[queued - 1];
				// The next entry's time is set from the interval of the entry just spawned, e.g.
				// after the last of five markers at 0.07 s the first real enemy follows 0.07 s
				// later.
				nextEnemy.setSecond(Time.time + creationInterval);
			}
		}
	}
	
	private void sendNextWave()
	{
		// Stage already complete, so no wave is sent.
		if (!hasWaves())
		{
			return;
		}
		GameGlobals.setCurWaveNum(wCounter + 1);
		eCounter = 0;
		curWave = waves[wCounter];
		arrangeEnemiesByPaths();
	}
	
	public override void onEnemyDeath(int eId)
	{
		enemiesToDie.Add(eId);
		// Ends the wave only when no enemy is alive and every queued entry has been spawned, so
		// deaths before the queue is empty do not end it.
		if (--curActiveEnemies == 0 && !hasEnemies())
		{
			GameGlobals.waveFinished();
			wCounter++;
			if (hasWaves())
			{
				AchievementsParamCounter.incIntParameter(AchievementsIntParameter.WAVES_FINISHED);
				Invoke("sendNextWave", delayBetweenWaves);
			}
			else
			{
				GameGlobals.stageFinished();
			}
		}
	}
	
	/// <summary>
	/// Sums eNumber over each wave's sub-waves, e.g. sub-waves of 4 and 6 give a wave count of 10.
	/// </summary>
	private void countEnemiesInWaves()
	{
		int wavesLen = waves.Length;
		GameGlobals.setWavesAmount(wavesLen);
		eCountInWave = new int[wavesLen];
		for (int i = 0; i < wavesLen; i++)
		{
			WaveInfo wave = waves[i];
			int subWavesLen = wave.subWaves.Length;
			for (int j = 0; j < subWavesLen; j++)
			{
				eCountInWave[i] += wave.subWaves[j].eNumber;
			}
		}
	}

	private bool hasEnemies()
	{
		// True while the current wave still has entries waiting to spawn.
		return hasWaves() && eCounter < eCountInWave[wCounter];
	}
	
	private bool hasWaves()
	{
		return wCounter < waves.Length;
	}
		
	/// <summary>
	/// Builds one queue per path from the current wave; sub-waves sharing a way append to the same
	/// queue in sub-wave order.
	/// </summary>
	private void arrangeEnemiesByPaths()
	{
		curPaths.Clear();
		int subWavesLen = curWave.subWaves.Length;
		for (int i = 0; i < subWavesLen; i++)
		{
			SubWave curSW = curWave.subWaves[i];
			int instId = curSW.way.GetInstanceID();
			idWay[instId] = curSW.way;
			if (!curPaths.Contains(instId))
			{
				curPaths[instId] = new ArrayList();
			}
			ArrayList way = (ArrayList)curPaths[instId];
			int enemiesNum = curSW.eNumber;
			// A health of -1 keeps the prefab's own value; any other value is written onto the
			// prefab's controller, so clones made from it afterwards start with that health.
			if (!MathUtils.realEq(-1, curSW.enemyHealth))
			{
				EnemyController curController = (EnemyController)curSW.enemy.GetComponent(typeof(EnemyController));
				curController.health = curSW.enemyHealth;
			}
			for (int j = 0; j < enemiesNum; j++)
			{
				way.Add(new Triplet(curSW.enemy, Time.time, curSW.creationInterval));
			}
		}
		foreach (int wayId in curPaths.Keys)
		{
			ArrayList way = (ArrayList)curPaths[wayId];
			// Reversed so the first queued enemy ends up at the end of the list, where Update
			// takes from.
			way.Reverse();
			if (null != pathShower)
			{
				for (int i = 0; i < PATH_SHOWERS_NUM; i++)
				{
					// Added after the reverse, so these markers spawn before any enemy on the
					// path.
					way.Add(new Triplet(pathShower, Time.time, PATH_SHOWER_INTERVAL));
				}
				// Markers count as wave entries, so the wave waits for them to be spawned and to
				// die as well.
				eCountInWave[wCounter] += PATH_SHOWERS_NUM;
			}
		}
	}

	private void cloneEnemy(Transform enemy, GameObject way)
	{
		// The controller's _Awake and _Start are called by hand below, after the way, tracker,
		// loot and id have been set.
		Transform clonedEnemy = (Transform)UnityEngine.Object.Instantiate(enemy, INVISIBLE_PLACE, enemy.rotation);
		EnemyController clonedEnemyController = (EnemyController)clonedEnemy.GetComponent(typeof(EnemyController));
		clonedEnemyController.wayToGo = way;
		clonedEnemyController.setEnemiesTracker(this);
		if (MathUtils.realLsEq(UnityEngine.Random.Range(0f, 1f), LOOT_PROBABILITY))
		{
		clonedEnemyController.setLoot(loot[UnityEngine.Random.Range(0, loot.Length)]);
		}
		clonedEnemyController.setId(++eIdCounter);
		enemies[eIdCounter] = clonedEnemyController;
		clonedEnemyController._Awake();
		clonedEnemyController._Start();
		eCounter++;
		curActiveEnemies++;
	}
	
	public static void resetState()
	{
		eIdCounter = 0;
	}
	
	/// <summary>
	/// Returns an array of exactly amount slots, filled in random order with live enemies not in a
	/// cave; slots beyond the number found stay null, e.g. asking for 3 with 2 visible leaves the
	/// last slot null.
	/// </summary>
	public virtual EnemyController[] getRandomVisibleEnemies(int amount)
	{
		int numEnemies = enemies.Values.Count;
		EnemyController[] enemiesArr = new EnemyController[numEnemies];
		int idx = 0;
		foreach (EnemyController c in enemies.Values)
		{
			enemiesArr[idx++] = c;
		}
		int[] order = new int[numEnemies];
		for (int i = 0; i < numEnemies; i++)
		{
			order[i] = i;
		}
		randomShuffle(order);
		EnemyController[] chosenEnemies = new EnemyController[amount];
		int chosen = 0;
		for (int i = 0; i < numEnemies && chosen < amount; i++)
		{
			EnemyController cur = enemiesArr[order[i]];
			if (cur && !cur.isInCave())
			{
				chosenEnemies[chosen++] = cur;
			}
		}
		return chosenEnemies;	
	}
	
	/// <summary>
	/// Fisher–Yates shuffle; the integer Random.Range excludes its upper bound, so each swap index
	/// lies in [i, n-1].
	/// </summary>
	public static void randomShuffle(int[] arr)
	{
		int n = arr.Length;
		for (int i = 0; i < n; i++)
        {
            int randIdx = UnityEngine.Random.Range(i, n);
            int tmp = arr[i];
            arr[i] = arr[randIdx];
            arr[randIdx] = tmp;
        }
	}
	
	public virtual void setSlowSpeed()
	{
		makeEnemiesSlow = true;
	}
	
	/// <summary>
	/// Clears the flag and gives each live enemy back its own configured speed.
	/// </summary>
	public virtual void setDefaultSpeed()
	{
		makeEnemiesSlow = false;
		foreach (EnemyController c in enemies.Values)
		{
			if (c)
			{
				c.setDefaultSpeed();
			}
		}
	}
}
