/*
 * Builds a continuous track from pooled chunk prefabs placed end to end, moves the player along
 * per-lane splines inside them, and makes the main camera follow. Each Update first advances
 * currentPlayerOffset, the 0..1 position within the current tile, in DoJumpStuff. When that offset
 * passes 1, it moves currentTile forward and GenerateNewTileAndRemoveOlds appends a chunk and
 * recycles the oldest. MyPlayerUpdate and MyCameraUpdate then place the player and camera.
 * activeTiles and activeCCs are parallel lists indexed by currentTile and must stay in step.
 * Initialize must run before Update does anything, and TearDown undoes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class LaneController : MonoBehaviour
{

    #region global public variables
    
    /// <summary>
    /// Enables the pool and preload log messages.
    /// </summary>
    public bool debug;
    /// <summary>
    /// In this mode Start initializes on its own with a fixed speed, and new tiles get no obstacles
    /// or fruit.
    /// </summary>
    public bool testSceneMode;
    public GameObject testObject;	
    /*---------------------------------------------------*/
    /*----------------------LANES------------------------*/
    /*---------------------------------------------------*/
    public bool _____LANES___________;
    /// <summary>
    /// Index into coltureObjects, clamped to 0..3 by SetCurrentColture; it is stamped on each chunk
    /// when that chunk is activated.
    /// </summary>
    public int currentColture;
    /// <summary>
    /// Instance count passed to ResourceManager.createGameObjectPool for each colture prefab.
    /// </summary>
    public int colturesToPreloadPerType;

    /// <summary>
    /// chunkStart is used only for the first tile; every later tile is a random pick from
    /// chunkArchive.
    /// </summary>
    public GameObject chunkStart;
    public List<GameObject> chunkArchive;
    public List<GameObject> coltureObjects;
        	
    /// <summary>
    /// Initialize generates this many tiles; after that a tile is recycled only when the count
    /// exceeds this and the player is past tile 1.
    /// </summary>
    public int maxVisibleTiles;
    /// <summary>
    /// lerpino grows by deltaTime times this, so a lane change takes 1/changeLaneSpeed seconds,
    /// e.g. 4 gives 0.25 s.
    /// </summary>
    public float changeLaneSpeed;
    /// <summary>
    /// Overwritten from the current difficulty each time a non-first tile is generated.
    /// </summary>
    public int maxObstaclePoints = 0;
    public int obstacleRarity_0_n = 0;
    public int chunkCounter = 0;
    public bool _____debuglanes___________;
    /// <summary>
    /// Pool records move between the used and idle lists; a record is in the used list while its
    /// chunk is shown.
    /// </summary>
    public List<chunkData> usedChunksPooler;
    public List<chunkData> idleChunksPooler;
    /// <summary>
    /// Lane indices run 0..2, with 1 as the middle lane set by Initialize.
    /// </summary>
    public int currentLane;
    public int wantedLane;
    /// <summary>
    /// activeTiles and activeCCs are parallel; Initialize creates a new activeTiles but not
    /// activeCCs, so activeCCs must already exist.
    /// </summary>
    public List<chunkData> activeTiles;
    public List<ChunkController> activeCCs;
    /// <summary>
    /// Either "INLANE" or "CHANGINGLANE"; TearDown sets it to empty.
    /// </summary>
    public string laneStatus;
    /// <summary>
    /// Index into activeTiles and activeCCs of the tile the player is on.
    /// </summary>
    public int currentTile;

    /*---------------------------------------------------*/             
    /*-------------------PLAYERCONTROLLER----------------*/
    /*---------------------------------------------------*/ 
    public bool _____PLAYER___________;
    public GameObject player;
    /// <summary>
    /// jumpTime is in seconds, because jumpCurve is evaluated at elapsed seconds; jumpMUL scales
    /// the curve height.
    /// </summary>
    public float jumpTime;
    public float jumpMUL;
    /// <summary>
    /// While jumping, jumpSpeedMUL replaces the spline's easingTime as the forward speed factor;
    /// globalSpeedMUL applies in both cases.
    /// </summary>
    public float jumpSpeedMUL;
    public float globalSpeedMUL;
    public AnimationCurve jumpCurve;
    /// <summary>
    /// Written by the easing that SetGlobalPlayerSpeed starts.
    /// </summary>
    public float globalPlayerSpeed;
    public float wantedGlobalPlayerSpeed;
    public bool _____debugplayer___________;
    /// <summary>
    /// Lane change progress from 0 to 1; reset to 0 when the change completes.
    /// </summary>
    public float lerpino;
    public Vector3 currentPlayerSpeed;
    public Vector3 currentPlayerVect;
    public bool jumping;
    public float jumpElapsed;
    public float jumpCurentHeight;
    /// <summary>
    /// Normalized position along the current tile's lane spline; crossing 1 advances currentTile.
    /// </summary>
    public float currentPlayerOffset;
    public Vector3 currentPlayerPos;
    public Vector3 playerForwardVector;   
    public Vector3 oldPlayerPos;

    /*---------------------------------------------------*/
    /*----------------------CAMERA-----------------------*/
    /*---------------------------------------------------*/
    public bool _____CAMERA___________;
    public float cameraWantedHeight;
    public float cameraWantedDistance;
    public float cameraLookAtHeightOffset;
    /// <summary>
    /// Added to currentPlayerOffset, in tile units, to pick the point ahead on the spline that the
    /// camera looks at.
    /// </summary>
    public float fordwardOffsetInSplineToFollow;
    public bool _____debugcamera___________;
    public Transform myCamTrans;    
    /// <summary>
    /// Smoothed camera position before cameraWantedHeight is added.
    /// </summary>
    public Vector3 cameraDeltaMovement;

    /*---------------------------------------------------*/             
    /*---------------------SPECIALITEMS------------------*/
    /*---------------------------------------------------*/ 
    public bool _____SPECIALITEMS___________;
    public List<string> fruits;    
    public int fruitRarity_0_n;

    public GameObject trattore;
    public TrattoreBehaviour trattoreBehav; 
    
    /// <summary>
    /// The tractor unit the player currently holds, or null; a new tractor spawns only while this
    /// is null.
    /// </summary>
    public GameUnit trattoreGameUnitLaneController = null;
    
    /// <summary>
    /// Set true during the last 5 seconds of tractor life and cleared in destroyTrattore.
    /// </summary>
    public bool isFuckingBlinking = false;

    /*---------------------------------------------------*/
    /*---------------------GLOBALDEBUG-------------------*/
    /*---------------------------------------------------*/
    public bool _____GLOBALDEBUG___________; 
    /// <summary>
    /// Gates Update; set by Initialize and cleared by TearDown.
    /// </summary>
    public bool laneControllerActive = false;     
    public float elapsed;
    /// <summary>
    /// One-shot requests that Update reads and resets.
    /// </summary>
    public bool left;
    public bool right;
    public bool jump;
    public bool spawnTrattore;
    public float trattoreSpawnElapsed;
    public float trattoreAliveElapsed;   
    /// <summary>
    /// Vertical lift added to the player's spline position; destroyTrattore resets it to 0.
    /// </summary>
    public float myOffsetYTrattore;
	
    #endregion


    #region private variables   

    ChunkController myCC;    
    /// <summary>
    /// pv and cdmv hold SmoothDamp velocity state between frames for the player and camera.
    /// </summary>
    Vector3 pv;    
    Vector3 cdmv;
    Quaternion currentRotQuat;
    /// <summary>
    /// curPos and curRot are where the next chunk attaches; Initialize does not reset them, so a
    /// new track continues from the previous end.
    /// </summary>
    Vector3 curPos = Vector3.zero;
    Vector3 curRot = Vector3.zero;
    protected static LaneController _self;

    #endregion

    #region registers and properties
    /// <summary>
    /// Lazily finds the first LaneController in the scene and caches it.
    /// </summary>
    public static LaneController Self
    {	get
        {   if (_self == null)
                _self = FindObjectOfType(typeof(LaneController)) as LaneController;            
            return _self;
        }
    }
    #endregion

  
	/// <summary>
	/// Outside test scene mode, Initialize has to be called from elsewhere.
	/// </summary>
	void Start ()
    {
        if(testSceneMode)
        {
            globalPlayerSpeed = 0.08f;
            Initialize();
        }
    }

    void Update ()
	{
        if(laneControllerActive == false)
            return;

        // Input is handled before the pause check, so it is consumed even while paused.
        if ( jump == true )
        {
            jump = false;
            Jump();            
        }

        // A lane request returns early, so on that frame the player and camera are not moved.
        if ( right == true )
        {
            right = false;
            MoveToRightLane();

            return;
        }

        if ( left == true )
        {
            left = false;
            MoveToLeftLane();

            return;
        }

        if(GamePlayManager.gamePaused)
            return;

        if ( myCamTrans == null || player == null )
            return;

        // The timers only advance while not paused and while the camera and player exist.
        elapsed += Time.deltaTime;
        trattoreSpawnElapsed += Time.deltaTime;
        
        if(GamePlayManager.playerClass != null && GamePlayManager.playerClass.hasTrattore == true)
        {
            trattoreAliveElapsed += Time.deltaTime;
        }

       if( GamePlayManager.currentDifficulty != null )
       {
            // With trattoreLife 20, blinking starts after 15 s and the tractor is removed after 20
            // s.
            if(trattoreAliveElapsed > GamePlayManager.currentDifficulty.trattoreLife - 5f)
                isFuckingBlinking = true;            
            
            if(trattoreAliveElapsed > GamePlayManager.currentDifficulty.trattoreLife)
                destroyTrattore();
       }

        // The offset is advanced before the roll-over check, so the new tile is appended on the
        // same frame the offset passes 1.
        DoJumpStuff();        
         
		if (currentPlayerOffset > 1)
		{
			currentTile ++;
			// Any overshoot is dropped, e.g. 1.03 becomes 0.0 on the next tile.
			currentPlayerOffset = 0.0f;			
			// This can remove activeTiles[0] and decrement currentTile, so currentTile may end up
			// unchanged.
			GenerateNewTileAndRemoveOlds();
		}
		
        MyPlayerUpdate();
        MyCameraUpdate();
	}

    /// <summary>
    /// Acts only while a tractor unit is held; the unit is unparented before it goes back to the
    /// factory, and the timer and vertical offset are reset.
    /// </summary>
    void destroyTrattore()
    {
        if(trattoreGameUnitLaneController != null)
        {
            isFuckingBlinking = false;            

            /*TOGLIE IL TRATTORE*/
            GamePlayManager.playerClass.hasTrattore = false;
            GamePlayManager.playerClass.anim.jumpOffTrattore();
            trattoreGameUnitLaneController.gameObject.transform.parent = null;
            GameUnitFactory.freeGameUnit(trattoreGameUnitLaneController);

            trattoreGameUnitLaneController = null;
            trattoreAliveElapsed = 0;

            SetPlayerVerticalOffsetTrattore(0f);
        }
    }

    /// <summary>
    /// For example, 5 becomes 3; the clamped value indexes coltureObjects when tiles are generated,
    /// so that list needs an entry at it.
    /// </summary>
    public void SetCurrentColture(int _colt)
    {
        Debug.Log(_colt);
        currentColture = Mathf.Clamp(_colt, 0, 3);
    }
    public void SetPlayerVerticalOffsetTrattore(float _offsetY)
    {
        myOffsetYTrattore = _offsetY;
    }
    /// <summary>
    /// Initialize this instance.
    /// </summary>
    public void Initialize()
    {
        // Order matters: pools are preloaded before tiles are generated, and the first generated
        // tile uses chunkStart because activeTiles is empty. currentTile is 0 during this loop, so
        // no tile is recycled.
        laneStatus         = "INLANE";
        // Needs a camera that Camera.main can find.
        myCamTrans         = Camera.main.transform;
        
        usedChunksPooler   = new List<chunkData>();        
        idleChunksPooler   = new List<chunkData>();        
        activeTiles        = new List<chunkData>();
          
        MyPreloadChunksPooler();
        MyPreloadColturesPooler();
        
        currentLane = 1;

        for (int i = 0; i < maxVisibleTiles; i++)
		{
            GenerateNewTileAndRemoveOlds();
        }
		
        currentTile = 0;
        laneControllerActive = true;
    }
    /// <summary>
    /// Hides and destroys every pooled chunk object, strips the colture from active chunk
    /// controllers, destroys active tile objects, and clears laneControllerActive so Update stops.
    /// </summary>
    public void TearDown()
    {
        if (usedChunksPooler != null)
        {
            foreach (chunkData _cd in usedChunksPooler)
            {
                MyChunkDeactivate(_cd);
                Destroy(_cd.gameObj);
            }

            usedChunksPooler.Clear();
        }

        if (idleChunksPooler != null)
        {
            foreach (chunkData _cd in idleChunksPooler)
            {
                MyChunkDeactivate(_cd);
                Destroy(_cd.gameObj);
            }

            idleChunksPooler.Clear();
        }
  
        if (activeCCs != null)
        {
            for (int i = 0; i < activeCCs.Count; i++)
            {
                activeCCs[i].DepopulateColture();
                // Destroys the ChunkController component, not its GameObject.
                Destroy(activeCCs[i]);
            }
            activeCCs.Clear();
        }
    
        if (activeTiles != null)
        {
            for (int i = 0; i < activeTiles.Count; i++)
            {
                Destroy(activeTiles[i].gameObj);
            }

            activeTiles.Clear();
        }

        laneStatus = string.Empty;
        myCamTrans = null;
        laneControllerActive = false;
    }
		
    /// <summary>
    /// Moves to right lane.
    /// </summary>
    public void MoveToRightLane()
    {
        // Ignored while a change is in progress, or when the target lane is locked on the current
        // tile. At lane 2 the clamped target is lane 2 itself, so the change runs with the same
        // start and end lane.
        if (laneStatus == "CHANGINGLANE")
            return;

        int _nextLane = currentLane + 1;
		
		if (_nextLane > 2)
			_nextLane = 2;
		
        if( activeCCs[currentTile].lanesLocks[_nextLane] == true )
            return;

        laneStatus = "CHANGINGLANE";
        wantedLane = _nextLane;
    }

    /// <summary>
    /// Moves to left lane.
    /// </summary>
    public void MoveToLeftLane() 
	{
        if (laneStatus == "CHANGINGLANE")
            return;

        int _nextLane = currentLane - 1;
		
		if (_nextLane < 0)
			_nextLane = 0;

        if( activeCCs[currentTile].lanesLocks[_nextLane] == true )
            return;

        laneStatus = "CHANGINGLANE";
        wantedLane = _nextLane;
    }

    /// <summary>
    /// Only sets the flag; DoJumpStuff runs the jump on later frames.
    /// </summary>
    public void Jump()
    {
        if(jumping == true)
            return;
        
        jumping = true;
    }

    public void SetPlayerOffset(float _off )
	{
        currentPlayerOffset = Mathf.Clamp(_off, 0, 1);
	}
	
    /// <summary>
    /// The easing lasts 0.1 s when the current speed is at most 0.1, otherwise 3 s; for example,
    /// from 0.08 it takes 0.1 s and from 0.5 it takes 3 s.
    /// </summary>
    public void SetGlobalPlayerSpeed(float _newspeed)
    {
        float t = 0.1f;
        
        if( globalPlayerSpeed > 0.1f )
            t = 3.0f;

        Debug.Log("NEW SPEED: "+_newspeed);
        
        Easing.easeFloat(   globalPlayerSpeed, 
                            _newspeed, 
                            t, 
                            EasingType.Linear).setOnEasingProgressFloat(delegate(Easing es, float val) { globalPlayerSpeed = val; }
                           );    
    }

    /// <summary>
    /// Getters the spline point over multiple tiles.
    /// </summary>
    /// <returns>The spline point over multiple tiles.</returns>
    /// <param name="_offset">_offset.</param>
    /// <param name="_lane">_lane.</param>
    public Vector3 GetSplinePointOverMultipleTiles( float _offset, int _lane )
    {
        _offset +=  currentPlayerOffset;

        if (_offset <= 1)
        {
            return activeCCs[currentTile].splines[_lane].Interp(_offset);
        }

        return activeCCs[currentTile + Mathf.FloorToInt(_offset)].splines[_lane].Interp(_offset - Mathf.FloorToInt(_offset));
    }
    /// <summary>
    /// Getters the spline rotation over multiple tiles.
    /// </summary>
    /// <returns>The spline rotation over multiple tiles.</returns>
    /// <param name="_offset">_offset.</param>
    /// <param name="_lane">_lane.</param>
    public Quaternion GetSplineRotationOverMultipleTiles(float _offset, int _lane)
    {
        _offset +=  currentPlayerOffset;

        if (_offset <= 1)
        {
            return Quaternion.LookRotation(activeCCs[currentTile].splines[_lane].Velocity(_offset));
        }

        return Quaternion.LookRotation(activeCCs[currentTile + Mathf.FloorToInt(_offset)].splines[_lane].Velocity(_offset - Mathf.FloorToInt(_offset)));
    }
    /// <summary>
    /// Gets the colture by offset.
    /// </summary>
    /// <returns>The colture by offset.</returns>
    /// <param name="_offset">_offset.</param>
    public int GetColtureByOffset( float _offset)
    {
        _offset +=  currentPlayerOffset;

        if (_offset <= 1)
        {
            return (activeCCs[currentTile].populatedColture);
        }

        return (activeCCs[currentTile + Mathf.FloorToInt(_offset)].populatedColture);
    }
    #region private methods

    /// <summary>
    /// Dos the jump stuff.
    /// </summary>
    void DoJumpStuff()
    {
        if(jumping == true)
        {
            jumpElapsed += Time.deltaTime;
            jumpCurentHeight = jumpCurve.Evaluate(jumpElapsed);
     
            // The jump ends on the first frame where elapsed time reaches jumpTime.
            if(jumpElapsed >= jumpTime)
            {
                jumping = false;
                jumpElapsed = 0f;
            }

            currentPlayerOffset += Time.deltaTime * globalPlayerSpeed * jumpSpeedMUL * globalSpeedMUL / activeCCs[currentTile].pathscripts[currentLane].splineLenght;                        
        }
        else
        {
            float _easingTime = activeCCs[currentTile].pathscripts[currentLane].easingTime;
            currentPlayerOffset += Time.deltaTime *      // per step in curva
                                   globalPlayerSpeed *   // per globalPlayerMulSpeed
                                   _easingTime * globalSpeedMUL / // per speed in currentchunk
                                   activeCCs[currentTile].pathscripts[currentLane].splineLenght; // per lunghezza spline
        }
    }
	
    /// <summary>
    /// Myplayers the update.
    /// </summary>
    void MyPlayerUpdate()
    {      
        // Target is the current lane's spline point at the offset, lifted by the jump height and
        // the tractor offset.
        Vector3 myNewPosition = activeCCs[currentTile].splines[currentLane].Interp(currentPlayerOffset) 
                                + new Vector3( 0, jumpCurentHeight * jumpMUL, 0 )
                                + new Vector3( 0, myOffsetYTrattore, 0 );

        Vector3 finalPos;
        
        if ( laneStatus == "CHANGINGLANE" )
		{
			Vector3 _desto;			
            lerpino += Time.deltaTime * changeLaneSpeed;
            _desto = activeCCs[currentTile].splines[wantedLane].Interp(currentPlayerOffset);
			
            // Blends from the current lane target to the wanted lane point by lerpino;
            // Vector3.Lerp clamps lerpino to 1.
            finalPos = Vector3.Lerp(myNewPosition, _desto, lerpino);
			
			// The lane is committed only when lerpino reaches 1; with changeLaneSpeed 5 at 60 fps
			// that takes 12 frames.
			if(lerpino >= 1)
            {
                laneStatus 	= "INLANE";
                currentLane = wantedLane;
                lerpino 	= 0;
            }
        }
        else
        {
            finalPos = myNewPosition;            
        }
		
        // The shown position trails the target with a 0.2 s smoothing time.
        currentPlayerPos = Vector3.SmoothDamp( currentPlayerPos, finalPos, ref pv, 0.2f );
        currentPlayerSpeed = (finalPos - oldPlayerPos) / 20;
        player.transform.position = currentPlayerPos;        
        oldPlayerPos = player.transform.position;
        currentPlayerVect = activeCCs[currentTile].splines[currentLane].Velocity(currentPlayerOffset);
        Quaternion _wantedRot = Quaternion.LookRotation(currentPlayerVect);
        // Rotation turns toward the current lane's tangent at a rate of deltaTime × 10.
        currentRotQuat = Quaternion.Slerp(currentRotQuat, _wantedRot, Time.deltaTime * 10);

        player.transform.rotation = currentRotQuat;
    }
    
    /// <summary>
    /// Mies the camera update.
    /// </summary>
    void MyCameraUpdate()
    {        
        if (player == null)
            return;

        Vector3 _wantedPosition = player.transform.position - (player.transform.forward * cameraWantedDistance);
        
        Vector3 _lookAtPoint = Vector3.zero;     
        
        if ( laneStatus == "CHANGINGLANE" )
        {  
            _lookAtPoint = GetSplinePointOverMultipleTiles( currentPlayerOffset + fordwardOffsetInSplineToFollow, true, lerpino );
        }
        else
        {
            _lookAtPoint = GetSplinePointOverMultipleTiles( currentPlayerOffset + fordwardOffsetInSplineToFollow, false, lerpino );
        }

        float distz = (_wantedPosition - myCamTrans.position).magnitude;
        // Smoothing time is 1/distance, so a camera far from its target catches up faster:
        // distance 4 gives 0.25 s, while 0.5 gives 2 s.
        cameraDeltaMovement = Vector3.SmoothDamp(cameraDeltaMovement, _wantedPosition, ref cdmv, 1 / distz);

		myCamTrans.position = cameraDeltaMovement + new Vector3(0,cameraWantedHeight,0);
		Vector3 vectorToLookAt = _lookAtPoint - myCamTrans.position;
		myCamTrans.rotation = Quaternion.LookRotation(vectorToLookAt);

    }
    
    /// <summary>
    /// Mies the preload colture pooler.
    /// </summary>
    void MyPreloadColturesPooler()
    {
        // One pool per colture prefab, keyed by the prefab name that PopulateColture later
        // receives.
        foreach(GameObject _currentObj in Self.coltureObjects)
        {
            ResourceManager.createGameObjectPool(_currentObj.name, colturesToPreloadPerType, 5);
        }        
    }

    /// <summary>
    /// Mies the preload chunks pooler.
    /// </summary>
    void MyPreloadChunksPooler()
    {
        if ( debug )
            Debug.Log("-PRELOAD CHUNK POOLER-");

        MyGetChunkFromPooler(chunkStart, false);

        foreach( GameObject _obj in chunkArchive)
        {    
            MyGetChunkFromPooler(_obj, false);
        }
        
        if ( debug )
            Debug.Log("-PRELOADED-");
    }

    /// <summary>
    /// Gets the CD from list.
    /// </summary>
    /// <returns>The CD from list.</returns>
    /// <param name="_list">_list.</param>
    /// <param name="_name">_name.</param>
    chunkData GetCDFromList(List<chunkData> _list, string _name)
    {
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].gameObj.name == _name)
            {
                return _list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Mies the get chunk from pooler.
    /// </summary>
    /// <returns>The get chunk from pooler.</returns>
    /// <param name="_obj">_obj.</param>
    /// <param name="_activate">_activate.</param>
    chunkData MyGetChunkFromPooler( GameObject _obj, bool _activate)
    {
        chunkData _chunkdata = GetCDFromList(idleChunksPooler, _obj.name);

        if (_chunkdata != null)
        {
            if( debug )
                Debug.Log("GET CHUNK FROM POOL OK "+_obj.name);
            
            if (_activate == true)
            {
                MyChunkActivate( _chunkdata );
                usedChunksPooler.Add(_chunkdata);
                idleChunksPooler.Remove(_chunkdata);
                
                return _chunkdata;
            }
            else
            {
                MyChunkDeactivate( _chunkdata );
                return _chunkdata;
            }
        }
        
        if( debug )
            Debug.Log("CHUNK INSTANTIATED AND ADDED "+_obj.name);
        
        if ( debug )
            Debug.Log(_obj.name + " instantiated");
        
        GameObject _newObj = Instantiate(_obj) as GameObject;
        // Resets the name that Instantiate gives the copy, so name lookups in the pool match the
        // prefab.
        _newObj.name = _obj.name;
        
        _chunkdata = new chunkData();            
        _chunkdata.gameObj = _newObj;
        _chunkdata.cc = _newObj.GetComponent<ChunkController>();
        _chunkdata.chunkRenderers = new List<Renderer>();
        _chunkdata.chunkColliders = new List<Collider>();
        
        // Every chunk prefab needs a "Graphics" child; "Obstacles" is optional.
        MeshRenderer[] _rends = _newObj.transform.FindChild("Graphics").GetComponentsInChildren<MeshRenderer>();
        
        for (int i = 0; i < _rends.Length; i++)
        {
            _chunkdata.chunkRenderers.Add( _rends[i] );
        }
        
        Transform _obstacle = _newObj.transform.FindChild("Obstacles");
        
        if (_obstacle != null)
        {
            Collider[] _cols = _obstacle.GetComponentsInChildren<Collider>();
            
            for (int i = 0; i < _cols.Length; i++)
            {
                _chunkdata.chunkColliders.Add(_cols[i]);
            }
        }
        
        if (_activate)
        {
            usedChunksPooler.Add(_chunkdata);
            MyChunkActivate( _chunkdata );
            
            if ( debug )
                Debug.Log("--activated");
        }
        else
        {
            idleChunksPooler.Add(_chunkdata);
            MyChunkDeactivate( _chunkdata );
            
            if ( debug )
                Debug.Log("--idled");
        }
        
        return _chunkdata;
    }
    
    /// <summary>
    /// Strips the colture, moves the record to the idle list, and then hides it and frees its
    /// spawned units.
    /// </summary>
    void MyReleaseChunkToPooler( chunkData _cd )
    {
        _cd.cc.DepopulateColture();
        usedChunksPooler.Remove( _cd );
        idleChunksPooler.Add( _cd );
        MyChunkDeactivate( _cd );
    }

    void MyChunkActivate( chunkData _cdata )
    {
        _cdata.cc.myCurrentColture = currentColture;
        
        foreach( Renderer _currentRenderer in _cdata.chunkRenderers )
        {
            _currentRenderer.enabled = true;
        }

        foreach( Collider _currentCollider in _cdata.chunkColliders )
        {
            _currentCollider.enabled = true;
        }
    }
    
    /// <summary>
    /// Also runs on freshly created records, so the chunk controller's obstacle and fruit lists
    /// must already exist.
    /// </summary>
    void MyChunkDeactivate( chunkData _cdata )
    {
        foreach( Renderer _currentRenderer in _cdata.chunkRenderers )
        {
            _currentRenderer.enabled = false;
        }
        
        foreach( Collider _currentColliders in _cdata.chunkColliders )
        {
            _currentColliders.enabled = false;
        }
        
        foreach( GameUnit g in _cdata.cc.instantiatedLeftObstacles)
        {
            GameUnitFactory.freeGameUnit(g);
        }
        
        foreach( GameUnit g in _cdata.cc.instantiatedCenterObstacles)
        {
            GameUnitFactory.freeGameUnit(g);
        }       
        
        foreach( GameUnit g in _cdata.cc.instantiatedRightObstacles)
        {
            GameUnitFactory.freeGameUnit(g);
        }
        
        foreach( GameUnit g in _cdata.cc.instantiatedFruit)
        {
            GameUnitFactory.freeGameUnit(g);
        }
        
        // The tractor unit is not freed while the player rides it (destroyTrattore frees it then).
        // Either way the chunk lets go of it and of its fruit: the pools hand those units out again.
        if(_cdata.cc.trattoreGameUnityChunk != null && GamePlayManager.playerClass.onTrattore == false)
        {
            GameUnitFactory.freeGameUnit(_cdata.cc.trattoreGameUnityChunk);

            // Clearing this lets later tiles spawn a tractor again.
            trattoreGameUnitLaneController = null;
        }
        _cdata.cc.trattoreGameUnityChunk = null;

        _cdata.cc.instantiatedFruit.Clear();
        _cdata.cc.instantiatedLeftObstacles.Clear();
        _cdata.cc.instantiatedCenterObstacles.Clear();
        _cdata.cc.instantiatedRightObstacles.Clear();        
    }
    
    /// <summary>
    /// Random.Range with ints excludes the upper bound, so any archive index can be picked.
    /// </summary>
    void GenerateNewTileAndRemoveOlds()
	{	
        bool _first = false;
        chunkData _chunkData;

        if ( activeTiles.Count == 0)
		{
            _chunkData = MyGetChunkFromPooler(chunkStart, true);
            _first = true;
        }
		else
		{	
            int _randomRange	= Random.Range(0, chunkArchive.Count);
            _chunkData 			= MyGetChunkFromPooler(chunkArchive[_randomRange], true);
        }
		
        activeTiles.Add(_chunkData);

        ChunkController _cc = _chunkData.gameObj.GetComponent<ChunkController>();
        
        activeCCs.Add( _cc );

        // Orientation is the accumulated euler angles plus the start anchor's; the angles are
        // summed, not composed as rotations.
        _chunkData.gameObj.transform.eulerAngles = curRot + _cc.AnchorStart.transform.localEulerAngles;

        _chunkData.gameObj.transform.position = curPos;
		
        // For example, an end anchor at local (0,0,20) with euler (0,90,0), starting from zero,
        // puts the next chunk 20 units ahead and turned 90° in yaw.
        curPos += Quaternion.Euler(curRot + _cc.AnchorStart.transform.localEulerAngles) * _cc.AnchorEnd.transform.localPosition;
        curRot += _cc.AnchorEnd.transform.localEulerAngles;
        
        // Requiring currentTile > 1 keeps at least one tile behind the player; the decrement keeps
        // currentTile on the same chunk after the shift.
        if (activeTiles.Count > maxVisibleTiles && currentTile > 1)
        {
            MyReleaseChunkToPooler(activeTiles[0]);
            activeTiles.RemoveAt(0);
            activeCCs.RemoveAt(0);
            currentTile--;
        }
		
		if (_first)
			player.transform.position = _cc.AnchorStart.transform.position;
        
        // Splines are built before colture and obstacles are placed.
        _chunkData.cc.CreateSplines();
        if(coltureObjects.Count > 0 )
            _chunkData.cc.PopulateColture( coltureObjects[currentColture].name, currentColture );
        
        // UPDATA DIFFICULTA' 
        if( GamePlayManager.currentDifficulty != null &&
            _first == false &&
            testSceneMode == false )
        {
            maxObstaclePoints       = GamePlayManager.currentDifficulty.maxObstaclePoints;
            obstacleRarity_0_n      = GamePlayManager.currentDifficulty.obstacleRarity_0_n;
            fruitRarity_0_n         = GamePlayManager.currentDifficulty.fruitRarity_0_n;
            spawnTrattore           = false;
            
            // A tractor spawns only if none is active and the spawn timer has passed; both timers
            // restart here.
            if(trattoreSpawnElapsed > GamePlayManager.currentDifficulty.spawnTrattoreTime && trattoreGameUnitLaneController == null)
        {
            spawnTrattore = true; trattoreAliveElapsed = 0f; trattoreSpawnElapsed = 0f;}
                
            // -1 means no tractor on this tile; otherwise a random value from 0 to 2.
            int _laneTrattore = -1;
            
            if (spawnTrattore)
                _laneTrattore = Random.Range(0, 3);  
         
            // Called once for each value 0, 1 and 2 of the last argument, with the same difficulty
            // values.
            _chunkData.cc.CreateObstaclesAndFruit(  maxObstaclePoints, 
                                                    obstacleRarity_0_n, 
                                                    fruitRarity_0_n, 
                                                    _laneTrattore, 0 );
                                                          
            _chunkData.cc.CreateObstaclesAndFruit(  maxObstaclePoints, 
                                                    obstacleRarity_0_n, 
                                                    fruitRarity_0_n,        
                                                    _laneTrattore, 1 );
            
            _chunkData.cc.CreateObstaclesAndFruit(  maxObstaclePoints, 
                                                    obstacleRarity_0_n,
                                                    fruitRarity_0_n, 
                                                    _laneTrattore, 2 );   
          
            
        }
    }

    /// <summary>
    /// Getters the spline point over multiple tiles.
    /// </summary>
    /// <returns>The spline point over multiple tiles.</returns>
    /// <param name="_offset">_offset.</param>
    /// <param name="interpolate">If set to <c>true</c> interpolate.</param>
    /// <param name="_lerpino">_lerpino.</param>
    Vector3 GetSplinePointOverMultipleTiles( float _offset, bool interpolate, float _lerpino )
    {
        if (interpolate)
        {
            // NO TILE CHANGE IN IT'S CLOSE UP
            if (_offset <= 1)
            {                
                Vector3 finalpos1 = activeCCs[currentTile].splines[currentLane].Interp(_offset);
                Vector3 finalpos2 = activeCCs[currentTile].splines[wantedLane].Interp(_offset);                
                return Vector3.Lerp(finalpos1, finalpos2, _lerpino);
            }

            Vector3 finalpos3 = activeCCs[currentTile + Mathf.FloorToInt(_offset)].splines[currentLane].Interp(_offset - Mathf.FloorToInt(_offset));
            Vector3 finalpos4 = activeCCs[currentTile + Mathf.FloorToInt(_offset)].splines[wantedLane].Interp(_offset - Mathf.FloorToInt(_offset));
            return Vector3.Lerp(finalpos3, finalpos4, _lerpino);
            
        }

        // NO LANECHANGE OR FAR AWAY
        if (_offset <= 1)
        {
            return activeCCs[currentTile].splines[currentLane].Interp(_offset);
        }
        
        return activeCCs[currentTile + Mathf.FloorToInt(_offset)].splines[currentLane].Interp(_offset - Mathf.FloorToInt(_offset));
    }
	
    #endregion
    #region classes

    /// <summary>
    /// Pool record for one chunk instance: the instance, its controller, the mesh renderers under
    /// "Graphics" and the colliders under "Obstacles" that activation toggles.
    /// </summary>
    public class chunkData
    {
        public GameObject gameObj;
        public ChunkController cc;
        public List<Renderer> chunkRenderers;
        public List<Collider> chunkColliders;
        public List<GameObject> instantiatedObjects;
    }
    #endregion
}
