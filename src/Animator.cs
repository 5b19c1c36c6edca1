/*
 * Sets up the clips of the Animation component on the same object once, in Awake, then offers
 * methods that play or cross-fade them by name. Jump, side-jump and mount clips sit on layer 2,
 * above the layer-1 run and idle loops. One mount clip serves both mounting and dismounting, so
 * each of those calls sets its speed first.
 */
using System.Collections;
using UnityEngine;

public class Animator : MonoBehaviour {
	
	// Private memeber data
	Animation anim;
	
	
	// Use this for initialization
	void Awake()
	{
		anim = GetComponent<Animation> ();
		// Every clip named here must exist on the Animation component.
		anim["run_weapon"].wrapMode = WrapMode.Loop;
		anim["run_weapon"].layer = 1;
		anim["run_weapon"].speed = 1.3f;
		
		anim["idle"].wrapMode = WrapMode.Loop;
		anim["idle"].layer = 1;
		anim["jump"].layer = 2;
		
		anim["sidejump_dx"].layer = 2;
		anim["sidejump_sx"].layer = 2;
		
		anim["mount_idle"].layer = 2;
		anim["jump_mount"].layer = 2;
		anim["mount_idle"].wrapMode = WrapMode.Loop;

		
	}
	
	
	public void jump()
	{
		Debug.Log("ANIM: jump");
		anim.CrossFade("jump",0.3f,PlayMode.StopSameLayer);
		
	}
	public void jumpToTrattore()
	{		
		Debug.Log("ANIM: jumptotrattore");
		// Mount speed is reset to 1 because the dismount plays it at -1.
		anim["jump_mount"].speed = 1f;
		anim.CrossFade("jump_mount",0.3f,PlayMode.StopSameLayer);
	}
	
	public void leftjump()
	{
		anim.CrossFade("sidejump_sx",0.1f,PlayMode.StopSameLayer);
	}

	public void rightjump()
	{
		anim.CrossFade("sidejump_dx",0.1f,PlayMode.StopSameLayer);
	}
	
	
	public void run()
	{	
		Debug.Log("ANIM: run");
		anim.Play("run_weapon",AnimationPlayMode.Stop);

	}
	
	public void idle()
	{
		Debug.Log("ANIM: idle");
		anim.Play("idle");
	}
	
	
	public void idletrattore()
	{
		 
		anim.Play("mount_idle");
	}
	
	public void jumpOffTrattore()
	{
		
		Debug.Log("ANIM: jumpofftrattore queue jump -> run");
		// The mount clip plays backwards from its end, with the run clip queued after it.
		anim["jump_mount"].speed = -1f;
		// Starting at the clip length lets speed -1 run it back down to zero.
		anim["jump_mount"].time = anim["jump_mount"].length;
		anim.Play("jump_mount");
		anim.Play("run_weapon",AnimationPlayMode.Queue);
	}
	
	public void setSpeed(float speed)
	{
		// Replaces the 1.3 speed set in Awake.
		anim["run_weapon"].speed = speed;
	}
}
