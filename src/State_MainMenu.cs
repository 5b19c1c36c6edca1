/*
 * Runs the main menu over a demo track. It swaps in a fresh demo, draws a four-button menu,
 * animates the logo in and fades in three link images. Start, options and credits each go through
 * goToState, which fades the links, clears the menu and changes state when the clear animation
 * ends. Start also stops the music and zooms the logo out. Tutorial instead opens a modal panel
 * and a five-image sequence over the menu. One flag per button blocks repeat taps until resetState
 * clears them.
 */
using UnityEngine;

public class State_MainMenu : State
{
	private SimpleGameMenu mainMenu;
	private GameObject demoBlueprint;
	private GameObject demo;
	private EvilGuiImage logo;
	
	private EvilGuiImage velsavikAgro;
	private EvilGuiImage learnMore;
	private EvilGuiImage websiteLink;
	
	private bool starting;
	private bool crediting;
	private bool optioning;
	
	public State_MainMenu ()
	{

	}
	
	
	public override void update()
	{
		// In Unity, the Android back key also reports as Escape, so it quits from this screen.
		if (Input.GetKey(KeyCode.Escape)) 
		{
			Application.Quit();
		}
	}
	
	public override void resetState()
	{
		crediting = false;
		starting = false;
		optioning = false;
	}

	public override void onStateEnter()
	{
		
		EvilCameraManager.Self.FadeIn(2f, EasingType.Linear);
		EvilAudioManager.Self.PlayMusic("High Plains Drive 44k");
		
		
		EvilLogger.log("Entering 'State_MainMenu' State");
		// Create Demo Mode, in place of one an earlier visit left running (Options and Credits keep it)
		if (GamePlayManager.menuTrack != null)
		{
			// The old track's lane controller is torn down before its object is destroyed.
			GamePlayManager.menuTrack.GetComponentInChildren<LaneController>().TearDown();
			Object.Destroy(GamePlayManager.menuTrack);
		}
		demoBlueprint = Resources.Load("DemoMode", typeof(GameObject)) as GameObject;
		demo = Object.Instantiate(demoBlueprint, Vector3.zero, Quaternion.identity) as GameObject;
		demo.GetComponentInChildren<LaneController>().SetPlayerOffset(0.015f);
		
		// Stored in GamePlayManager so the next entry to this state can find and replace it.
		GamePlayManager.menuTrack = demo;
		
		createGUI();
	}
	
	public override void onStateExit()
	{
		destroyGUI();
	}
	
	
	public override void onStateAdded(){}
	
	public void createGUI()
	{
		CatalogManager cat = CatalogManager.Self;
		var buttons = new System.Collections.Generic.List<GameMenuButton>();
		buttons.Add(new GameMenuButton(cat["MENU_START"], startGame_CB));
		buttons.Add(new GameMenuButton(cat["MENU_OPTIONS"], options_CB));
		buttons.Add(new GameMenuButton(cat["MENU_CREDITS"], credits_CB));
		buttons.Add(new GameMenuButton(cat["MENU_TUTORIAL"], tutorial_CB));
		
		mainMenu = new SimpleGameMenu("MainMenu", buttons);
		mainMenu.draw();


		// If a LogoMain component is still found, creating the logo and playing its intro
		// animation are both skipped.
		if(EvilGui.Self.getComponent<EvilGuiImage>("LogoMain") == null)
		{
			logo = EvilGuiImage.create("MainMenuLogo.LogoMain", ResourceManager.loadTexture("Textures/Gui/dowrunner_logo"), 0.0f, 0.02f, 0.9f, -1, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
			logo.setCoordsType(EvilGuiComponent.CoordsType.Relative);
			
			Easing.easeFloat(0f, 1f, 1.0f, EasingType.InCubic, "GUI").setOnEasingProgressFloat(delegate(Easing es, float val){
				logo.setAlpha(val);
			});
			
			// The width shrinks from 3.4 to 0.9 and the height follows at a quarter, from 0.85 to
			// 0.225. recalcSizeAndPos and Update apply each step.
			Easing.easeFloat(3.4f, 0.9f, 1.0f, EasingType.InCubic, "GUI").setOnEasingProgressFloat(delegate(Easing es, float val){
				logo.w = val;
				logo.h = val/4f;
				logo.recalcSizeAndPos();
				logo.Update();
			});
		}
		
		// Three bottom-aligned images at x 0.3, 0 and -0.3 in relative coordinates, each 0.5 high.
		websiteLink = EvilGuiImage.create("MainMenuLogo.website", ResourceManager.loadTexture("Textures/Gui/websitelink"), 0.3f, -0.2f, -1, 0.5f, null, EvilGuiComponent.Align.Bottom, EvilGuiComponent.Align.Middle);
		velsavikAgro = EvilGuiImage.create("MainMenuLogo.dowagro", ResourceManager.loadTexture("Textures/Gui/dowagro"), 0.0f, -0.15f, -1, 0.5f, null, EvilGuiComponent.Align.Bottom, EvilGuiComponent.Align.Middle);
		learnMore = EvilGuiImage.create("MainMenuLogo.learnmore", ResourceManager.loadTexture("Textures/Gui/learnmore"), -0.3f, -0.15f, -1, 0.5f, null, EvilGuiComponent.Align.Bottom, EvilGuiComponent.Align.Middle);
		websiteLink.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		velsavikAgro.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		learnMore.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		
		websiteLink.registerDelegate("onMouseUp", velsavikWebsite);
		velsavikAgro.registerDelegate("onMouseUp", velsavikAgroApp);
		learnMore.registerDelegate("onMouseUp", velsavikLearnMore);
		
		Easing.easeFloat(0f, 1f, 1.0f, EasingType.InCubic, "GUI").setOnEasingProgressFloat(delegate(Easing es, float val){
			websiteLink.setAlpha(val);
			velsavikAgro.setAlpha(val);
			learnMore.setAlpha(val);
		});
	}
	
	public void startGame_CB    (Vector3 pos, EvilGuiComponent sender)
	{
		// Stays true until resetState, so repeated taps during the transition do nothing.
		if(starting) return;
		starting = true;
		
		EvilCameraManager.Self.FadeOutColor(Color.black, 2f, EasingType.Linear);
		EvilAudioManager.Self.StopMusic();
		
		// After a 1.5 s delay, the logo fades out while growing from 0.7 to 3.4 wide. The
		// MainMenuLogo group is destroyed only when the growth ends, about 3 s after the tap.
		Easing.easeFloat(1f, 0f, 1.5f, EasingType.OutCubic, "GUI").setOnEasingProgressFloat(delegate(Easing es, float val){
			logo.setAlpha(val);
		}).setDelay(1.5f);
		
		Easing.easeFloat(0.7f, 3.4f, 1.5f, EasingType.OutCubic, "GUI").setOnEasingProgressFloat(delegate(Easing es, float val){
			logo.w = val;
			logo.h = val/4f;
			logo.recalcSizeAndPos();
			logo.Update();
		}).setOnEasingComplete(delegate() {     
			EvilGui.Self.destroyGui("MainMenuLogo"); 
			}).setDelay(1.5f);


		// Called at once; the logo animation runs on its own while the menu clears.
		goToState("Store");
	}
	
	public void credits_CB    (Vector3 pos, EvilGuiComponent sender)
	{
		if(crediting) return;
		crediting=true;
		
		goToState("Credits");
	}
	
	public void tutorial_CB    (Vector3 pos, EvilGuiComponent sender)
	{
		
		CatalogManager cat = CatalogManager.Self;
		SequenceManager seq = new SequenceManager();
		
		
		// Full-screen panel raised 50 above its z-order. Its Tutorial prefix places it in the
		// group destroyed when the sequence ends.
		EvilGuiPanel modalBG = EvilGuiPanel.create ("Tutorial.bg", 0f, 0f, 1f, 1f) ;
		modalBG.setCoordsType (EvilGuiComponent.CoordsType.Relative);
		modalBG.setSkin ("ModalBG");
		modalBG.zorder += 50;
		modalBG.gatherClicks=true;
		
		seq.queue(new SequenceState_ShowImage("Tutorial", "Textures/Tutorial/tut_move", cat["Tut01"]) );
		seq.queue(new SequenceState_ShowImage("Tutorial", "Textures/Tutorial/tut_bar", cat["Tut02"]) );
		seq.queue(new SequenceState_ShowImage("Tutorial", "Textures/Tutorial/tut_enemies", cat["Tut03"]) );
		seq.queue(new SequenceState_ShowImage("Tutorial", "Textures/Tutorial/tut_res", cat["Tut04"]) );
		seq.queue(new SequenceState_ShowImage("Tutorial", "Textures/Tutorial/tut_goodbugs", cat["Tut05"]) );

		
		seq.queueEnd(delegate() {     
			EvilGui.Self.destroyGui("Tutorial"); 
	    });
		seq.play();
	    
	}
	
	public void options_CB    (Vector3 pos, EvilGuiComponent sender)
	{
		if(optioning) return;
		optioning = true;
		
		goToState("Options");
	}
	
	public void goToState(string stateName)
	{
		
		// The link images wait 1.5 s before fading, while the menu's clear animation starts now.
		Easing.easeFloat(1f, 0f, 1.5f, EasingType.OutCubic, "GUI").setOnEasingProgressFloat(delegate(Easing es, float val){
			websiteLink.setAlpha(val);
			velsavikAgro.setAlpha(val);
			learnMore.setAlpha(val);
		}).setDelay(1.5f);
		
		// The state changes only in the clear completion, after mainMenu.destroy, so the menu is
		// gone before the next state enters.
		mainMenu.clear().setOnEasingComplete(
			delegate() {     
				mainMenu.destroy();
				myManager.changeToState(stateName);
		    }
		    );
	}
	
	public void destroyGUI()
	{
		// Only the MainMenuGui group is removed here; the MainMenuLogo group is destroyed only by
		// startGame_CB.
		EvilGui.Self.destroyGui("MainMenuGui");
		
	}
	
	
	public void velsavikWebsite(Vector3 pos, EvilGuiComponent cmp)
	{
		EtceteraAndroid.showWebView(GameOptions.Self.velsavikWebsite);
	}

	public void velsavikAgroApp(Vector3 pos, EvilGuiComponent cmp)
	{
		Application.OpenURL(GameOptions.Self.velsavikAgroAppAndroid);
	}

	public void velsavikLearnMore(Vector3 pos, EvilGuiComponent cmp)
	{
		// Builds a path into the app's bundled Android asset folder and opens that file in a web
		// view.
		string st = "file:///android_asset/"+ GameOptions.Self.localMoreInfo;
		EtceteraAndroid.showWebView(st);
	}

	
	

}
