using UnityEngine;
using System.Collections.Generic;

public static class InputDirector
{
	public static string getInputString(string owner) { throw new System.NotImplementedException(); }
	public static bool getKeyUp(string owner, KeyCode key) { throw new System.NotImplementedException(); }
	public static void getFocus(string owner) { throw new System.NotImplementedException(); }
	public static void releaseFocus(string owner) { throw new System.NotImplementedException(); }
}
