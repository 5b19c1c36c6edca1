/*
 * Hides an obstacle when it is pooled, and reacts to hits from objects whose parent name starts
 * with "TRATTORE", in any case. On such a hit it awards a bonus for its game unit and sends
 * OnPickUp to that parent.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleBehaviour : MonoBehaviour {   
    public GameObject explosionEffect;
    public float disableRendererTimeout;
    public bool             _____DEBUG_____;

    GameUnit myGameUnit;

    public List< Renderer > renderers;

    void Awake()
    {
        // The renderers list must already exist, since Awake adds to it.
        MeshRenderer[] rends = transform.FindChild( "Graphics" ).GetComponentsInChildren<MeshRenderer>();
        for( int i = 0; i < rends.Length; i++ )
        {
            renderers.Add( rends[ i ] );
        }
    }

    void OnObjectActivated()
    {
        for( int i = 0; i < renderers.Count; i++ )
        {
            renderers[ i ].enabled = true;
        }
    }

    void OnObjectDeactivated()
    {
        for( int i = 0; i < renderers.Count; i++ )
        {
            renderers[ i ].enabled = false;
        }

        // Also moved to a fixed distant point.
        transform.position = new Vector3( 10000, 10000, 10000 );
    }

    void OnTriggerEnterEx(Collider other)
    {
        if(other.transform.parent != null)
        {
            string _n = other.transform.parent.name;
            if(_n.ToUpper().StartsWith("TRATTORE") == false)
                return;

            GameUnitConnector _gc = GetComponent<GameUnitConnector>();

            if(_gc == null)
                return;

            GamePlayManager.playerClass.bonus(_gc.gameUnit);
            
            other.transform.parent.gameObject.SendMessage("OnPickUp",SendMessageOptions.DontRequireReceiver);
            
            // The obstacle hides itself after a hit only when an explosionEffect is set.
            if(explosionEffect != null)
            {                
                Instantiate(explosionEffect, this.transform.position, Quaternion.identity);
                
                OnObjectDeactivated();
            }
        }
    }
}
