using UnityEngine;
using System.Collections.Generic;

public static class GesturesTracker
{
	public static IEnumerable<GestureSample> getGestures() { throw new System.NotImplementedException(); }
}
