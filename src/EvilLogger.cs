/*
 * Passes each message unchanged to Unity's Debug.Log console.
 */
using UnityEngine;

public static class EvilLogger
{
	public static void log(string message)
	{
		Debug.Log(message);
	}
}
