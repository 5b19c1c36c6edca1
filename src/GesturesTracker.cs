using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Turns the pointer (mouse button 0) into gestures: a short press is a Tap, a longer stroke a swipe
/// in its main direction. EvilGameManager samples it once per frame, before the states run.
/// </summary>
public static class GesturesTracker
{
	private static List<GestureSample> gestures = new List<GestureSample>();
	private static Vector3 start;
	private static bool pressed;

	public static IEnumerable<GestureSample> getGestures()
	{
		return gestures;
	}

	internal static void sample()
	{
		gestures.Clear();
		if(Input.GetMouseButtonDown(0))
		{
			start = Input.mousePosition;
			pressed = true;
		}
		if(!pressed || !Input.GetMouseButtonUp(0))
			return;
		pressed = false;
		Vector3 d = Input.mousePosition - start;
		GestureType type;
		// Strokes shorter than 5% of the screen width count as taps; y grows upwards.
		if(Mathf.Max(Mathf.Abs(d.x), Mathf.Abs(d.y)) < Screen.width * 0.05f)
			type = GestureType.Tap;
		else if(Mathf.Abs(d.x) >= Mathf.Abs(d.y))
			type = d.x < 0 ? GestureType.SwipeLeft : GestureType.SwipeRight;
		else if(d.y > 0)
			type = GestureType.SwipeUp;
		else
			return;
		gestures.Add(new GestureSample() { GestureType = type });
	}

	internal static void reset()
	{
		gestures.Clear();
		pressed = false;
	}
}
