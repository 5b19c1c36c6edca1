// The host: does Unity's part around the game. It loads the first "scene" (one GameObject carrying
// EvilGameManager), runs frames of the stand-in player loop, turns commands into pointer, key and
// text input, and reads back the visible GUI and the current states.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class GameHost
{
	public static void Boot(string firstState)
	{
		PlayerLoop.Reset();
		EvilGameManager manager = new GameObject("EvilGameManager").AddComponent<EvilGameManager>();
		if (firstState != null)
			manager.firstState = firstState;
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count && !PlayerLoop.quitRequested; i++)
			PlayerLoop.Step();
	}

	/// <summary>
	/// Rounds to whole frames: with a deltaTime of 0.02, "wait 0.5" runs 25 frames, and any wait
	/// shorter than half a frame runs none.
	/// </summary>
	public static void Wait(float seconds) { Frames(Mathf.RoundToInt(seconds / PlayerLoop.deltaTime)); }

	// Top-left pixels, like the GUI's rects.
	static void Pointer(bool down, float x, float y) { Input.SetPointer(down, x, Screen.height - y); }

	public static void Tap() { Tap(Screen.width / 2f, Screen.height / 2f); }

	public static void Tap(float x, float y)
	{
		// Press and release fall in separate frames, so EvilGui sees the button go down in one
		// frame and up in the next, both over the same point, which is what its click test needs.
		Pointer(true, x, y);
		Frames(1);
		Pointer(false, x, y);
		Frames(1);
	}

	// Visible: live, its GameObject active and alpha above 0; sorted by name.
	static List<KeyValuePair<string, EvilGuiComponent>> Visible()
	{
		List<KeyValuePair<string, EvilGuiComponent>> shown = new List<KeyValuePair<string, EvilGuiComponent>>();
		if (EvilGui.Self != null)
			foreach (KeyValuePair<string, EvilGuiComponent> kv in EvilGui.Self.components)
				if (kv.Value != null && kv.Value.gameObject.activeInHierarchy && kv.Value.alpha > 0)
					shown.Add(kv);
		// Ordinal order keeps the output and the first Click match the same whatever the
		// dictionary order or culture.
		shown.Sort((a, b) => string.CompareOrdinal(a.Key, b.Key));
		return shown;
	}

	public static bool Click(string name)
	{
		foreach (KeyValuePair<string, EvilGuiComponent> kv in Visible())
		{
			// Matches the full "Group.name" or the part after the first dot; a key with no dot
			// gives IndexOf -1, so the whole key is compared again.
			if (kv.Key != name && kv.Key.Substring(kv.Key.IndexOf('.') + 1) != name)
				continue;
			EvilGuiComponent c = kv.Value;
			// Aims at the centre of the laid-out rect, which is already in top-left pixels like
			// Pointer takes.
			Tap(c.rx + c.rw / 2f, c.ry + c.rh / 2f);
			return true;
		}
		return false;
	}

	// From the screen centre, 200 pixels over five frames, then release.
	public static void Swipe(string dir)
	{
		// Only left, right and up are accepted; "up" moves towards smaller y, the top of the
		// screen.
		float dx = dir == "left" ? -1 : dir == "right" ? 1 : 0, dy = dir == "up" ? -1 : 0;
		if (dx == 0 && dy == 0)
			throw new ArgumentException("swipe left|right|up");
		float x = Screen.width / 2f, y = Screen.height / 2f;
		// The pointer is held at offsets 0, 50, 100 and 150 over four frames, then released at 200
		// in the fifth, so EvilGui sees moves while the button stays down.
		for (int i = 0; i < 5; i++)
		{
			Pointer(true, x + dx * 50 * i, y + dy * 50 * i);
			Frames(1);
		}
		Pointer(false, x + dx * 200, y + dy * 200);
		Frames(1);
	}

	public static void Key(string keyCodeName)
	{
		// The key name is parsed case-insensitively; an unknown name throws ArgumentException,
		// which Command reports.
		Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), keyCodeName, true));
		Frames(2);
	}

	public static void Type(string text)
	{
		Input.TypeText(text);
		Frames(2);
	}

	public static string Gui()
	{
		StringBuilder s = new StringBuilder();
		foreach (KeyValuePair<string, EvilGuiComponent> kv in Visible())
		{
			EvilGuiComponent c = kv.Value;
			s.Append(kv.Key);
			if (c is EvilGuiLabel)
				s.Append(" \"").Append(((EvilGuiLabel)c).text).Append('"');
			// Invariant culture keeps the numbers free of culture-specific formatting.
			s.Append(string.Format(CultureInfo.InvariantCulture, " {0},{1} {2}x{3}\n", c.rx, c.ry, c.rw, c.rh));
		}
		return s.ToString();
	}

	public static string State()
	{
		// Empty before EvilGameManager has built its states; the in-game state is added only while
		// GamePlayManager has an in-game manager.
		string s = EvilGameManager.Self != null && EvilGameManager.Self.gameStates != null ? EvilGameManager.Self.gameStates.currentStateName : "";
		if (GamePlayManager.inGameManager != null)
			s += " Game/" + GamePlayManager.inGameManager.currentStateName;
		return s;
	}

	// One typed line; false on quit or once the game has quit.
	public static bool Command(string line)
	{
		// At most two pieces, so "type" keeps the spaces inside its text.
		string[] words = line.Trim().Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		try
		{
			switch (words.Length > 0 ? words[0].ToLowerInvariant() : "")
			{
				case "":
					break;
				case "wait":
					Wait(float.Parse(arg, CultureInfo.InvariantCulture));
					break;
				case "tap":
					string[] xy = arg.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					if (xy.Length == 0)
						Tap();
					else
						Tap(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
					break;
				case "click":
					if (!Click(arg))
						Console.WriteLine("click: no visible component " + arg);
					break;
				case "swipe":
					Swipe(arg);
					break;
				case "key":
					Key(arg);
					break;
				case "type":
					Type(arg);
					break;
				case "gui":
					Console.Write(Gui());
					break;
				case "state":
					Console.WriteLine(State());
					break;
				case "quit":
					return false;
				default:
					Console.WriteLine("unknown command: " + line.Trim() + " (wait S, tap [X Y], click NAME, swipe left|right|up, key NAME, type TEXT, gui, state, quit)");
					break;
			}
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
		{
			// Only parse and argument errors are reported here and the loop goes on; any other
			// exception propagates out of Command.
			Console.WriteLine("bad command: " + line.Trim() + " (" + e.Message + ")");
		}
		// Checked after every command, since any command that runs frames may have made the game
		// quit.
		if (PlayerLoop.quitRequested)
		{
			Console.WriteLine("The game quit.");
			return false;
		}
		return true;
	}
}
