/*
 * Options menu state: on entry it loads the music and effects volumes, saved as fractions 0 to 1
 * and shown as whole steps 0 to 10, applies them to the audio manager and draws a four-entry menu.
 * The first two entries are volume labels with left and right arrow images attached to them. Each
 * arrow steps its volume by one, clamps it, relabels, applies and saves it. Back animates the menu
 * away before switching to MainMenu.
 */
using System.Collections.Generic;
using UnityEngine;

public class State_Options : State 
{
	private SimpleGameMenu mainMenu;
	private EvilGuiImage btnMusicDown,btnMusicUp;
	private EvilGuiImage btnSfxDown,btnSfxUp;
	private EvilGuiLabel btnMusic,btnSfx;
	
	public float music_vol;
	public float sfx_vol;
	
    public State_Options() : base()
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
		EvilLogger.log("Entering 'State_Options' State");
		createGUI();
	}
	
	public void createGUI()
	{
		if(EvilPlayerPrefs.HasKey("sfx_vol")) {
			// A saved 0.7 becomes step 7; the step is divided by ten again wherever it is applied
			// or saved.
			sfx_vol = EvilPlayerPrefs.GetFloat("sfx_vol")*10;
		}
		else {
			// With no saved value, 0.8 is stored and step 8 is used, so the two stay consistent.
			EvilPlayerPrefs.SetFloat("sfx_vol",0.8f);
			sfx_vol = 8;
		}

		if(EvilPlayerPrefs.HasKey("mus_vol")) {
			music_vol = EvilPlayerPrefs.GetFloat("mus_vol")*10;
		}
		else {
			EvilPlayerPrefs.SetFloat("mus_vol",0.8f);
			music_vol = 8;
		}
		
		EvilAudioManager.Self.SetMusicVolume(music_vol/10);
		EvilAudioManager.Self.SetSFXGroupVolume("sfx",sfx_vol/10); 
		
		CatalogManager cat = CatalogManager.Self;
		
		List<GameMenuButton> buttons = new List<GameMenuButton>();
		// The step value goes into the label text, so these two entries take no callback; the
		// arrows change them instead.
		buttons.Add(new GameMenuButton(cat["MENU_MUSIC"]+" "+music_vol,null));
		buttons.Add(new GameMenuButton(cat["MENU_EFFECTS"]+" "+sfx_vol,null));
		buttons.Add(new GameMenuButton(cat["MENU_DISCLAIMER"],disclaimer));
		buttons.Add(new GameMenuButton(cat["MENU_BACK"],back_CB));

		mainMenu = new SimpleGameMenu("MainMenu",buttons);
		mainMenu.draw();
		// The arrows attach to these labels, fetched by name as the first and second menu entries
		// added above.
		btnMusic = EvilGui.Self.getComponent<EvilGuiLabel>("Button_0");
		btnSfx = EvilGui.Self.getComponent<EvilGuiLabel>("Button_1");
		
		btnMusicDown = EvilGuiImage.create("OptionsMenu.musicdown",ResourceManager.loadTexture("Textures/Gui/arrow_left"),-0.265f,0.05f,-1f,1f,btnMusic,EvilGuiComponent.Align.Middle,EvilGuiComponent.Align.Left);
		btnMusicUp = EvilGuiImage.create("OptionsMenu.musicup",ResourceManager.loadTexture("Textures/Gui/arrow_right"),-0.265f,0.05f,-1f,1f,btnMusic,EvilGuiComponent.Align.Middle,EvilGuiComponent.Align.Right);		
		btnSfxDown = EvilGuiImage.create("OptionsMenu.sfxdown",ResourceManager.loadTexture("Textures/Gui/arrow_left"),-0.18f,0.05f,-1f,1f,btnSfx,EvilGuiComponent.Align.Middle,EvilGuiComponent.Align.Left);
		btnSfxUp = EvilGuiImage.create("OptionsMenu.sfxup",ResourceManager.loadTexture("Textures/Gui/arrow_right"),-0.18f,0.05f,-1f,1f,btnSfx,EvilGuiComponent.Align.Middle,EvilGuiComponent.Align.Right);	
				
	    btnMusicDown.setAlpha(0);
		btnMusicUp.setAlpha(0);
		btnSfxDown.setAlpha(0);
		btnSfxUp.setAlpha(0);
		
		btnMusicDown.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		btnMusicUp.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		btnSfxDown.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		btnSfxUp.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		
		// Volume changes happen on mouse release over an arrow.
		btnMusicDown.registerDelegate("onMouseUp",musicDown);
		btnMusicUp.registerDelegate("onMouseUp",musicUp);
		btnSfxDown.registerDelegate("onMouseUp",sfxDown);
		btnSfxUp.registerDelegate("onMouseUp",sfxUp);
	}
	
	public void musicDown(Vector3 pos, EvilGuiComponent sender)
	{
		music_vol--;
		// Clamping keeps the step in 0 to 10: at 0 a press gives -1, which is clamped back to 0,
		// so the label and the saved 0.0 stay the same.
		music_vol = Mathf.Clamp(music_vol,0,10);
		btnMusic.setText(CatalogManager.Self["MENU_MUSIC"]+" "+music_vol);
		EvilAudioManager.Self.SetMaxMusicVolume(music_vol/10);
		EvilAudioManager.Self.SetMusicVolume(music_vol/10);
		// Saved as a fraction, the scale createGUI reads back, and written at once with Save.
		EvilPlayerPrefs.SetFloat("mus_vol",music_vol/10);
		EvilPlayerPrefs.Save();
	}
	
	public void musicUp(Vector3 pos, EvilGuiComponent sender)
	{
		music_vol++;
		music_vol = Mathf.Clamp(music_vol,0,10);
		btnMusic.setText(CatalogManager.Self["MENU_MUSIC"]+" "+music_vol);
		EvilAudioManager.Self.SetMaxMusicVolume(music_vol/10);
		EvilAudioManager.Self.SetMusicVolume(music_vol/10);
		EvilPlayerPrefs.SetFloat("mus_vol",music_vol/10);
		EvilPlayerPrefs.Save();
	}
	
	public void sfxUp(Vector3 pos, EvilGuiComponent sender)
	{
		sfx_vol++;
		// At 10 a press gives 11, which is clamped to 10 and saved as 1.0.
		sfx_vol = Mathf.Clamp(sfx_vol,0,10);
		btnSfx.setText(CatalogManager.Self["MENU_EFFECTS"]+" "+sfx_vol);
		EvilAudioManager.Self.SetMaxSFXsVolume(sfx_vol/10);
		EvilAudioManager.Self.SetSFXGroupVolume("sfx",sfx_vol/10);
		EvilPlayerPrefs.SetFloat("sfx_vol",sfx_vol/10);
		EvilPlayerPrefs.Save();
	}
	
	public void sfxDown(Vector3 pos, EvilGuiComponent sender)
	{
		sfx_vol--;
		sfx_vol = Mathf.Clamp(sfx_vol,0,10);
		btnSfx.setText(CatalogManager.Self["MENU_EFFECTS"]+" "+sfx_vol);
		EvilAudioManager.Self.SetMaxSFXsVolume(sfx_vol/10);
		EvilAudioManager.Self.SetSFXGroupVolume("sfx",sfx_vol/10);
		EvilPlayerPrefs.SetFloat("sfx_vol",sfx_vol/10);
		EvilPlayerPrefs.Save();
	}

	
	public void back_CB(Vector3 pos, EvilGuiComponent sender)
	{
		// Destroying the menu and changing state wait for the clear easing to finish, so the menu
		// animates out first.
		mainMenu.clear().setOnEasingComplete(()=>{
			mainMenu.destroy();
			myManager.changeToState("MainMenu");
		});
	}
	
	
	public void disclaimer(Vector3 pos, EvilGuiComponent sender)
	{
	  string pth = "file:///android_asset/" + GameOptions.Self.disclaimer +"_"+Application.systemLanguage.ToString()+".html";
	  EtceteraAndroid.showWebView(pth);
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
