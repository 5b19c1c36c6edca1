// The start: boots the game as Unity would load its first scene, then reads commands from standard
// input (one a line) until the end of input, `quit` or the game quitting. Frames run only inside
// commands. An optional argument names EvilGameManager's first state.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		GameHost.Boot(args.Length > 0 ? args[0] : null);
		string line;
		while ((line = Console.ReadLine()) != null && GameHost.Command(line))
		{
		}
	}
}
