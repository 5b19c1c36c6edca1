using UnityEngine;

/// <summary>
/// Settings the inspector held, as field initialisers. Pages under android_asset are in
/// Resources/android_asset; the addresses are placeholders.
/// </summary>
public class GameOptions : MonoBehaviour
{
	private static GameOptions self;
	public static GameOptions Self { get { return self; } }
	public float menuAppearTime = 0.6f;
	public float menuAppearXDistance = 1f;
	public float menuInterMenuDelay = 0.15f;
	public float pointCountTime = 2f;
	public float scoreToMoneyRatio = 100f;
	public string velsavikWebsite = "http://www.example.com/";
	public string velsavikAgroAppAndroid = "http://www.example.com/agroapp";
	public string localMoreInfo = "moreinfo.html";
	public string disclaimer = "disclaimer";

	void Awake()
	{
		self = this;
	}
}
