using UnityEngine;
using System.Collections.Generic;

public class GameMenuButton
{
	public GameMenuButton(string label, EvilGuiComponent.EvilGuiEvent callback) { throw new System.NotImplementedException(); }
}
