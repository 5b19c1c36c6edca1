/// <summary>
/// A state of a StateManager, which sets myManager when the state is added.
/// </summary>
public abstract class State
{
	public StateManager myManager;
	public abstract void update();
	public abstract void resetState();
	public abstract void onStateEnter();
	public abstract void onStateExit();
	public abstract void onStateAdded();
}
