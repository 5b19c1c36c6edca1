using UnityEngine;
using System.Collections.Generic;

public class ColtureBehaviour : MonoBehaviour {
    
    public Transform PHLeft;
    public Transform PHRight;
    
    public bool _____DEBUG_____;
    
    public List<Renderer> renderers;
	public bool started;
	
	void Start () 
	{
		// The renderers are cached once; the started flag stops OnObjectActivated and
		// OnObjectDeactivated from adding them again.
		cacheRenderer();
		started = true;
	}
	
	private void cacheRenderer()
	{
		MeshRenderer[] childs = transform.FindChild("Graphics").GetComponentsInChildren<MeshRenderer>();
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
	}
}
