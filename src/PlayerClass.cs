using UnityEngine;
using System.Collections.Generic;

public class PlayerClass : MonoBehaviour
{
	public Animator anim;
	public bool hasTrattore;
	public bool onTrattore;
	public bool inIdle;
	public void initPlayerInterface() { throw new System.NotImplementedException(); }
	public void tearDownPlayerInterface() { throw new System.NotImplementedException(); }
	public void run() { throw new System.NotImplementedException(); }
	public void idle() { throw new System.NotImplementedException(); }
	public void sustainability(float amount) { throw new System.NotImplementedException(); }
	public void bonus(GameUnit unit) { throw new System.NotImplementedException(); }
}
