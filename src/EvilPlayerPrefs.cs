using UnityEngine;
using System.Collections.Generic;

public static class EvilPlayerPrefs
{
	public static bool HasKey(string key) { throw new System.NotImplementedException(); }
	public static float GetFloat(string key) { throw new System.NotImplementedException(); }
	public static void SetFloat(string key, float value) { throw new System.NotImplementedException(); }
	public static void Save() { throw new System.NotImplementedException(); }
}
