using UnityEngine;

public static class RandomUtil
{
	/// <summary>
	/// A random int from min to max, both ends included.
	/// </summary>
	public static int Pick(int min, int max)
	{
		return Random.Range(min, max + 1);
	}
}
