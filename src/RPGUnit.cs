using UnityEngine;
using System.Collections.Generic;

public class RPGUnit
{
	public void pause() { throw new System.NotImplementedException(); }
	public void tearDown() { throw new System.NotImplementedException(); }
}
