/*
 * Wraps Unity's Debug.Log, LogWarning and LogError so each prints only while the static LOG_LEVEL
 * flag is true.
 */
using UnityEngine;

public class DevLog 
{	
	public static bool LOG_LEVEL = false;

	public static void Log(string msg)
	{
		if (!LOG_LEVEL)
		{
			return;
		}
		Debug.Log(msg);
	}

	public static void LogWarning(string msg)
	{
		if (!LOG_LEVEL)
		{
			return;
		}
		Debug.LogWarning(msg);
	}

	public static void LogError(string msg)
	{
		if (!LOG_LEVEL)
		{
			return;
		}
		Debug.LogError(msg);
	}
}
