using UnityEngine;

/// <summary>
/// Screen fades: the fade colour's alpha is how much it covers the view (it starts black, covered).
/// </summary>
public class EvilCameraManager : MonoBehaviour
{
	private static EvilCameraManager self;
	public static EvilCameraManager Self { get { return self; } }
	private Color fade = Color.black;

	void Awake()
	{
		self = this;
	}

	/// <summary>
	/// Uncovers the view from the fade colour over time.
	/// </summary>
	public void FadeIn(float time, EasingType type)
	{
		Easing.easeFloat(1f, 0f, time, type).setOnEasingProgressFloat(delegate(Easing e, float val) {
			fade.a = val;
		});
	}

	/// <summary>
	/// Covers the view with the colour over time; nothing changes until the easing runs.
	/// </summary>
	public Easing FadeOutColor(Color color, float time, EasingType type)
	{
		return Easing.easeFloat(0f, 1f, time, type).setOnEasingProgressFloat(delegate(Easing e, float val) {
			fade = new Color(color.r, color.g, color.b, val);
		});
	}
}
