using UnityEngine;

/// <summary>
/// Float comparisons within EPS, and the flight-time roots BulletBase solves for.
/// </summary>
public class MathUtils
{
	public static float EPS = 0.0001f;

	public static bool realEq(float a, float b)
	{
		return Mathf.Abs(a - b) <= EPS;
	}

	public static bool realLs(float a, float b)
	{
		return a < b - EPS;
	}

	public static bool realLsEq(float a, float b)
	{
		return a <= b + EPS;
	}

	public static bool realGt(float a, float b)
	{
		return a > b + EPS;
	}

	public static bool realGtEq(float a, float b)
	{
		return a >= b - EPS;
	}

	public static float realMax(float a, float b)
	{
		return realGt(b, a) ? b : a;
	}

	/// <summary>
	/// x lies between a and b, whichever of them is the larger.
	/// </summary>
	public static bool realBetween(float x, float a, float b)
	{
		return realLsEq(Mathf.Min(a, b), x) && realLsEq(x, Mathf.Max(a, b));
	}

	/// <summary>
	/// The positive roots t of a*t^4 + b*t^2 + c = 0: (whether one exists, the smaller, the larger).
	/// </summary>
	public static Triplet biSquareRoots(float a, float b, float c)
	{
		float s1, s2;
		if (realEq(0, a))
		{
			if (realEq(0, b)) return new Triplet(false, 0f, 0f);
			s1 = s2 = -c / b;
		}
		else
		{
			float d = b * b - 4 * a * c;
			if (d < 0) return new Triplet(false, 0f, 0f);
			float sq = Mathf.Sqrt(d);
			s1 = Mathf.Min((-b - sq) / (2 * a), (-b + sq) / (2 * a));
			s2 = Mathf.Max((-b - sq) / (2 * a), (-b + sq) / (2 * a));
		}
		if (!realGt(s2, 0)) return new Triplet(false, 0f, 0f);
		if (!realGt(s1, 0)) s1 = s2;
		return new Triplet(true, Mathf.Sqrt(s1), Mathf.Sqrt(s2));
	}
}
