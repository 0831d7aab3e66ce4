using UnityEngine;

/// <summary>
/// Random helpers; Range includes max, unlike UnityEngine.Random.Range for ints.
/// </summary>
public class RND
{
	public static int Range(int min, int max)
	{
		return Random.Range(min, max + 1);
	}

	public static bool TrueFalse()
	{
		return Random.Range(0, 2) == 0;
	}

	public static int Sign()
	{
		return TrueFalse() ? 1 : -1;
	}
}
