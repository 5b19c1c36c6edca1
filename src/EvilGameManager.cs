using UnityEngine;

/// <summary>
/// The start, as the first scene's game object: it creates what the scene held (the main camera and
/// the manager components), then runs the top-level states from SplashScreen to firstState.
/// </summary>
public class EvilGameManager : MonoBehaviour
{
	private static EvilGameManager self;
	public static EvilGameManager Self { get { return self; } }
	public string firstState = "Intro";
	public StateManager gameStates;

	void Awake()
	{
		self = this;
		// Static game state left by an earlier run of the loop starts clean.
		GamePlayManager.inGameManager = null;
		GamePlayManager.menuTrack = null;
		GamePlayManager.gamePaused = false;
		GamePlayManager.active = false;
		ResourceManager.reset();
		InputDirector.focus = null;
		GesturesTracker.reset();

		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();

		gameObject.AddComponent<EasingManager>();
		gameObject.AddComponent<GameOptions>();
		gameObject.AddComponent<CatalogManager>();
		gameObject.AddComponent<EvilCameraManager>();
		gameObject.AddComponent<EvilAudioManager>();
		gameObject.AddComponent<EvilGui>();
		gameObject.AddComponent<PlayerProfileManager>();
		GamePlayManager gamePlay = gameObject.AddComponent<GamePlayManager>();
		gamePlay.levelChangeTime = 30f;
		gamePlay.culturaChangeTime = 20f;
	}

	void Start()
	{
		gameStates = new StateManager();
		gameStates.addState(new State_SplashScreen(), "SplashScreen");
		gameStates.addState(new State_Intro(), "Intro");
		gameStates.addState(new State_MainMenu(), "MainMenu");
		gameStates.addState(new State_Options(), "Options");
		gameStates.addState(new State_Credits(), "Credits");
		gameStates.addState(new State_Store(), "Store");
		gameStates.addState(new State_Game(), "Game");
		gameStates.addState(new State_GameOver(), "GameOver");
		gameStates.addState(new State_Outro(), "Outro");
		gameStates.changeToState("SplashScreen");

		// The profile is read by PlayerProfileManager when it is created.
		CatalogManager.Self.load();
		EvilPlayerPrefs.Load();
		if(EvilPlayerPrefs.HasKey("mus_vol"))
		{
			EvilAudioManager.Self.SetMaxMusicVolume(EvilPlayerPrefs.GetFloat("mus_vol"));
			EvilAudioManager.Self.SetMusicVolume(EvilPlayerPrefs.GetFloat("mus_vol"));
		}
		if(EvilPlayerPrefs.HasKey("sfx_vol"))
		{
			EvilAudioManager.Self.SetMaxSFXsVolume(EvilPlayerPrefs.GetFloat("sfx_vol"));
			EvilAudioManager.Self.SetSFXGroupVolume("sfx", EvilPlayerPrefs.GetFloat("sfx_vol"));
		}
		gameStates.changeToState(firstState);
	}

	void Update()
	{
		GesturesTracker.sample();
		gameStates.update();
	}
}
