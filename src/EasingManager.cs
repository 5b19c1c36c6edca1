using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Ticks every live Easing and playing SequenceManager with Time.deltaTime. EvilGameManager creates
/// the instance; one is made on demand if an easing starts before that.
/// </summary>
public class EasingManager : MonoBehaviour
{
	private static EasingManager self;
	private List<Easing> easings = new List<Easing>();
	private List<SequenceManager> sequences = new List<SequenceManager>();

	private static EasingManager instance
	{
		get
		{
			if(self == null)
				new GameObject("EasingManager").AddComponent<EasingManager>();
			return self;
		}
	}

	void Awake()
	{
		self = this;
	}

	internal static void add(Easing easing)
	{
		instance.easings.Add(easing);
	}

	internal static void add(SequenceManager sequence)
	{
		if(!instance.sequences.Contains(sequence))
			instance.sequences.Add(sequence);
	}

	/// <summary>
	/// Cancels the group's easings: no more progress or completion callbacks.
	/// </summary>
	public static void removeEasingGroup(string group)
	{
		if(self == null)
			return;
		foreach(Easing e in self.easings)
		{
			if(e.group == group)
				e.done = true;
		}
	}

	void Update()
	{
		float dt = Time.deltaTime;
		foreach(SequenceManager s in sequences.ToArray())
			s.tick(dt);
		sequences.RemoveAll(s => !s.playing);
		foreach(Easing e in easings.ToArray())
			e.tick(dt);
		easings.RemoveAll(e => e.done);
	}
}
