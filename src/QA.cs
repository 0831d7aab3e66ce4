/*
 * Each Check method flips one flag and writes it at once as 1 or 0; LOAD reads them back with 0 as
 * the default, so the flags stay off until LOAD runs. COUNT caps how many hidden objects
 * ControllerGame places.
 */
using UnityEngine;

/// <summary>
/// Tester options; the three flags are kept in PlayerPrefs, COUNT only for the session.
/// </summary>
public class QA
{
	public static bool UNLOCK_ALL;
	public static bool INFINITE_HINTS;
	public static bool INFINITE_TIME;
	/// <summary>
	/// The quest subject counts toward this total.
	/// </summary>
	public static int COUNT = 15;

	public static void LOAD()
	{
		UNLOCK_ALL = PlayerPrefs.GetInt("QA_UNLOCK_ALL", 0) == 1;
		INFINITE_HINTS = PlayerPrefs.GetInt("QA_INFINITE_HINTS", 0) == 1;
		INFINITE_TIME = PlayerPrefs.GetInt("QA_INFINITE_TIME", 0) == 1;
	}

	public static void CheckUnlockAll()
	{
		UNLOCK_ALL = !UNLOCK_ALL;
		PlayerPrefs.SetInt("QA_UNLOCK_ALL", UNLOCK_ALL ? 1 : 0);
	}

	public static void CheckInfiniteHints()
	{
		INFINITE_HINTS = !INFINITE_HINTS;
		PlayerPrefs.SetInt("QA_INFINITE_HINTS", INFINITE_HINTS ? 1 : 0);
	}

	public static void CheckInfiniteTime()
	{
		INFINITE_TIME = !INFINITE_TIME;
		PlayerPrefs.SetInt("QA_INFINITE_TIME", INFINITE_TIME ? 1 : 0);
	}
}
