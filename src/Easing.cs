using UnityEngine;

/// <summary>
/// A float tween ticked by EasingManager: after its delay it goes from..to over time seconds along
/// its curve, calling the progress callbacks every frame and the completion callbacks once.
/// Setters return the same Easing so calls chain.
/// </summary>
public class Easing
{
	/// <summary>
	/// Held easings do not advance (queued behind another easing or in a sequence not there yet).
	/// </summary>
	internal bool held;
	internal bool done;
	internal string group;
	private float from, to, time, delay, elapsed;
	private EasingType type;
	private System.Action onComplete;
	private System.Action<Easing, float> onProgress;
	private Easing next;

	public static Easing easeFloat(float from, float to, float time, EasingType type)
	{
		return easeFloat(from, to, time, type, null);
	}

	public static Easing easeFloat(float from, float to, float time, EasingType type, string group)
	{
		Easing e = new Easing();
		e.from = from;
		e.to = to;
		e.time = time;
		e.type = type;
		e.group = group;
		EasingManager.add(e);
		return e;
	}

	public Easing setOnEasingComplete(System.Action callback)
	{
		onComplete += callback;
		return this;
	}

	public Easing setOnEasingProgressFloat(System.Action<Easing, float> callback)
	{
		onProgress += callback;
		return this;
	}

	public Easing setDelay(float delay)
	{
		this.delay = delay;
		return this;
	}

	/// <summary>
	/// The queued easing waits until this one (and anything queued before it) has completed.
	/// </summary>
	public void queueEasing(Easing next)
	{
		if(this.next != null)
		{
			this.next.queueEasing(next);
			return;
		}
		next.held = true;
		this.next = next;
	}

	internal void tick(float deltaTime)
	{
		if(held || done)
			return;
		elapsed += deltaTime;
		if(elapsed < delay)
			return;
		float t = time > 0 ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
		float value = t < 1f ? from + (to - from) * curve(type, t) : to;
		if(onProgress != null)
			onProgress(this, value);
		if(t < 1f)
			return;
		done = true;
		if(next != null)
			next.held = false;
		if(onComplete != null)
			onComplete();
	}

	private static float curve(EasingType type, float t)
	{
		float u = 1f - t;
		switch(type)
		{
			case EasingType.InCubic: return t * t * t;
			case EasingType.OutCubic: return 1f - u * u * u;
			case EasingType.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * u * u * u;
			case EasingType.OutElasticSmall: return elastic(t);
			case EasingType.InElasticSmall: return 1f - elastic(u);
			default: return t;
		}
	}

	/// <summary>
	/// Decaying oscillation around 1 with a 0.4 period: 0 at the start, 1.25 at its peak.
	/// </summary>
	private static float elastic(float t)
	{
		return 1f - (float)(System.Math.Pow(2, -10 * t) * System.Math.Cos(t * 5 * System.Math.PI));
	}
}
