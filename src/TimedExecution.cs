using UnityEngine;
using System.Collections.Generic;

public class TimedExecution
{
	public void ToggleEvery(float interval, float deltaTime, System.Action on, System.Action off) { throw new System.NotImplementedException(); }
}
