// A menu entry of the GUI helpers: a label and its click handler (may be null), drawn by
// SimpleGameMenu.

public class GameMenuButton
{
	internal string label;
	internal EvilGuiComponent.EvilGuiEvent callback;

	public GameMenuButton(string label, EvilGuiComponent.EvilGuiEvent callback)
	{
		this.label = label;
		this.callback = callback;
	}
}
