// The tutorial page step of SequenceManager: begin() shows a page (an image and its caption) in the
// given GUI group; a tap on it removes it and isDone() turns true.

public class SequenceState_ShowImage
{
	string guiGroup, texturePath, text;
	bool done;

	public SequenceState_ShowImage(string guiGroup, string texturePath, string text)
	{
		this.guiGroup = guiGroup;
		this.texturePath = texturePath;
		this.text = text;
	}

	// The page covers the screen above the tutorial's modal backdrop (zorder 50) and takes every tap.
	public void begin()
	{
		EvilGuiContainer page = EvilGuiContainer.create(guiGroup + ".page", 0f, 0f, 1f, 1f);
		page.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		page.zorder = 100;
		page.gatherClicks = true;
		EvilGuiImage image = EvilGuiImage.create(guiGroup + ".image", ResourceManager.loadTexture(texturePath), 0f, 0.08f, -1f, 0.6f, page, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
		image.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		EvilGuiLabel caption = EvilGuiLabel.create(guiGroup + ".caption", text, 0f, 0.12f, page, EvilGuiComponent.Align.Bottom, EvilGuiComponent.Align.Middle);
		caption.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		caption.setSkin("GAME_MenuButton");
		caption.setFontSize(0.05f);
		page.registerDelegate("onMouseUp", delegate
		{
			done = true;
			EvilGui.Self.destroyGuiComponent(guiGroup, page.name);
		});
	}

	public bool isDone()
	{
		return done;
	}
}
