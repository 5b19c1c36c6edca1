/*
 * On entry it sets GamePlayManager.active to true. update calls an empty handleControls and the
 * other lifecycle hooks do nothing.
 */
using UnityEngine;

public class inGameState_GameRunning : State 
{
	
    public inGameState_GameRunning() : base()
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
		GamePlayManager.active = true;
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
