/*
 * Store state: on entry it fades the camera in, starts store music, draws an InGameStoreGUI wired
 * to next_CB and back_CB, and opens the disclaimer web view. Next refuses with a warning modal
 * while the Weapons inventory has zero slots. Otherwise Next goes to Game and Back goes to
 * MainMenu, both through goToState.
 */
using Holoville.HOTween;
using UnityEngine;

public class State_Store : State 
{
  private InGameStoreGUI store;
  /// <summary>
  /// Set on the first accepted press and cleared only after the fade completes, so repeated presses
  /// during the fade are ignored.
  /// </summary>
  public bool playPressed=false;
  public State_Store() : base()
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
    EvilCameraManager.Self.FadeIn(2f,EasingType.Linear);
    EvilAudioManager.Self.PlayMusic("Store 01 AcGtr1 Chorus 1");
    
    EvilLogger.log("Entering 'State_Store' State");
    createGUI();
    store= new InGameStoreGUI("defaultStore", "Store", null, next_CB, back_CB);
    store.drawGui();
    string pth = "file:///android_asset/" + GameOptions.Self.disclaimer +"_"+Application.systemLanguage.ToString()+".html";
EtceteraAndroid.showWebView(pth);
  }
  public override void onStateExit()
  {
    // The menu track is torn down and destroyed only if it exists and has a LaneController.
    if(GamePlayManager.menuTrack!=null && GamePlayManager.menuTrack.GetComponentInChildren<LaneController>()!=null)
    {
      GamePlayManager.menuTrack.GetComponentInChildren<LaneController>().TearDown();
      GameObject.Destroy(GamePlayManager.menuTrack);
    }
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
  public void next_CB(Vector3 pos, EvilGuiComponent sender)
  {
    if (PlayerProfileManager.currentPlayer.inventory ["Weapons"].slotsCount == 0) {
      GuiHelper.modalWindow ("NEGOZIO", CatalogManager.Self ["STORE_WARNING"], new string[]{ "ok" }, new EvilGuiComponent.EvilGuiEvent[]{ closeModal });
    } else {
      if (!playPressed) {
        Debug.Log ("Press");
        EvilAudioManager.Self.StopMusic ();
        goToState ("Game");
        playPressed = true;
      }
    }
  }
  public void back_CB(Vector3 pos, EvilGuiComponent sender)
  {
    if (!playPressed) {
      Debug.Log ("Press");
      EvilAudioManager.Self.StopMusic ();
      goToState ("MainMenu");
      playPressed = true;
    }
  }
  public void closeModal(Vector3 pos, EvilGuiComponent sender)
  {
    GuiHelper.destroyModal ();
  }
  public void goToState(string stateName)
  {
    // The GUI is destroyed and the state changed only once the fade to black, duration 2,
    // completes.
    EvilCameraManager.Self.FadeOutColor (Color.black, 2f, EasingType.Linear).setOnEasingComplete (() => {
      store.destroyGUI (false);
      myManager.changeToState (stateName);
      playPressed = false;
    });
  }
}
