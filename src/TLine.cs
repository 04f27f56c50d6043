using UnityEngine;

/// <summary>
/// The line a*x + b*y + c = 0.
/// </summary>
public class TLine
{
	private float a;
	private float b;
	private float c;

	public TLine(float a, float b, float c)
	{
		this.a = a;
		this.b = b;
		this.c = c;
	}

	private float side(Vector3 p)
	{
		return a * p.x + b * p.y + c;
	}

	/// <summary>
	/// The point where the segment crosses the line, ends included; a segment lying on the line misses.
	/// </summary>
	public virtual TIntersectRes intersect(TSegment s)
	{
		TIntersectRes res = new TIntersectRes();
		float sa = side(s.a);
		float sb = side(s.b);
		if ((MathUtils.realEq(0, sa) && MathUtils.realEq(0, sb)) || MathUtils.realGt(sa * sb, 0)) return res;
		res.type = TIntersectType.Point;
		res.p = s.a + (s.b - s.a) * (sa / (sa - sb));
		return res;
	}
}
