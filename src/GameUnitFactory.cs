using UnityEngine;
using System.Collections.Generic;

public static class GameUnitFactory
{
	public static GameUnit instantiateGameUnit(string gameUnitID) { throw new System.NotImplementedException(); }
	public static void freeGameUnit(GameUnit unit) { throw new System.NotImplementedException(); }
}
