using UnityEngine;
using System.Collections.Generic;

public static class EasingManager
{
	public static void removeEasingGroup(string group) { throw new System.NotImplementedException(); }
}
