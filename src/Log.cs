/*
 * Static debug logger: e prefixes each message with the local long time and prints it only while
 * ENABLED, which starts false.
 */
using System;
using UnityEngine;

public class Log {
	public static bool ENABLED = false;
	
	private static string TimeStamp()
	{
		DateTime currentTime = System.DateTime.Now;
		return currentTime.ToLongTimeString();
	}
	
	public static void e(string message)
	{
		if(ENABLED)
        {
            Debug.Log(TimeStamp() + ":   " + message);
        }
	}
}
