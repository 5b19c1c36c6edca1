using UnityEngine;
using System.Collections.Generic;

public class EvilCameraManager
{
	public static EvilCameraManager Self { get { throw new System.NotImplementedException(); } }
	public void FadeIn(float time, EasingType type) { throw new System.NotImplementedException(); }
	public Easing FadeOutColor(Color color, float time, EasingType type) { throw new System.NotImplementedException(); }
}
