/*
 * Shows a scrolling credits screen. On entering, the camera fades in and createGUI fills one
 * relative-coordinate container with a label per text line and one logo image, then stacks them
 * top-aligned with scrolling and clipping, and adds a back button. Tapping back fades to black,
 * then removes the Credits GUI group and switches to the main menu.
 */
using UnityEngine;

public class State_Credits : State
{
	private GameObject level;
	private GameObject gameController;
	private SimpleGameMenu mainMenu;
	private EvilGuiContainer egc;
	/// <summary>
	/// Static and never reset, so label names keep counting across visits: the first label ever
	/// made is text_1, and a second visit carries on from the last number used.
	/// </summary>
	static int txtn;
	

	public State_Credits ()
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
		EvilCameraManager.Self.FadeIn(1.0f, EasingType.Linear);
		EvilLogger.log("Entering 'State_Credits' State");
		
		createGUI();
	}
	
	public override void onStateExit()
	{
	}
	
	public void createGUI ()
	{
		// Spans the full width and 75% of the height, starting 21% down. addText and addImage
		// parent to egc, so it must exist before they run.
		egc = EvilGuiContainer.create ("Credits.Container", 0.0f, 0.21f, 1.0f, 0.75f);
		egc.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		// Empty and blank strings still create labels, and these act as spacer rows in the
		// vertical stack.
		addText(" ");
		addText("");
		addText("Ringraziamenti");
		addText("");
		addText("");
		addText("Per i disclaimer:");
		addText("");
		addText("Laura Ferretti");
		addText("");
		addText("");
		
		addText("Coordinamento e gestione ");
		addText("schede parassiti:");
		addText("");
		addText("Paolo Mancini");
		addText("");
		addText("");
		addText("Schede parassiti:");
		addText("");
		addText("Rossini Carlo");
		addText("Ferri Stefano");
		addText("Gatti Franco");
		addText("Lombardo Enrico");
		addText("Marini Sergio");
		addText("Conti Mario");
		addText("Riva Piero");
		addText("Testa Bruno");
		addText("Fontana Dario");
		addText("Moretti Fabio");
		addText("Renato Sala");
		addText("Caruso Elio");
		addText("Greco Anna Lucia");
		addText("Barbieri Nino");
		addText("Villa Ugo");
		addText("");
		addText("");
		addText("");
		addText("");
		addText("Concept e realizzazione:");
		addText("");
		addText("Northgate Games");
		addText("");
		addText("");
		addImage("Textures/Gui/credits_studioevil_logo",0.2f);
		addText("");
		addText("");
		addText("");
		
		
		// Layout, scrolling and size are set only after every child is added. recalcSizeAndPos and
		// Update give rw and rh their values, and the clip area reads them, so this order must
		// stay.
		egc.setLayout(EvilGuiContainer.ContainerLayout.VerticalStacked, EvilGuiComponent.Align.Top);
		egc.enableScrolling( true );
		egc.recalcSizeAndPos();
		egc.Update ();
		egc.setClipArea(0,0, egc.rw, egc.rh);
		
		// No container is passed here, so the button stays in place while the credits scroll.
		EvilGuiLabel backBtn = EvilGuiLabel.create("Credits.back", CatalogManager.Self["MENU_BACK"], 0.0f, 0.05f);
		
		backBtn.setSkin("GAME_MenuButton");
		backBtn.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		backBtn.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
		backBtn.setFontSize(0.05f);
		backBtn.registerDelegate("onMouseUp", back_CB);
		backBtn.setColor(Color.red);
		
	}
	
	public void addText(string text)
	{
		EvilGuiLabel text1 = EvilGuiLabel.create("Credits.text_"+(++txtn), text, 0.0f, 0.0f, egc, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
		
		text1.setSkin("GAME_MenuButton");
		text1.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		text1.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
		text1.setFontSize(0.05f);
	}
	
	
	public void addImage(string imageName, float mw)
	{
		EvilGuiImage emi = EvilGuiImage.create("Credits.img1", ResourceManager.loadTexture(imageName), 0.0f, 0.0f,mw, -1, egc,  EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
		emi.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		
	}
	
	
	// CALLBACKS
	
	public void back_CB    (Vector3 pos, EvilGuiComponent sender)
	{
		// The GUI is removed and the state changes only after the one-second fade completes, so
		// the switch happens on a black screen.
		EvilCameraManager.Self.FadeOutColor(Color.black, 1.0f, EasingType.Linear).setOnEasingComplete(
			delegate() {
		        EvilGui.Self.destroyGui("Credits"); 
				
				myManager.changeToState("MainMenu");
				
		    }
		);
	}
	
	
	public override void onStateAdded(){}
	public void handleControls()
	{

	}
}
