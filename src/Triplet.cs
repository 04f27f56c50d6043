/// <summary>
/// Three values handed back as given; the second can be changed in place.
/// </summary>
public class Triplet
{
	private object first;
	private object second;
	private object third;

	public Triplet(object first, object second, object third)
	{
		this.first = first;
		this.second = second;
		this.third = third;
	}

	public virtual object getFirst()
	{
		return first;
	}

	public virtual object getSecond()
	{
		return second;
	}

	public virtual object getThird()
	{
		return third;
	}

	public virtual void setSecond(object second)
	{
		this.second = second;
	}
}
