/*
 * Plays the outro. On entry it starts music, spawns the DemoMode prefab at the origin, builds two
 * dialog boxes with portraits plus a logo, hides them, then runs a timed SequenceManager script.
 * The script brings in one box, holds, shrinks it and brings in the other, then shows a third line
 * in the first box. It fades everything and switches to MainMenu after the last delay. Exit
 * removes the DialogBox and Intro GUIs and the spawned demo, so it relies on entry having run.
 */
using UnityEngine;

public class State_Outro : State 
{
	private GameObject demoBlueprint,demo;
	
    public State_Outro() : base()
    {
	}
	
    public override void update()
    {
	}

    public override void resetState()
    {
	}
	
    public override void onStateEnter()
    {
		CatalogManager cat = CatalogManager.Self;
		EvilAudioManager.Self.PlayMusic("High Plains Drive 44k");
		
		demoBlueprint = Resources.Load("DemoMode",typeof(GameObject)) as GameObject; 
		demo = GameObject.Instantiate(demoBlueprint,Vector3.zero,Quaternion.identity) as GameObject;
		
		Dialog toLeft = GuiHelper.dialogBoxRight(cat["OUTRO_T1"],"Textures/Characters/portrait_granps",0.1f,0.4f);
		Dialog toRight = GuiHelper.dialogBoxLeft(cat["OUTRO_T2"],"Textures/Characters/portrait_girl",0.1f,0.7f);
		
		EvilGuiComponent intro = EvilGuiImage.create("Intro.logo",ResourceManager.loadTexture("Textures/Gui/dowrunner_logo"),0f,0f,0.9f,0.225f,null,EvilGuiComponent.Align.Middle,EvilGuiComponent.Align.Middle);
		
		// Alpha starts at 0 so the appear steps fade them in from invisible.
		toLeft.backGround.setAlpha(0);
		toRight.backGround.setAlpha(0);
		toLeft.character.setAlpha(0);
		toRight.character.setAlpha(0);
		
		
		SequenceManager s  = new SequenceManager();
		
		s.queue(3f);
		
		// slideFrom starts one unit left of the box's own x: for x 0.1 the start is -1.1.
		s.queue(toLeft.backGround.slideFrom(new Vector2(-(1f+toLeft.backGround.x),toLeft.backGround.y),1f,EasingType.InCubic),true);
		s.queue(toLeft.character.slideFrom(new Vector2(-(1f+toLeft.character.x),toLeft.character.y),1f,EasingType.InCubic),true);
		
		s.queue(toLeft.backGround.appear(1f),true);
		s.queue(toLeft.character.appear(1f));
		
		s.queue(5f);
		
		s.queue(toLeft.backGround.sizeTo(new Vector2(0.2f,toLeft.backGround.h),0.3f,EasingType.InOutCubic),true);
		s.queue(toLeft.dialog.disappear(0.2f),true);
		s.queue(toRight.backGround.slideFrom(new Vector2(-1f+toRight.backGround.x,toRight.backGround.y),1f,EasingType.InCubic),true);
		s.queue(toRight.character.slideFrom(new Vector2(-1f+toRight.character.x,toRight.character.y),1f,EasingType.InCubic),true);
		
		s.queue(toRight.backGround.appear(1f),true);
		s.queue(toRight.character.appear(1f));
		
		s.queue(5f);
		
		s.queue(toRight.backGround.sizeTo(new Vector2(0.2f,toLeft.backGround.h),0.3f,EasingType.InOutCubic),true);
		s.queue(toRight.dialog.disappear(0.2f),true);

		s.queue(toLeft.backGround.sizeTo(new Vector2(0.7f,toRight.backGround.h),0.3f,EasingType.InOutCubic),true);
		
		// Text changes are queued as actions so they happen at this point in the sequence rather
		// than when it is built.
		s.queue(()=>{
			toLeft.dialog.setText(cat["OUTRO_T3"]);
		});
		s.queue(toLeft.dialog.appear(0.4f),true);
		s.queue(4f);
		s.queue(()=>{
			toRight.dialog.setText(string.Empty);
		});
		
		s.queue(toLeft.backGround.disappear(2f),true);
		s.queue(toRight.backGround.disappear(2f),true);
		s.queue(toLeft.character.disappear(2f),true);
		s.queue(toRight.character.disappear(2f),true);
		s.queue(10f);
		s.queueEnd(()=>{
			myManager.changeToState("MainMenu");
		});
		s.play();	
	}
	
    public override void onStateExit()
    {
		EvilGui.Self.destroyGui("DialogBox");
		EvilGui.Self.destroyGui("Intro");
		// The lane controller is torn down before its demo object is destroyed.
		demo.GetComponentInChildren<LaneController>().TearDown();
		GameObject.Destroy(demo);
		
    }

    public override void onStateAdded()
    {
	}
}
