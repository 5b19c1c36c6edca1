/*
 * Ends a run by turning the score into money, saving the profile and showing an animated results
 * screen. onStateEnter does the bookkeeping first, then builds a demo track behind the GUI and
 * calls showScore. showScore slides the labels in, counts score and money up with easings and adds
 * two buttons. Either button goes through goToState, which slides the labels out in a stagger and
 * switches state when the last animation ends. onStateExit tears the demo down.
 */
using UnityEngine;

public class State_GameOver : State
{
	private EvilGuiLabel lb1;
	private EvilGuiLabel lb2;
	private EvilGuiLabel lb3;
	private EvilGuiLabel title;
	private EvilGuiLabel backMenu;
	private EvilGuiLabel nextMenu;
	private EvilGuiLabel replyMenu;
	private EvilGuiLabel mainMenu;
	private GameObject demoBlueprint;
	private GameObject demo;
	
	/// <summary>
	/// Guards against a second tap starting a second transition; cleared in resetState.
	/// </summary>
	private bool leaving;
	
	public State_GameOver ()
	{

	}

	public override void update()
	{
		handleControls();
	}
	
	public override void resetState()
	{
		leaving = false;
	}

	public override void onStateEnter()
	{
		EvilCameraManager.Self.FadeIn(2f, EasingType.Linear);

		// Read before the reset below, so the screen can still show what this run earned.
		float score = PlayerProfileManager.currentPlayer.playerStats["Resources"]["Score"].valueF;
		// With a ratio of 100, a score of 2500 gives 25, and so does 2550, because the remainder
		// is dropped.
		float money = Mathf.FloorToInt(score / GameOptions.Self.scoreToMoneyRatio);
		
		// A flat 30 is added on top, so a zero score still pays 30.
		PlayerProfileManager.currentPlayer.playerStats["Resources"]["Money"].valueF += 30 + money;
		PlayerProfileManager.currentPlayer.playerStats["Resources"]["Score"].valueF = 0;
		
		// Saved before any GUI is built, so the reward and the zeroed score are stored before the
		// player can leave.
		PlayerProfileManager.Self.saveCurrentPlayerProfile();

		EvilAudioManager.Self.PlayMusic("Score 84. Traccia 84");
		
		EvilLogger.log("Entering 'State_GameOver' State");
		createGUI();
		
		CatalogManager cat = CatalogManager.Self;
		showScore(cat["GAMEOVER_TITLE"], "Good job, dude!", score, money);
	}
	
	public void showScore(string title, string message, float score, float money)
	{
		CatalogManager cat = CatalogManager.Self;
		
		lb1 = EvilGuiLabel.create("GAMEOVER.Title", title, 0.0f, 0.15f);
		lb1.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		lb1.setSkin("GAME_GameOver_Text");
		lb1.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
		lb1.appear(GameOptions.Self.menuAppearTime);
		lb1.slideFrom(new Vector2(GameOptions.Self.menuAppearXDistance, lb1.y), GameOptions.Self.menuAppearTime, EasingType.OutElasticSmall);
		
		lb2 = EvilGuiLabel.create("GAMEOVER.Score", string.Empty, 0.0f, 0.25f);
		lb2.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		lb2.setSkin("GAME_GameOver_Text");
		lb2.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
		lb2.appear(GameOptions.Self.menuAppearTime, GameOptions.Self.menuInterMenuDelay);
		lb2.slideFrom(new Vector2(GameOptions.Self.menuAppearXDistance, lb2.y), GameOptions.Self.menuAppearTime, GameOptions.Self.menuInterMenuDelay, EasingType.OutElasticSmall);
		
		lb3 = EvilGuiLabel.create("GAMEOVER.Money", "Soldi: 0", 0.0f, 0.35f);
		lb3.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		lb3.setSkin("GAME_GameOver_Text");
		lb3.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
		lb3.appear(GameOptions.Self.menuAppearTime, GameOptions.Self.menuInterMenuDelay);
		lb3.slideFrom(new Vector2(GameOptions.Self.menuAppearXDistance, lb3.y), GameOptions.Self.menuAppearTime, GameOptions.Self.menuInterMenuDelay, EasingType.OutElasticSmall);
		
		
		// Counts up from zero over pointCountTime. InCubic starts slowly and speeds up at the end.
		// The format groups thousands and drops decimals, so 12345.6 shows as 12,346.
		Easing _easing = Easing.easeFloat(0f, score, GameOptions.Self.pointCountTime, EasingType.InCubic);
		_easing.setOnEasingProgressFloat(delegate(Easing es, float val){
			lb2.text = cat["GAMEOVER_SCORE"] + ": " + val.ToString("#,##0");
		});
		
		_easing = Easing.easeFloat(0f, money, GameOptions.Self.pointCountTime, EasingType.InCubic);
		_easing.setOnEasingProgressFloat(delegate(Easing es, float val){
			lb3.text = cat["GAMEOVER_MONEY"] + ": " + val.ToString("#,##0");
		}).setDelay(GameOptions.Self.pointCountTime / 3);
		
		
		
		replyMenu = EvilGuiLabel.create("GAMEOVER.Reply", cat["MENU_REPLY"], 0.0f, 0.7f);
		replyMenu.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		replyMenu.setSkin("GAME_GameOver_Text");
		replyMenu.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
		replyMenu.registerDelegate("onMouseUp", reply_CB);
		replyMenu.Update();
		replyMenu.appear(GameOptions.Self.menuAppearTime, GameOptions.Self.pointCountTime / 4);
		
		nextMenu = EvilGuiLabel.create("GAMEOVER.Menu", cat["MENU_MAINMENU"], 0.0f, 0.8f);
		nextMenu.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		nextMenu.setSkin("GAME_GameOver_Text");
		nextMenu.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
		nextMenu.registerDelegate("onMouseUp", next_CB);
		nextMenu.Update();
		nextMenu.appear(GameOptions.Self.menuAppearTime, GameOptions.Self.pointCountTime / 4);
	}
	
	public override void onStateExit()
	{
		// demo comes from createGUI, which onStateEnter calls on every entry. The lane controller
		// is torn down before its object is destroyed.
		demo.GetComponentInChildren<LaneController>().TearDown();
		Object.Destroy(demo);
	}
	
	
	public override void onStateAdded(){}
	public void handleControls(){}
	
	public void createGUI()
	{
		// Create Demo Mode
		demoBlueprint = Resources.Load("DemoMode", typeof(GameObject)) as GameObject;
		demo = Object.Instantiate(demoBlueprint, Vector3.zero, Quaternion.identity) as GameObject;
		
	}
	
	
	public void next_CB(Vector3 pos, EvilGuiComponent sender)
	{
		goToState("MainMenu");
	}
	public void reply_CB(Vector3 pos, EvilGuiComponent sender)
	{
		goToState("Store");
	}
	
	public void goToState(string stateName)
	{
		// Both buttons share this guard, so only the first tap starts a transition.
		if(leaving) return;
		leaving = true;
		
		EvilCameraManager.Self.FadeOutColor(Color.black, 2, EasingType.Linear);
		// The camera fade and the label exit run together. The state changes only when the
		// returned label animation ends.
		destroyGUI().setOnEasingComplete(
			delegate() {     
				EvilGui.Self.destroyGui("GAMEOVER"); 
		        myManager.changeToState(stateName);
		    }
		    );
		

		
	}
	
	public Easing destroyGUI()
	{
		// Each component's exit is delayed by menuInterMenuDelay times its index. With a delay of
		// 0.1, the five start at 0, 0.1, 0.2, 0.3 and 0.4 s. nextMenu is last, so its disappear
		// easing has the largest delay and is the one returned.
		EvilGuiComponent[] gameover = new EvilGuiComponent[] {lb1,lb2,lb3,replyMenu,nextMenu};
		int i = 0;
		
		Easing lastEase = null;
		foreach(EvilGuiComponent cmp in gameover)
		{
			cmp.slideTo(new Vector2(GameOptions.Self.menuAppearXDistance, cmp.y), GameOptions.Self.menuAppearTime, GameOptions.Self.menuInterMenuDelay * i, EasingType.InElasticSmall);
			lastEase = cmp.disappear(GameOptions.Self.menuAppearTime, GameOptions.Self.menuInterMenuDelay * i);
			i++;
		}
	
		return lastEase;
	}
}
