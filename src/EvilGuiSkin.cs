using UnityEngine;
using System.Collections.Generic;

public class EvilGuiSkin
{
	public GuiState normal;
}
