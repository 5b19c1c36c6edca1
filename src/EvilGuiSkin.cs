// Stands in for a skin of the game's in-house GUI framework (EvilGui), missing from the first commit:
// a named look loaded by EvilGui from Resources/Gui/Skins.json; only its normal state exists.
using UnityEngine;
using System.Collections.Generic;

public class EvilGuiSkin
{
	public GuiState normal;
}
