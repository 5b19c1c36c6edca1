using UnityEngine;
using System.Collections.Generic;

public class Easing
{
	public static Easing easeFloat(float from, float to, float time, EasingType type) { throw new System.NotImplementedException(); }
	public static Easing easeFloat(float from, float to, float time, EasingType type, string group) { throw new System.NotImplementedException(); }
	public Easing setOnEasingComplete(System.Action callback) { throw new System.NotImplementedException(); }
	public Easing setOnEasingProgressFloat(System.Action<Easing, float> callback) { throw new System.NotImplementedException(); }
	public Easing setDelay(float delay) { throw new System.NotImplementedException(); }
	public void queueEasing(Easing next) { throw new System.NotImplementedException(); }
}
