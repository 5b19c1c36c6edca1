using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Input
	{
		public static bool GetKey(KeyCode key) { throw new System.NotImplementedException(); }
	}

	public enum KeyCode
	{
		UpArrow,
		DownArrow,
		Escape,
	}

	public sealed class TouchScreenKeyboard
	{
		public bool active { get { throw new System.NotImplementedException(); } }
		public string text { get { throw new System.NotImplementedException(); } }
		public bool done { get { throw new System.NotImplementedException(); } }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert) { throw new System.NotImplementedException(); }
	}

	public enum TouchScreenKeyboardType
	{
		Default,
	}

}
