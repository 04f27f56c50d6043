using UnityEngine;

/// <summary>
/// What TLine.intersect found, and where.
/// </summary>
public class TIntersectRes
{
	public TIntersectType type = TIntersectType.Miss;
	public Vector3 p;
}
