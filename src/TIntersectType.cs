/// <summary>
/// Whether a line meets a segment at one point.
/// </summary>
public enum TIntersectType
{
	Miss, Point
}
