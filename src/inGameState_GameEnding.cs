/*
 * In-game ending state with no behaviour: update calls an empty handleControls and every lifecycle
 * hook is empty.
 */
using UnityEngine;

public class inGameState_GameEnding : State 
{
    public inGameState_GameEnding() : base()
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
