/*
 * Splash-screen state that only logs on entry. update calls an empty handleControls, and every
 * other hook, createGUI included, is empty, so it never changes state itself.
 */
using UnityEngine;

public class State_SplashScreen : State 
{
	private GameObject level,gameController;
	
    public State_SplashScreen() : base()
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
		EvilLogger.log("Entering 'State_SplashScreen' State");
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
	
	public void createGUI()
	{

	}
}
