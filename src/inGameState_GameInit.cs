/*
 * Entering this state runs GamePlayManager.initGame and at once switches to GameStarting, so it
 * only passes through. The other hooks are empty.
 */
using UnityEngine;

public class inGameState_GameInit : State 
{
	
    public inGameState_GameInit() : base()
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
		GamePlayManager.initGame();
		myManager.changeToState("GameStarting");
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
