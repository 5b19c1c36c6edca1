/*
 * Starts gameplay: entering fades the camera in over two seconds, starts the level music and hands
 * control to GamePlayManager.initializeGamePlay, while update only calls an empty handleControls.
 */
using UnityEngine;

public class State_Game : State
{
	public State_Game ()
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
		EvilCameraManager.Self.FadeIn(2.0f, EasingType.Linear);
		EvilAudioManager.Self.PlayMusic("Flaming Steel 44k");
		
		EvilLogger.log("Entering 'State_Game' State");
		GamePlayManager.initializeGamePlay();
	}
	
	public override void onStateExit()
	{
	}
	


	
	public override void onStateAdded(){}
	public void handleControls(){}
}
