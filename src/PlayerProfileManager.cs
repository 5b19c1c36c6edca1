using UnityEngine;
using System.Collections.Generic;

public class PlayerProfileManager
{
	public static PlayerProfileManager Self { get { throw new System.NotImplementedException(); } }
	public static PlayerProfile currentPlayer;
	public void saveCurrentPlayerProfile() { throw new System.NotImplementedException(); }
}
