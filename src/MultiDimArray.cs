/// <summary>
/// Rectangular arrays, zero filled.
/// </summary>
public class MultiDimArray
{
	public static float[,] FloatArray(int rows, int cols)
	{
		return new float[rows, cols];
	}

	public static int[,] IntArray(int rows, int cols)
	{
		return new int[rows, cols];
	}
}
