// A skin of the in-house GUI framework: a named look loaded by EvilGui from
// Resources/Gui/Skins.json; only its normal state exists.

public class EvilGuiSkin
{
	public GuiState normal;
}
