/// <summary>
/// Two values handed back together.
/// </summary>
public class Pair
{
	private object first;
	private object second;

	public Pair(object first, object second)
	{
		this.first = first;
		this.second = second;
	}

	public virtual object getFirst()
	{
		return first;
	}

	public virtual object getSecond()
	{
		return second;
	}
}
