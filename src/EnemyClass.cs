/*
 * Drives one pooled enemy unit. spawn picks either a lane or a flight path, starts two timed
 * easings under a per-spawn group id, and reads its timer and friend values from the unit's
 * GameUnitConnector attributes. Each active, unpaused frame Update places the enemy in one of
 * three ways: once on a lane spline, every frame on a tree placeholder, or along a smoothed,
 * shaking flight offset over the center lane. It then counts down the damage timer and pulses the
 * material when isFriend is zero. die cancels the easings, may spawn a death particle and returns
 * the unit to GameUnitFactory.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyClass : MonoBehaviour {

    private Animation anim;
    
    public GameObject particleDie;
    private GameObject instantiatedParticle;
	
    public List<Renderer> renderers;
    
    private int state = 0;
    
    /* INITIALS */
    public Vector3 startingPoint;
    public Vector3 endingPoint;

    public float stayTimeMin;
    public float stayTimeMax;

    /// <summary>
    /// Pools used by flyers; spawn picks one displacement target and one shake from these at
    /// random.
    /// </summary>
    public Vector3[] displacements;
    public Vector3[] shakes;

    public bool started = false;
    public bool active = false;
    
    public string basicAnim;
    
    /* INSTANCE VARIABLES */
    
    public bool fly = false;
    public bool onTree = false;
    
    /// <summary>
    /// Range for the distance along the spline that is passed to the lane controller's multi-tile
    /// lookups.
    /// </summary>
    public float splineDisplacementMin;
    public float splineDisplacementMax;
    
    public float damageTimer;
    
    public Transform attachedTo;
    
    
    public GameUnitConnector connector;
    
    private Vector3 displacement;
    private Vector3 shake;
    /// <summary>
    /// updateDamage overwrites this each frame, setting it to either 0 or 1.6.
    /// </summary>
    public float amplitude= 1.5f;
    public float speed= 20.0f;
    
    private float splineDisplacement;
    
    int lane = 1;
    public Vector3 vel = Vector3.zero;
    
    /// <summary>
    /// Set once a lane enemy has been placed, so grounded positions it only once per spawn.
    /// </summary>
    private bool moved = false;
    
    public Vector3 actualDisplacement;
    
    /// <summary>
    /// Tint per resistance name. Update looks it up with the string from
    /// GamePlayManager.getResistance, so that string must be a key here or empty.
    /// </summary>
    public Dictionary<string, Color32> resColor;
    
    public float albpower;
    
    public string resistance;
    
    public float isFriend;
    
    public string myId;
	
	void Start () 
    {
		cacheRenderer();
        started = true;
        anim = GetComponentInChildren<Animation>();
        
        anim[basicAnim].wrapMode = WrapMode.Loop;
        
        resColor = new Dictionary<string, Color32>();
        resColor["Laser"] = new Color32(100, 0, 5, 255);
        resColor["Dusban"] = new Color32(98, 176, 34, 255);
        resColor["Intrepid"] = new Color32(0, 127, 229, 255);
        resColor["Reldan"] = new Color32(255, 174, 0, 255);
        resColor["DesignWG"] = new Color32(223, 54, 242, 255);

    }
    
    /// <summary>
    /// Removes the easing group under myId, which holds both of spawn's timers, before the unit is
    /// freed.
    /// </summary>
    public void die(bool killed)
    {
        EasingManager.removeEasingGroup(myId);
        
        if(killed)
        {
            instantiatedParticle = Instantiate(particleDie, this.transform.position, Quaternion.identity) as GameObject;
            // The particle is destroyed four seconds later, separately from the enemy's own
            // lifetime.
            Destroy(instantiatedParticle, 4f);
        }
        active = false;

		GameUnitConnector _connector = gameObject.GetComponent<GameUnitConnector>();
		if(_connector!=null && _connector.gameUnit!=null)
		{
			GameUnitFactory.freeGameUnit(_connector.gameUnit);
		}
    }
    
    public void hit()
    {
        GameObject instantiatedParticle = Instantiate(particleDie, this.transform.position, Quaternion.identity) as GameObject;
        Destroy(instantiatedParticle, 4f);
    }
    
    public void spawn()
    {
		moved = false;
		// Gives each spawn its own easing group key, so die removes only this enemy's timers.
		myId = "EG_"+Random.Range(0f, 100000000000000f);
        if(!fly)
        {
            // Picks lane 0, 1 or 2, because the integer Random.Range excludes its upper bound.
            lane = Random.Range(0,3);
            if(onTree)
            {
                // Tree enemies attach to a random high placeholder of the tile after currentTile.
                List<Transform> ph = GamePlayManager.gameLaneController.activeCCs[GamePlayManager.gameLaneController.currentTile+1].highPlaceHolders;
                attachedTo = ph[Random.Range(0, ph.Count)];
            }
        }
        else
        {
            actualDisplacement = startingPoint;
            vel = Vector3.zero;
            displacement = displacements[Random.Range(0, displacements.Length)];
            shake = shakes[Random.Range(0, shakes.Length)];
        }
        
        splineDisplacement = Random.Range(splineDisplacementMin, splineDisplacementMax);
        
        // After a random stay of stayTimeMin..stayTimeMax seconds the flight target becomes
        // endingPoint. Two seconds later the enemy dies unkilled if it is still active. The timers
        // act only through their completion callbacks.
        Easing.easeFloat(0f,1f,Random.Range(stayTimeMin, stayTimeMax),EasingType.Linear,myId).setOnEasingComplete(delegate
        {
            displacement = endingPoint;
            Easing.easeFloat(0f,1f,2f,EasingType.Linear,myId).setOnEasingComplete(delegate
            {
                if(active) {
                    die(false);
                }
            });
        });
        connector = this.GetComponent<GameUnitConnector>();
        if(connector == null)
        {
            Debug.Log("Object does not have a connector");
        }
        
        resistance = GamePlayManager.getResistance(connector.gameUnit.gameUnitID);
        
        // Caches only when the list is empty, so respawns do not add the same renderers again.
        if(renderers == null || renderers.Count == 0)
        {
            cacheRenderer();
        }
        
        try
        {
            damageTimer = connector["Attributes"]["SustainabilityTimer"].valueF;
        }
        catch(System.Exception)
        {
            Debug.LogError("EnemyClass.Spawn: sustinabilitytimer " + this.name);
        }
        
        // Update returns early until this is set, after the connector data has been read.
        active = true;
        
        isFriend = connector["Attributes"]["IsFriend"].valueF;
    }

    void Update()
    {
        if(!active) {
            return;
        }
        
        if(GamePlayManager.gamePaused || GamePlayManager.active==false) {
            return;
        }
        
        if(fly) {
            flying();
        } else {
            grounded();
        }
        
        updateDamage();
        
        if(isFriend == 0)
        {
            foreach(Renderer r in renderers)
            {
                if(speed > 0)
                {
                    // With amplitude 1.6 the value swings as 1 + sin*0.8, from 0.2 up to 1.8, and
                    // the clamp lifts the low end to 0.5. With amplitude 0 it stays at 1.
                    albpower = Mathf.Clamp(1f + Mathf.Sin(Time.time * speed) * 0.5f * amplitude, 0.5f, 10f);
                }
                else
                {
                    albpower = 1f;
                }
                r.material.SetFloat("_AlbedoPower", albpower);
                
                if(resistance != string.Empty)
                {
                    r.material.SetColor("_NewColor", resColor[resistance]);
                }
                else
                {
                    r.material.SetColor("_NewColor",Color.white);
                }
            }
        }
    }
    
    /// <summary>
    /// At 1.5 seconds or less remaining, amplitude becomes 1.6 and the pulse starts. At zero, the
    /// player receives the SustainabilityTimed value and the timer restarts from
    /// SustainabilityTimer, so a 5-second timer repeats every 5 seconds while the enemy is active.
    /// </summary>
    public void updateDamage()
    {
        damageTimer -= Time.deltaTime;
        
        if(damageTimer <= 1.5f)
        {
            amplitude = 1.6f;
        }
        else
        {
            amplitude = 0;
        }
        
        if(damageTimer <= 0)
        {
            GamePlayManager.playerClass.sustainability(connector["Attributes"]["SustainabilityTimed"].valueF);
            
            damageTimer = connector["Attributes"]["SustainabilityTimer"].valueF;
        }
    }
    
    public void grounded()
    {
        if(this.moved==true)
        {
            return;
        }
        
        // Tree enemies follow their placeholder every frame. Lane enemies are placed once at the
        // spline pose and turned a quarter turn about Y.
        if(this.onTree)
        {
            this.transform.position = this.attachedTo.position;
            this.transform.rotation = this.attachedTo.rotation;
        }
        else
        {
            this.moved = true;
			

            Vector3 target = GamePlayManager.gameLaneController.GetSplinePointOverMultipleTiles(this.splineDisplacement, this.lane);
            
			
			
            Quaternion rot = GamePlayManager.gameLaneController.GetSplineRotationOverMultipleTiles(this.splineDisplacement, this.lane);
            

            this.transform.position = target;
            this.transform.rotation = rot;
            
            this.transform.Rotate(0f,-90f,0f);
        }
    }
    
    public void flying()
    {
        // Eases actualDisplacement toward displacement with about one second of smoothing, with
        // vel carrying the velocity between frames. Flyers always use lane 1.
        actualDisplacement = Vector3.SmoothDamp(actualDisplacement, displacement, ref vel, 1f);
        
        Vector3 target = GamePlayManager.gameLaneController.GetSplinePointOverMultipleTiles(this.splineDisplacement, 1);
        Quaternion rot = GamePlayManager.gameLaneController.GetSplineRotationOverMultipleTiles(this.splineDisplacement, 1);
        
        float s = Mathf.Sin(Time.time);
        float c = Mathf.Cos(Time.time);
        
        // The shake scales each component by cos t, sin t and (sin t + cos t)*sin t respectively.
        this.transform.position = target + actualDisplacement + new Vector3(shake.x*c,  shake.y*s,  shake.z*((s+c)*s));
        
        this.transform.rotation = rot;
        this.transform.Rotate(0f,-90f,0f);
    }
    
    private void cacheRenderer()
	{
		Renderer[] childs = transform.FindChild("Graphics").GetComponentsInChildren<Renderer>();
		for(int i=0; i<childs.Length; i++)
		{
			renderers.Add(childs[i]);
		}
	}
	
	private void OnObjectActivated()
	{
		//if de-activated in editor, start is not called => initialize renderer manually !!
		if(!started) {
			cacheRenderer();
		}
		for(int i=0; i<renderers.Count; i++) {
			renderers[i].enabled = true;
		}
	}

	private void OnObjectDeactivated()
	{
		//if de-activated in editor, start is not called => initialize renderer manually !!
		if(!started) {
			cacheRenderer();
		}
		
		for(int i=0; i<renderers.Count; i++) {
			renderers[i].enabled = false;
		}
		
		// Parks the deactivated enemy far from the play area.
		this.transform.position = new Vector3(10000f, 10000f, 10000f);
	}
}
