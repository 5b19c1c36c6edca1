using System.Collections.Generic;

/// <summary>
/// A named state machine: one state is current; changing exits it, resets and enters the next.
/// </summary>
public class StateManager
{
	/// <summary>
	/// Name of the current state, "" before any.
	/// </summary>
	public string currentStateName = "";
	private Dictionary<string, State> states = new Dictionary<string, State>();
	private State current;

	public void addState(State state, string stateName)
	{
		states[stateName] = state;
		state.myManager = this;
		state.onStateAdded();
	}

	/// <summary>
	/// The new state is current before its onStateEnter runs, so a state may change again from there.
	/// </summary>
	public void changeToState(string stateName)
	{
		State next = states[stateName];
		if(current != null)
			current.onStateExit();
		current = next;
		currentStateName = stateName;
		next.resetState();
		next.onStateEnter();
	}

	public void update()
	{
		if(current != null)
			current.update();
	}
}
