/*
 * Runs one match of the lane game. initGame builds the terrain, lane controller and player, fills
 * the seven difficulty levels and picks a crop. initializeGamePlay drives the match through a
 * StateManager, which the Unity Update loop updates each frame. While the match is active and not
 * paused, Update spawns insects for the crop just ahead, refreshes the score labels, and on timers
 * raises the difficulty and picks a new crop. Most state is static and shared, while the instance
 * found via Self supplies the two change times and the spawn timers. Weapon buttons record hits
 * per insect and weapon in resistenze, which scales down later damage.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawn rule for one insect type on one crop: a wait drawn from timeoutMin..timeoutMax seconds,
/// then a batch size from int Random.Range, whose upper bound insectsMax is exclusive.
/// </summary>
public class InsectFrequency
{
	public string insectID;
	public float timeoutMin, timeoutMax;
	public int insectsMin, insectsMax;
	
	public InsectFrequency(string _insectID, float _timeoutMin, float _timeoutMax, int _insectsMin, int _insectsMax)
	{
		insectID = _insectID;
		timeoutMin = _timeoutMin;
		timeoutMax = _timeoutMax;
		insectsMin = _insectsMin;
		insectsMax = _insectsMax;
	}
}
/// <summary>
/// Settings of one difficulty level; insects maps each crop state to the insect rules spawnInsects
/// runs while that crop is just ahead.
/// </summary>
[System.Serializable]
public class Difficulty
{
	public int obstacleRarity_0_n, maxObstaclePoints;
	public float playerSpeed;
	public int fruitRarity_0_n;
	public float spawnTrattoreTime, trattoreLife;
	public Dictionary<trackStateType, List<InsectFrequency>> insects;
	
	public Difficulty(float _playerSpeed, int obstacleRarity, int _obstaclePoints, int fruitRarity, float _spawnTrattoreTime, float _trattoreLife)
	{
		playerSpeed = _playerSpeed;
		obstacleRarity_0_n = obstacleRarity;
		maxObstaclePoints = _obstaclePoints; 
		fruitRarity_0_n = fruitRarity;
		spawnTrattoreTime = _spawnTrattoreTime;
		insects = new Dictionary<trackStateType, List<InsectFrequency>>();
		trattoreLife = _trattoreLife;
	}
	
	/// <summary>
	/// Creates the list for a crop on first use; adding the same insect ID twice gives two rules,
	/// and both count down the one timer spawnInsects keeps for that ID.
	/// </summary>
	public void addInsect(trackStateType type, string _insectID, float _timeoutMin, float _timeoutMax, int _insectsMin, int _insectsMax)
	{
		if (!insects.ContainsKey(type))
		{
			insects[type] = new List<InsectFrequency>();	
		}
		insects[type].Add(new InsectFrequency(_insectID, _timeoutMin, _timeoutMax, _insectsMin, _insectsMax));
	}
}

public class GamePlayManager : MonoBehaviour {
	
	[HideInInspector]
	public static GameObject gameTerrain;
	[HideInInspector]
	public static LaneController gameLaneController;
	[HideInInspector]
	public static GameUnit playerUnit;
	[HideInInspector]
	public static PlayerClass playerClass;
	[HideInInspector]
	public static bool gamePaused;
	[HideInInspector]
	public static trackStateType trackState;
	/// <summary>
	/// Filled in call order by setupLevels, so a list index is a difficulty level.
	/// </summary>
	protected static List<Difficulty> diffLevels;
	public static Difficulty currentDifficulty;
	public static int currentCultura;
	public static int difficultyIndex;
	public static float culturaTimeout, levelTimeout;
	public static bool active;
	public static string playerTypeName = "FarmerGirl3";
	public float levelChangeTime, culturaChangeTime;
	
	/// <summary>
	/// A weapon's hit count on an enemy must exceed this before any resistance applies.
	/// </summary>
	public static int resistenceSteps = 2;
	/// <summary>
	/// Enemy ID to weapon ID to hit count; initGame replaces it each game.
	/// </summary>
	public static Dictionary<string, Dictionary<string, int>> resistenze;
	public static GameObject menuTrack;
	public static StateManager inGameManager;
	protected static EvilGuiLabel scoreLabel, sustainabilityLabel;
	protected static GamePlayManager _self;
	
	/// <summary>
	/// Seconds left per insect ID; it is shared across crops and levels, and initGame does not
	/// clear it.
	/// </summary>
	private Dictionary<string, float> timer = new Dictionary<string, float>();
	
    /// <summary>
    /// Looks up the scene instance on first use and caches it; while none exists it returns null
    /// and searches again next time.
    /// </summary>
    public static GamePlayManager Self {
        get {
            if (_self == null) {
                _self = FindObjectOfType(typeof(GamePlayManager)) as GamePlayManager;
            }
            return _self;
        }
    }
	

	public static void initGame()
	{
		// The prefab carries the LaneController component read just below.
		GameObject go = Resources.Load("LaneController", typeof(GameObject)) as GameObject;
		gameTerrain = GameObject.Instantiate(go, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		gameLaneController= gameTerrain.GetComponent<LaneController>();
		gameLaneController.testSceneMode = false;
		playerUnit = GameUnitFactory.instantiateGameUnit(playerTypeName);
		playerClass = playerUnit.gameObject.GetComponent<PlayerClass>();
		gameLaneController.player = playerUnit.gameObject;
		trackState = trackStateType.apple;
		// The crop is picked twice; the later pick is the one this match's lane controller keeps.
		currentCultura = UnityEngine.Random.Range(0, 4);
		LaneController.Self.SetCurrentColture(currentCultura);
		
		// setupLevels must run after diffLevels is created and before setDifficulty, which indexes
		// it.
		resistenze = new Dictionary<string, Dictionary<string, int>>();
		diffLevels = new List<Difficulty>();
		
		setupLevels();
		 
		difficultyIndex = 0;
		
		currentCultura = UnityEngine.Random.Range(0, 4);
		gameLaneController.SetCurrentColture(currentCultura);
		
		// Needs playerClass, set above, because setDifficulty checks its idle state.
		setDifficulty(difficultyIndex);
		
		playerClass.initPlayerInterface();
		
		gameLaneController.Initialize();
		// The instance fields supply the change times, and both countdowns start full.
		culturaTimeout = Self.culturaChangeTime;
		levelTimeout = Self.levelChangeTime;
		
		// Until active is set true, Update does no spawning, label refresh or timing.
		active = false;
	}
	
	
	
	/// <summary>
	/// Counts one hit of a weapon on an enemy ID, creating both entries on demand; weapon_CB calls
	/// it before isResistant, so the current hit is already counted.
	/// </summary>
	public static void addHit(string enemyID, string weaponID)
	{
		if (!resistenze.ContainsKey(enemyID))
		resistenze[enemyID] = new Dictionary<string, int>();
		
		if (!resistenze[enemyID].ContainsKey(weaponID))
		resistenze[enemyID][weaponID] = 0;
		
		resistenze[enemyID][weaponID]++;
		
		return;
	}
	
	/// <summary>
	/// Returns a damage multiplier in 0.3..1. It drops below 1 only for the weapon with the
	/// strictly highest count, once that count exceeds resistenceSteps, by its lead over the
	/// second-highest count. Example: counts 8 and 3 give 1/((8-3)/5) = 1, no effect; 8 and 0 give
	/// 1/(8/5) = 0.625.
	/// </summary>
	public static float isResistant(string enemyID, string weaponID)
	{
		// An unknown enemy gets an empty table, so the loop finds nothing and the result stays 1.
		if (!resistenze.ContainsKey(enemyID))
		resistenze[enemyID] = new Dictionary<string, int>();
		
		float res =  1;
		int max = 0;
		int max2 = 0;
		string target = string.Empty;
		// One pass tracks the top count, its weapon and the runner-up; a value equal to the top
		// goes to max2, so a tie gives a lead of 0, and 1/0 clamped gives 1, meaning no
		// resistance.
		foreach(KeyValuePair<string, int> kv in resistenze[enemyID])
		{
			if (kv.Value > max)
			{
				max2 = max;
				target = kv.Key;
				max = kv.Value;
			}
			else if (kv.Value > max2)
				max2 = kv.Value;
		}
		
		if (target == weaponID && max > resistenceSteps)
		{
			res = Mathf.Clamp(1/(((float)max - max2)/5), 0.3f, 1);
		}
		return res;
	}
	
	/// <summary>
	/// Same scan as isResistant, but for any weapon: returns the weapon whose lead pushes the
	/// multiplier below 1, which needs a lead over 5, else an empty string. Example: counts 9 and 2
	/// give 5/7 ≈ 0.71, so that weapon is returned; counts 8 and 3 give 1 and return empty.
	/// </summary>
	public static string getResistance(string enemyID)
	{
		if (!resistenze.ContainsKey(enemyID))
		resistenze[enemyID] = new Dictionary<string, int>();
		
		float res =  1;
		int max = 0;
		int max2 = 0;
		string target = string.Empty;
		foreach(KeyValuePair<string, int> kv in resistenze[enemyID])
		{
			if (kv.Value > max)
			{
				max2 = max;
				target = kv.Key;
				max = kv.Value;
			}
			else if (kv.Value > max2)
				max2 = kv.Value;
		}
		
		if (max > resistenceSteps && target != string.Empty)
		{
			res = Mathf.Clamp(1/(((float)max - max2)/5), 0.3f, 1);
		}
		if (res < 1)
		return target;
		return string.Empty;
	}
	
	/// <summary>
	/// Builds one Difficulty from per-insect frequencies and appends it, so call order sets the
	/// level index. Each frequency scales a per-crop base count into insectsMax, and zero leaves
	/// that insect out. Example: coccinella 0.8 gives RoundToInt(6*0.8)=5, so batches of 1 to 4.
	/// </summary>
	public static void addLevel( float speed
	                     , int obstacles
	                     , int fruit
	                     , float lepidottero
	                     , float uova
	                     , float tripide
	                     , float cocciniglia
	                     , float coccinella)
	{
		// Obstacle points 15, tractor spawn time 110 and tractor life 20 are the same on every
		// level.
		Difficulty diff = new Difficulty( speed, obstacles, 15, fruit, 110, 20);
		
		if (lepidottero > 0)
		{
			// A frequency of 0.3 gives RoundToInt(2.4)=2, and the exclusive bound then makes every
			// batch a single insect.
			diff.addInsect(trackStateType.apple, "Lepidottero", 3, 6, 1, Mathf.RoundToInt(8*lepidottero));
			diff.addInsect(trackStateType.grapes, "Lepidottero", 3, 6, 1, Mathf.RoundToInt(8*lepidottero));
			diff.addInsect(trackStateType.peaces, "Lepidottero", 3, 6, 1, Mathf.RoundToInt(5*lepidottero));
		}
		if (uova > 0)
		{
			diff.addInsect(trackStateType.apple, "UovoLepidottero", 5, 15, 1, Mathf.RoundToInt(3*uova));
			diff.addInsect(trackStateType.grapes, "UovoLepidottero", 5, 9, 1, Mathf.RoundToInt(6*uova));
			diff.addInsect(trackStateType.peaces, "UovoLepidottero", 5, 9, 1,  Mathf.RoundToInt(6*uova));
		}
		// Tripide appear only on the peaces crop.
		if (tripide > 0)
		{
			diff.addInsect(trackStateType.peaces, "Tripide", 2, 8, 1,  Mathf.RoundToInt(6*tripide));
		}
		if (cocciniglia > 0)
		{
			diff.addInsect(trackStateType.apple,  "Cocciniglia", 8, 10, 1,  Mathf.RoundToInt(6*cocciniglia));
			diff.addInsect(trackStateType.citrus,  "Cocciniglia", 8, 10, 1,  Mathf.RoundToInt(6*cocciniglia));
			diff.addInsect(trackStateType.grapes,  "Cocciniglia", 8, 10, 1,  Mathf.RoundToInt(6*cocciniglia));
			diff.addInsect(trackStateType.peaces,  "Cocciniglia", 8, 10, 1,  Mathf.RoundToInt(6*cocciniglia));
		}
		if (coccinella > 0)
		{
			diff.addInsect(trackStateType.apple,  "Coccinella", 8, 12, 1,  Mathf.RoundToInt(6*coccinella));
			diff.addInsect(trackStateType.citrus,  "Coccinella", 8, 12, 1,  Mathf.RoundToInt(6*coccinella));
			diff.addInsect(trackStateType.grapes,  "Coccinella", 8, 12, 1,  Mathf.RoundToInt(6*coccinella));
			diff.addInsect(trackStateType.peaces,  "Coccinella", 8, 12, 1,  Mathf.RoundToInt(6*coccinella));
		}
		
		diffLevels.Add(diff);
	}
	
	/// <summary>
	/// Defines seven levels, index 0 upward: speed rises from 0.13 to 0.22, while obstacle and
	/// fruit values change only over the first three. initGame creates a new diffLevels just before
	/// calling this, so levels don't pile up across games.
	/// </summary>
	public static void setupLevels()
	{
		addLevel(
			0.13f,  // speed
			15, // obstacles
			4,  // fruit
			0.3f,  // lepidottero frequency
			0,  // uova frequency
			0,  // tripide frequency
			0,  // cochiniglie frequency
			0.8f // coccinelle frequency
		);
		
		
		addLevel(
			0.15f,  // speed
			13, // obstacles
			6,  // fruit
			0.3f,  // lepidottero frequency
			0,  // uova frequency
			0.3f,  // tripide frequency
			0,  // cochiniglie frequency
			0.6f // coccinelle frequency
		);
		
		addLevel(
			0.16f,  // speed
			12, // obstacles
			8,  // fruit
			0.3f,  // lepidottero frequency
			0.4f,  // uova frequency
			0.3f,  // tripide frequency
			0,  // cochiniglie frequency
			0.6f // coccinelle frequency
		);
		
		addLevel(
			0.18f,  // speed
			12, // obstacles
			8,  // fruit
			0.3f,  // lepidottero frequency
			0.6f,  // uova frequency
			0.3f,  // tripide frequency
			0.4f,  // cochiniglie frequency
			0.6f // coccinelle frequency
		);
		
		addLevel(
			0.2f,  // speed
			12, // obstacles
			8,  // fruit
			0.6f,  // lepidottero frequency
			0.6f,  // uova frequency
			0.3f,  // tripide frequency
			0.4f,  // cochiniglie frequency
			0.6f // coccinelle frequency
		);
		
		addLevel(
			0.2f,  // speed
			12, // obstacles
			8,  // fruit
			0.6f,  // lepidottero frequency
			0.7f,  // uova frequency
			0.6f,  // tripide frequency
			0.6f,  // cochiniglie frequency
			0.6f // coccinelle frequency
		);
		
		addLevel(
			0.22f,  // speed
			12, // obstacles
			8,  // fruit
			0.9f,  // lepidottero frequency
			0.7f,  // uova frequency
			0.7f,  // tripide frequency
			0.8f,  // cochiniglie frequency
			0.8f // coccinelle frequency
		);
	}
	

	
	
	/// <summary>
	/// The player interface and the lane controller are torn down before the terrain carrying the
	/// controller is destroyed, and the player's unit is paused and torn down before its object is
	/// destroyed.
	/// </summary>
	public static void tearDownGame()
	{
		playerClass.tearDownPlayerInterface();
		gameLaneController.TearDown();
		GameObject.Destroy(gameTerrain);
		playerUnit.rpgUnit.pause();
		playerUnit.rpgUnit.tearDown();
		GameObject.Destroy(playerUnit.gameObject);
		active = false;
	}
	
	/// <summary>
	/// Out-of-range levels are clamped; Update keeps incrementing difficultyIndex, and past index 6
	/// the last level stays current.
	/// </summary>
	public static void setDifficulty(int level)
	{
		Debug.Log("=====================SET DIFFICULTY " + level);
		level = Mathf.Clamp(level, 0, diffLevels.Count -1);
		currentDifficulty = diffLevels[level];
		// The player's run is called again only when it is not idle.
		if (!playerClass.inIdle)
		playerClass.run();
	}
	
	/// <summary>
	/// Also the exit button's path: it removes the in-game GUI, then hands over to the GameShutDown
	/// state.
	/// </summary>
	public static void playerDead()
	{
		destroyInGameGui();
		inGameManager.changeToState("GameShutDown");
	}
	
	/// <summary>
	/// Registers all six match states under the names changeToState uses, creates the player pool,
	/// and only then enters GameInit.
	/// </summary>
	public static void initializeGamePlay()
	{
		inGameManager = new StateManager();
		inGameManager.addState(new inGameState_GameInit(), "GameInit");
		inGameManager.addState(new inGameState_GameStarting(), "GameStarting");
		inGameManager.addState(new inGameState_GameRunning(), "GameRunning");
		inGameManager.addState(new inGameState_GamePaused(), "GamePaused");
		inGameManager.addState(new inGameState_GameEnding(), "GameEnding");
		inGameManager.addState(new inGameState_GameShutDown(), "GameShutDown");	
		ResourceManager.createGameObjectPool("Players/FarmerGirl3", 1, 1);
		inGameManager.changeToState("GameInit");
	}
	
	public static void createInGameGui()
	{
		CatalogManager catalog = CatalogManager.Self;
		// Score and sustainability start empty; Update fills them each frame during play.
		scoreLabel = inGameLabel("score", string.Empty, 0.02f, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
		sustainabilityLabel = inGameLabel("sustainability", string.Empty, 0.02f, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Right);
		inGameLabel("exit", catalog["GAME_EXIT"], 0, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle).registerDelegate("onMouseUp", exit_CB);
		float x = 0.02f;
		// Each button is named after its weapon, which weapon_CB reads back.
		foreach(string weapon in PlayerProfileManager.currentPlayer.inventory["Weapons"].items)
		{
			inGameLabel(weapon, weapon, x, EvilGuiComponent.Align.Bottom, EvilGuiComponent.Align.Left).registerDelegate("onMouseUp", weapon_CB);
			x += 0.19f;
		}
	}
	
	/// <summary>
	/// Every in-game label gets the GAME. prefix, which is the name destroyInGameGui passes to
	/// destroyGui and the prefix weapon_CB strips to get the weapon ID.
	/// </summary>
	static EvilGuiLabel inGameLabel(string name, string text, float x, EvilGuiComponent.Align verticalAlign, EvilGuiComponent.Align horizontalAlign)
	{
		EvilGuiLabel lb = EvilGuiLabel.create("GAME." + name, text, x, 0.03f, null, verticalAlign, horizontalAlign);
		lb.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		lb.setSkin("GAME_MenuButton");
		lb.setFontSize(0.06f);
		return lb;
	}
	
	/// <summary>
	/// Hits every live insect once: a resisted weapon does less than the 1 point of damage.
	/// </summary>
	public static void weapon_CB( Vector3 pos, EvilGuiComponent source )
	{
		// Button names are GAME. plus the weapon, so this recovers the weapon ID.
		string weaponID = source.name.Substring("GAME.".Length);
		// Each active insect takes one hit, so a single click adds one hit per insect of that ID,
		// and more insects on screen build resistance faster.
		foreach(EnemyClass insect in FindObjectsOfType(typeof(EnemyClass)))
		{
			if (!insect.active)
			continue;
			string insectID = insect.connector.gameUnit.gameUnitID;
			addHit(insectID, weaponID);
			AttributeValue life = insect.connector["Attributes"]["Life"];
			// Example: a multiplier of 0.625 on Life 2 leaves 1.375, so the insect is hit rather
			// than killed.
			life.valueF -= isResistant(insectID, weaponID);
			if (life.valueF > 0)
			{
				insect.hit();
				continue;
			}
			// At zero or below, the player gets the bonus for that unit before it dies.
			playerClass.bonus(insect.connector.gameUnit);
			insect.die(true);
		}
	}
	
	public static void exit_CB( Vector3 pos, EvilGuiComponent source )
	{
		GamePlayManager.playerDead();
	}
	
	public static void destroyInGameGui()
	{
		EvilGui.Self.destroyGui("GAME");
	}
	
	public void Update()
	{
		// The state machine updates even while paused or inactive; everything after the early
		// return runs only during active play.
		if (inGameManager != null)
		inGameManager.update();
		if (gamePaused || !active)
		return;
		
		spawnInsects();
		
		// The labels exist only after createInGameGui and are created together, so checking
		// scoreLabel covers both.
		if (scoreLabel != null)
		{
			scoreLabel.setText(CatalogManager.Self["GAMEOVER_SCORE"] + ": " + PlayerProfileManager.currentPlayer.playerStats["Resources"]["Score"].valueF.ToString("0"));
			sustainabilityLabel.setText(CatalogManager.Self["GAME_SUSTAINABILITY"] + ": " + playerClass.sustainabilityValue.ToString("0"));
		}
		
		levelTimeout -= Time.deltaTime;
		culturaTimeout -= Time.deltaTime;
		
		// Example: with levelChangeTime 60 the level rises once a minute; the reset to the full
		// time drops any frame overshoot.
		if (levelTimeout <= 0)
		{
			setDifficulty(++difficultyIndex);
			levelTimeout = levelChangeTime;
		}
		
		if (culturaTimeout <= 0)
		{
			// Picks a crop from 0 to 3 again, which may be the same one.
			currentCultura = UnityEngine.Random.Range(0, 4);
			LaneController.Self.SetCurrentColture(currentCultura);
			culturaTimeout = culturaChangeTime;
		}
		
	}
	
	public void spawnInsects()
	{
		// Uses the crop 0.2 ahead on the lane, cast to trackStateType; with no rules for that crop
		// nothing spawns.
		trackStateType ts = (trackStateType)gameLaneController.GetColtureByOffset(0.2f);
		
		if (!currentDifficulty.insects.ContainsKey(ts))
		return;
		
		foreach(InsectFrequency inf in currentDifficulty.insects[ts])
		{
			// A first-seen insect gets a fresh random wait; a timer only counts down while its
			// insect's crop is ahead.
			if (!timer.ContainsKey(inf.insectID))
			timer[inf.insectID] = UnityEngine.Random.Range(inf.timeoutMin, inf.timeoutMax);
			
			timer[inf.insectID] -= Time.deltaTime;
			
			if (timer[inf.insectID] <= 0)
			{
				// The upper bound is exclusive, so insectsMax 5 gives 1 to 4 insects.
				int batch = UnityEngine.Random.Range(inf.insectsMin, inf.insectsMax);
				for(int i=0; i<batch; i++)
				{
					GameUnit unit = GameUnitFactory.instantiateGameUnit(inf.insectID);
					unit.gameObject.GetComponent<EnemyClass>().spawn();
				}
				timer[inf.insectID] = UnityEngine.Random.Range(inf.timeoutMin, inf.timeoutMax);
			}
		}
	}
}
