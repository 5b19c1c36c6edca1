using UnityEngine;
using System.Collections.Generic;

public static class EvilLogger
{
	public static void log(string message) { throw new System.NotImplementedException(); }
}
