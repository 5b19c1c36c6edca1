using UnityEngine;
using System.Collections.Generic;

public class GameOptions
{
	public static GameOptions Self { get { throw new System.NotImplementedException(); } }
	public float menuAppearTime;
	public float menuAppearXDistance;
	public float menuInterMenuDelay;
	public float pointCountTime;
	public float scoreToMoneyRatio;
	public string velsavikWebsite;
	public string velsavikAgroAppAndroid;
	public string localMoreInfo;
	public string disclaimer;
}
