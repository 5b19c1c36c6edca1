using System.Collections.Generic;

/// <summary>
/// Runs queued steps in order: pauses, easings, actions and image pages. A step queued with
/// parallel true starts together with the next one; the sequence goes on once every step of such a
/// group has finished. Queued easings are held until the sequence reaches them.
/// </summary>
public class SequenceManager
{
	private class Step
	{
		public Easing easing;
		public float pause;
		public System.Action action;
		public SequenceState_ShowImage page;
		public bool parallel;
	}

	internal bool playing;
	private List<Step> steps = new List<Step>();
	private List<Easing> running = new List<Easing>();
	private SequenceState_ShowImage page;
	private int index;
	private float wait;
	private System.Action end;

	public void queue(float seconds)
	{
		steps.Add(new Step() { pause = seconds });
	}

	public void queue(Easing easing)
	{
		queue(easing, false);
	}

	public void queue(Easing easing, bool parallel)
	{
		easing.held = true;
		steps.Add(new Step() { easing = easing, parallel = parallel });
	}

	public void queue(System.Action action)
	{
		steps.Add(new Step() { action = action });
	}

	public void queue(SequenceState_ShowImage state)
	{
		steps.Add(new Step() { page = state });
	}

	public void queueEnd(System.Action action)
	{
		end += action;
	}

	public void play()
	{
		playing = true;
		foreach(Easing e in running)
			e.held = false;
		EasingManager.add(this);
	}

	/// <summary>
	/// Stops the sequence and the easings it is running; nothing later runs, nor the end callback.
	/// </summary>
	public void pause()
	{
		playing = false;
		foreach(Easing e in running)
			e.held = true;
	}

	internal void tick(float deltaTime)
	{
		if(!playing)
			return;
		wait -= deltaTime;
		if(wait > 0 || (page != null && !page.isDone()) || running.Exists(e => !e.done))
			return;
		page = null;
		running.Clear();
		if(index >= steps.Count)
		{
			playing = false;
			if(end != null)
				end();
			return;
		}
		while(index < steps.Count)
		{
			Step s = steps[index++];
			if(s.easing != null)
			{
				s.easing.held = false;
				running.Add(s.easing);
			}
			else if(s.action != null)
				s.action();
			else if(s.page != null)
			{
				page = s.page;
				page.begin();
			}
			else
				wait = s.pause;
			if(!s.parallel || !playing)
				break;
		}
	}
}
