using UnityEngine;
using System.Collections.Generic;

public class StateManager
{
	public void addState(State state, string stateName) { throw new System.NotImplementedException(); }
	public void changeToState(string stateName) { throw new System.NotImplementedException(); }
	public void update() { throw new System.NotImplementedException(); }
}
