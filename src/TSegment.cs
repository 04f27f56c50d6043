using UnityEngine;

/// <summary>
/// The segment from a to b.
/// </summary>
public class TSegment
{
	public Vector3 a;
	public Vector3 b;

	public TSegment(Vector3 a, Vector3 b)
	{
		this.a = a;
		this.b = b;
	}
}
