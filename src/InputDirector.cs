using UnityEngine;

/// <summary>
/// Keyboard input goes only to the owner that holds the focus.
/// </summary>
public static class InputDirector
{
	internal static string focus;

	public static string getInputString(string owner)
	{
		return owner == focus ? Input.inputString : string.Empty;
	}

	public static bool getKeyUp(string owner, KeyCode key)
	{
		return owner == focus && Input.GetKeyUp(key);
	}

	public static void getFocus(string owner)
	{
		focus = owner;
	}

	public static void releaseFocus(string owner)
	{
		if(focus == owner)
			focus = null;
	}
}
