/*
 * Animates a pickup fruit. Awake collects the renderers under the "Graphics" child and records a
 * lifted start position. Update bobs and spins the graphics and times the pickup particle, and the
 * pickup and pool activation messages switch visibility.
 */
using UnityEngine;
using System.Collections.Generic;

public class FruitBehaviour : MonoBehaviour {
    
    public GameObject particlePickUp;
    public bool _____DEBUG_____;
    
    public List<Renderer> renderers;
    
    
	private Transform graphics;
    private Vector3 graphicsStartPos;

    public float lifeTime;
    public bool particleActive = false;
    private float partElapsed = 0f;

    private GameObject instantiatedParticle;

    private float height = 1.2f;
    
	private float verticalAmplitude = 0.1f;
	private float verticalSpeed = 2.0f;
	
	private float rotationSpeed = 1.0f;
	
	#region MY_FUNCTIONS

	private void Awake()
    {
        graphics = transform.FindChild("Graphics");

        MeshRenderer[] childs = graphics.GetComponentsInChildren<MeshRenderer>();
		for(int i=0; i<childs.Length; i++)
		{
			renderers.Add(childs[i]);
		}
        
        if(graphics == null)
        {
            Debug.Log("Graphics not found in fruit");
            return;
        }
        
        // The graphics' local position plus height, which Update assigns as a local position.
        graphicsStartPos = graphics.transform.localPosition + new Vector3(0, height, 0);
	}
	
	private void Update()
	{
        // Bobs ±0.1 around the lifted position with a sine phase of 2 per second. It spins about
        // world up at 1 radian per second, because the two-argument RotateAround takes radians.
        graphics.transform.localPosition = graphicsStartPos + new Vector3(0f, Mathf.Sin(Time.time*verticalSpeed)*verticalAmplitude, 0f);
        graphics.transform.RotateAround(Vector3.up, rotationSpeed*Time.deltaTime);
        
        if(particleActive) {
            partElapsed+=Time.deltaTime;
        }
        
        // Destroys the pickup particle once more than lifeTime seconds have passed since OnPickUp.
        if(partElapsed>lifeTime) {
            particleActive = false;
            Destroy(instantiatedParticle);
        }
	}
	
	/// <summary>
	/// Hides the fruit without moving it and spawns the particle at the lifted height.
	/// </summary>
	private void OnPickUp()
	{
        particleActive = true;
        partElapsed = 0f;
        instantiatedParticle = Instantiate(particlePickUp, this.transform.position + new Vector3(0, height, 0), Quaternion.identity) as GameObject;
        turnRenderers(false);
	}

    private void OnObjectActivated()
	{
		turnRenderers(true);
	}

	private void OnObjectDeactivated()
	{
		turnRenderers(false);
		
		// Parks the deactivated fruit far from the play area.
		this.transform.position = new Vector3(10000f,10000f,10000f);
	}
	
	private void turnRenderers(bool on)
	{
		for(int i=0; i<renderers.Count; i++) {
			renderers[i].enabled = on;
		}
	}

    #endregion
    
}
