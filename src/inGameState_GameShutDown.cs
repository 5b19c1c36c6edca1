/*
 * On entry it tears the game down through GamePlayManager. It then switches EvilGameManager's
 * top-level gameStates, rather than this state's own manager, to GameOver.
 */
using UnityEngine;

public class inGameState_GameShutDown : State 
{
    public inGameState_GameShutDown() : base()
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
		GamePlayManager.tearDownGame();
		EvilGameManager.Self.gameStates.changeToState("GameOver");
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
