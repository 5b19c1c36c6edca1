using UnityEngine;
using System.Collections.Generic;

public class GameUnit
{
	public GameObject gameObject;
	public string gameUnitID;
	public RPGUnit rpgUnit;
}
