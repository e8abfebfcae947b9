/*
 * Debug messages are discarded, and only Warning reaches the Unity console.
 */
using UnityEngine;

class Log
{
	
	public static void Debug(string str)
	{
		return;
	}
	
	public static void Warning(string str)
	{
		UnityEngine.Debug.LogWarning(str);
	}
}
