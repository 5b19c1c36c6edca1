using UnityEngine;
using System.Collections.Generic;

public class EvilGameManager
{
	public static EvilGameManager Self { get { throw new System.NotImplementedException(); } }
	public StateManager gameStates;
}
