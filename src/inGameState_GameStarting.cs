/*
 * On entry it sets the player offset on the lane controller and puts the player in idle. It then
 * chains eased messages: a short delay, the ready prompt, a 3-2-1 count and the go message. Only
 * when the last message finishes does the player run, the in-game GUI appear and the state switch
 * to GameRunning.
 */
using UnityEngine;

public class inGameState_GameStarting : State 
{
	
	private EvilGuiLabel back,next;
    public inGameState_GameStarting() : base()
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
		createGUI();

		CatalogManager cat = CatalogManager.Self;

		GamePlayManager.gameLaneController.SetPlayerOffset(0.1f);
        GamePlayManager.playerClass.idle();

		// The 0-to-1 ease is used only for its completion callback, as a delay of 0.6. Each
		// callback starts the next message, so the messages never overlap.
		Easing.easeFloat(0f,1f,0.6f,EasingType.Linear).setOnEasingComplete(()=>{
			Easing message = GuiHelper.message(cat["ARE_YOU_READY"],0.3f);
			message.setOnEasingComplete(()=>{
				GuiHelper.message("3",0.01f).setOnEasingComplete(()=>{
					GuiHelper.message("2",0.01f).setOnEasingComplete(()=>{
						GuiHelper.message("1",0.01f).setOnEasingComplete(()=>{
							GuiHelper.message(cat["GO"],0.04f).setOnEasingComplete(()=>{
								GamePlayManager.playerClass.run();
								GamePlayManager.createInGameGui();
								myManager.changeToState("GameRunning");
							});
						});
					});
				});	
			});	
		});		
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
