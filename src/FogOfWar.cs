/*
 * Timed area effect that fades in over FADE_TIME and fades out over the last FADE_TIME of
 * lifeTime. After ATTACK_DELAY it damages up to unitsToDamage random visible enemies from the
 * first EnemiesManager found and switches that manager to slow speed. At lifeTime it restores the
 * default speed and destroys itself.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FogOfWar : MonoBehaviour
{
	/// <summary>
	/// Left at the default 0, so the fog starts fully transparent.
	/// </summary>
	private static float MIN_OPACITY;
	private static float ATTACK_DELAY = 0.5f;
	private static float FADE_TIME = 2.0f;
	private static float MAX_OPACITY = 0.6f;
	public float lifeTime = 7.0f;
	public float damage = 10;
	public int unitsToDamage = 10;
	private float startTime;

	public virtual void Awake()
	{
		renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, MIN_OPACITY));
		startTime = Time.time;
	}

	public virtual void Start()
	{
		Invoke("attack", ATTACK_DELAY);
		Invoke("destroy", lifeTime);
	}

	public virtual void Update()
	{
		// Between fade-in and fade-out the opacity keeps its last set value. Fade-out example:
		// with lifeTime 7 and FADE_TIME 2, opacity is 0.6 at 5 s and 0.3 at 6 s.
		if (MathUtils.realLsEq(Time.time - startTime, FADE_TIME))
			renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, Mathf.Lerp(MIN_OPACITY, MAX_OPACITY, (Time.time - startTime) / FADE_TIME)));
		else if (MathUtils.realLsEq(lifeTime - Time.time + startTime, FADE_TIME))
			renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, Mathf.Lerp(MIN_OPACITY, MAX_OPACITY, (lifeTime - Time.time + startTime) / FADE_TIME)));
	}

	private void destroy()
	{
		var managers = (EnemiesManager[])UnityEngine.Object.FindObjectsOfType(typeof(EnemiesManager));
		if (0 == managers.Length) return;
		managers[0].setDefaultSpeed();

		UnityEngine.Object.Destroy(gameObject);
	}

	private void attack()
	{
		var managers = (EnemiesManager[])UnityEngine.Object.FindObjectsOfType(typeof(EnemiesManager));
		if (0 == managers.Length) return;
		var visibleEnemies = managers[0].getRandomVisibleEnemies(unitsToDamage);
		int N = visibleEnemies.Length;
		for (int i = 0; i < N; i++)
		{
			// A null entry ends the loop, so fewer visible enemies than requested is handled.
			if (!visibleEnemies[i]) break;
			visibleEnemies[i].attacked(damage);
		}

		managers[0].setSlowSpeed();
	}

	public FogOfWar()
	{
	}

	public virtual void Main()
	{
	}
} //class FogOfWar
