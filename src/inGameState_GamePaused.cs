/*
 * Paused state with no behaviour of its own: update calls an empty handleControls and all
 * lifecycle hooks are empty.
 */
using UnityEngine;

public class inGameState_GamePaused : State 
{
	
    public inGameState_GamePaused() : base()
    {
	}
	
    public override void update()
    {
        handleControls();
	}

    public override void resetState()
    {
	}
	
    public override void onStateEnter()
    {
    }
	
    public override void onStateExit()
    {
    }

    public override void onStateAdded()
    {
	}
	public void handleControls()
	{
	}
}
