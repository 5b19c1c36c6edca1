using UnityEngine;

/// <summary>
/// A game unit made by GameUnitFactory: its object, its id in Units.json and its logic.
/// </summary>
public class GameUnit
{
	public GameObject gameObject;
	public string gameUnitID;
	public RPGUnit rpgUnit;
}
