using UnityEngine;
using System.Collections.Generic;

public class SequenceManager
{
	public void queue(float seconds) { throw new System.NotImplementedException(); }
	public void queue(Easing easing) { throw new System.NotImplementedException(); }
	public void queue(Easing easing, bool parallel) { throw new System.NotImplementedException(); }
	public void queue(System.Action action) { throw new System.NotImplementedException(); }
	public void queue(SequenceState_ShowImage state) { throw new System.NotImplementedException(); }
	public void queueEnd(System.Action action) { throw new System.NotImplementedException(); }
	public void play() { throw new System.NotImplementedException(); }
	public void pause() { throw new System.NotImplementedException(); }
}
