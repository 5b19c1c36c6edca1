/*
 * Plays the opening cutscene over a running demo track. Three dialog boxes slide in and trade
 * lines, then fade out, and the logo shows and hides before a fade to black. Everything is queued
 * in order on one SequenceManager built in onStateEnter. A tap pauses the sequence and fades to
 * the main menu. The changing flag ensures only one state change happens, whether the tap or the
 * end of the sequence comes first.
 */
using UnityEngine;

public class State_Intro : State
{
	private GameObject demoBlueprint;
	private GameObject demo;
	
	private SequenceManager seq1; 
	
	/// <summary>
	/// Nothing in this class sets it back to false; resetState leaves it alone.
	/// </summary>
	public bool changing;
	
	public State_Intro ()
	{

	}
	
	
	public override void update()
	{
		// Every gesture reported this frame is checked. Several taps still start only one fade
		// because of changing.
		foreach(GestureSample gs in GesturesTracker.getGestures())
		{
			if(gs.GestureType == GestureType.Tap)
			{
				// Paused on every tap, even after the fade has begun, so the queued animations
				// stop where they are.
				if(seq1 != null)
					seq1.pause();
				if(!changing)
				{
					changing = true;
					EvilCameraManager.Self.FadeOutColor(Color.black, 2f, EasingType.Linear).setOnEasingComplete(
						delegate() {     
							myManager.changeToState("MainMenu");
					    }
					);
				}
			}
		}
		
		
	}
	
	public override void resetState()
	{
		
	}

	public override void onStateEnter()
	{
		
		
		EvilCameraManager.Self.FadeIn(2f, EasingType.Linear);
		CatalogManager cat = CatalogManager.Self;
		
		EvilAudioManager.Self.PlayMusic("High Plains Drive 44k");
		
		
		// Create Demo Mode
		demoBlueprint = Resources.Load("DemoMode", typeof(GameObject)) as GameObject;
		demo = Object.Instantiate(demoBlueprint, Vector3.zero, Quaternion.identity) as GameObject;
		// The offset is smaller than the main menu's 0.015.
		demo.GetComponentInChildren<LaneController>().SetPlayerOffset(0.01f);


		Dialog dialog1 = GuiHelper.dialogBoxLeft(cat["INTRO_T1"], "Textures/Characters/portrait_boy", 0.1f, 0.1f);
		Dialog dialog2 = GuiHelper.dialogBoxRight(cat["INTRO_T2"], "Textures/Characters/portrait_granps", 0.1f, 0.4f);
		Dialog dialog3 = GuiHelper.dialogBoxLeft(cat["INTRO_T3"], "Textures/Characters/portrait_girl", 0.1f, 0.7f);
		
		// The height is the width divided by four, so 0.9 wide gives 0.225 high. It starts
		// transparent and is shown only near the end of the sequence.
		EvilGuiComponent logo = EvilGuiImage.create("Intro.logo", ResourceManager.loadTexture("Textures/Gui/dowrunner_logo"), 0f, 0f,0.9f,0.9f/4f, null, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle);
		logo.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		
		// Every dialog part starts fully transparent, and the queued appear steps bring it in.
		dialog1.backGround.setAlpha(0.0f);
		dialog2.backGround.setAlpha(0.0f);
		dialog3.backGround.setAlpha(0.0f);
		dialog1.character.setAlpha(0.0f);
		dialog2.character.setAlpha(0.0f);
		dialog3.character.setAlpha(0.0f);
		
		logo.setAlpha(0.0f);

		seq1 = new SequenceManager();

		seq1.queue(3f);
		
		// slideFrom starts one unit left of the box's own x: with x at 0.1, it moves from -0.9
		// back to 0.1.
		seq1.queue(dialog1.backGround.slideFrom(new Vector2(-1 + dialog1.backGround.x, dialog1.backGround.y), 1.0f, EasingType.InCubic), true);
		seq1.queue(dialog1.character.slideFrom(new Vector2(-1 + dialog1.character.x, dialog1.character.y), 1.0f, EasingType.InCubic), true);
		seq1.queue(dialog1.backGround.appear(1.0f), true);
		seq1.queue(dialog1.character.appear(1.0f));
		
		seq1.queue(4f);

		// This box uses -(1 + x) instead, so with x at 0.1 it starts from -1.1.
		seq1.queue(dialog2.backGround.slideFrom(new Vector2(-(1 + dialog2.backGround.x), dialog2.backGround.y), 1.0f, EasingType.InCubic), true);
		seq1.queue(dialog1.backGround.sizeTo(new Vector2(0.2f, dialog1.backGround.h), 0.3f, EasingType.InOutCubic), true);
		seq1.queue(dialog1.dialog.disappear(0.2f), true);
		seq1.queue(dialog2.character.slideFrom(new Vector2(-(1 + dialog2.character.x), dialog2.character.y), 1.0f, EasingType.InCubic), true);
		seq1.queue(dialog2.backGround.appear(1.0f), true);
		seq1.queue(dialog2.character.appear(1.0f));

		seq1.queue(6f);

		
		seq1.queue(dialog2.backGround.sizeTo(new Vector2(0.2f, dialog2.backGround.h), 0.3f, EasingType.InOutCubic), true);
		seq1.queue(dialog2.dialog.disappear(0.2f), true);
		
		seq1.queue(dialog3.backGround.slideFrom(new Vector2(-1 + dialog3.backGround.x, dialog3.backGround.y), 1.0f, EasingType.InCubic), true);
		
		seq1.queue(dialog3.character.slideFrom(new Vector2(-1 + dialog3.character.x, dialog3.character.y), 1.0f, EasingType.InCubic), true);
		
		seq1.queue(dialog3.backGround.appear(1.0f), true);
		seq1.queue(dialog3.character.appear(1.0f));

		seq1.queue(6f);
		
		seq1.queue(dialog3.backGround.sizeTo(new Vector2(0.2f, dialog3.backGround.h), 0.3f, EasingType.InOutCubic), true);
		seq1.queue(dialog3.dialog.disappear(0.2f), true);
		
		

		seq1.queue(dialog2.backGround.sizeTo(new Vector2(0.7f, dialog2.backGround.h), 0.3f, EasingType.InOutCubic), true);
		// The text change is queued as a delegate, so it happens at this point in the sequence,
		// after the box widens, rather than when onStateEnter runs.
		seq1.queue(delegate() {dialog2.dialog.setText(cat["INTRO_T4"]);});
		seq1.queue(dialog2.dialog.appear(0.4f));
		
		seq1.queue(10f);

		seq1.queue(dialog2.backGround.sizeTo(new Vector2(0.2f, dialog2.backGround.h), 0.3f, EasingType.InOutCubic), true);
		seq1.queue(dialog2.dialog.disappear(0.2f), true);

		seq1.queue(dialog1.backGround.sizeTo(new Vector2(0.7f, dialog1.backGround.h), 0.3f, EasingType.InOutCubic), true);
		seq1.queue(delegate() {dialog1.dialog.setText(cat["INTRO_T5"]);});
		seq1.queue(dialog1.dialog.appear(0.4f), true);
		
		seq1.queue(dialog3.backGround.sizeTo(new Vector2(0.7f, dialog3.backGround.h), 0.3f, EasingType.InOutCubic), true);
		seq1.queue(delegate() {dialog3.dialog.setText(cat["INTRO_T5"]);});
		seq1.queue(dialog3.dialog.appear(0.4f), true);
		
		seq1.queue(5f);


		seq1.queue(dialog1.backGround.disappear(1.0f), true);
		seq1.queue(delegate() {dialog2.dialog.setText(string.Empty);});
		seq1.queue(dialog2.backGround.disappear(1.0f), true);
		seq1.queue(dialog3.backGround.disappear(1.0f), true);
		seq1.queue(dialog1.character.disappear(1.0f), true);
		seq1.queue(dialog2.character.disappear(1.0f), true);
		seq1.queue(dialog3.character.disappear(1.0f), true);
		
		seq1.queue(logo.appear(2.0f));
		seq1.queue(4f);
		seq1.queue(logo.disappear(2.0f));
		seq1.queue(EvilCameraManager.Self.FadeOutColor(Color.black, 2f, EasingType.Linear));
		
		// This runs only if the sequence reaches its end. A tap that already began the change has
		// set changing, so no second switch happens.
		seq1.queueEnd(delegate() {
			if(!changing)
			{
				myManager.changeToState("MainMenu");
				changing = true;
			}
		});
		

		
		seq1.play();
	   
	}
	


	
	public override void onStateExit()
	{
		// Removes the Intro group, which holds the logo, and the DialogBox group, then tears down
		// and destroys the demo track.
		EvilGui.Self.destroyGui("DialogBox");
		EvilGui.Self.destroyGui("Intro");

		
		demo.GetComponentInChildren<LaneController>().TearDown();
		Object.Destroy(demo);
	}
	
	
	
	public override void onStateAdded(){}
}
