// Unity engine stand-in: input devices (pointer, keys, typed text, the on-screen keyboard), read with
// Unity's API and fed by the host through the injection calls (SetPointer, PressKey, TypeText).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Input
	{
		static bool down, wasDown, nextDown;
		static Vector3 position, nextPosition;
		static List<KeyCode> held = new List<KeyCode>(), released = new List<KeyCode>(), pressed = new List<KeyCode>();
		static string typed = "", nextTyped = "";

		public static Vector3 mousePosition { get { return position; } }
		public static bool GetMouseButton(int button) { return button == 0 && down; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down && !wasDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !down && wasDown; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
		public static string inputString { get { return typed; } }

		// Stand-in extra: pointer state (bottom-left pixels) from the next Step on.
		public static void SetPointer(bool isDown, float x, float y)
		{
			nextDown = isDown;
			nextPosition = new Vector3(x, y, 0);
		}

		// Stand-in extra: the key is down during the next Step and up during the one after.
		public static void PressKey(KeyCode key)
		{
			pressed.Add(key);
			TouchScreenKeyboard k = TouchScreenKeyboard.open;
			if (key == KeyCode.Backspace)
			{
				if (k == null)
					nextTyped += "\b";
				else if (k.text.Length > 0)
					k.text = k.text.Substring(0, k.text.Length - 1);
			}
			else if (key == KeyCode.Return)
			{
				if (k == null)
					nextTyped += "\n";
				else
					k.done = true;
			}
		}

		// Stand-in extra: text for the open on-screen keyboard, else for the next Step's inputString.
		public static void TypeText(string text)
		{
			TouchScreenKeyboard k = TouchScreenKeyboard.open;
			if (k == null)
				nextTyped += text;
			else
				k.text += text;
		}

		internal static void BeginFrame()
		{
			wasDown = down;
			down = nextDown;
			position = nextPosition;
			released = held;
			held = pressed;
			pressed = new List<KeyCode>();
			typed = nextTyped;
			nextTyped = "";
		}

		internal static void EndFrame()
		{
			typed = "";
		}

		internal static void Reset()
		{
			down = wasDown = nextDown = false;
			position = nextPosition = Vector3.zero;
			held.Clear();
			released.Clear();
			pressed.Clear();
			typed = nextTyped = "";
			TouchScreenKeyboard.current = null;
		}
	}

	public enum KeyCode
	{
		Backspace = 8,
		Return = 13,
		Escape = 27,
		UpArrow = 273,
		DownArrow = 274,
	}

	public sealed class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard current;
		public bool active { get; set; }
		public string text { get; set; }
		public bool done { get; internal set; }

		// The keyboard that takes typed text: the last opened one while it is active and not done.
		internal static TouchScreenKeyboard open { get { return current != null && current.active && !current.done ? current : null; } }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert)
		{
			current = new TouchScreenKeyboard();
			current.text = text ?? "";
			current.active = true;
			return current;
		}
	}

	public enum TouchScreenKeyboardType
	{
		Default,
	}
}
