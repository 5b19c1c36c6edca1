// The simple menu of the GUI helpers: one label per GameMenuButton, named "<menu>.Button_0",
// "<menu>.Button_1".. in a column down the middle, each wired to its handler, sliding and fading in
// one after another and out again on clear().
using UnityEngine;
using System.Collections.Generic;

public class SimpleGameMenu
{
	string name;
	List<GameMenuButton> buttons;
	List<EvilGuiLabel> labels = new List<EvilGuiLabel>();

	public SimpleGameMenu(string name, List<GameMenuButton> buttons)
	{
		this.name = name;
		this.buttons = buttons;
	}

	// The column sits between the logo and the sponsor images, above them in zorder.
	public void draw()
	{
		GameOptions o = GameOptions.Self;
		for (int i = 0; i < buttons.Count; i++)
		{
			EvilGuiLabel lb = EvilGuiLabel.create(name + ".Button_" + i, buttons[i].label, 0f, 0.3f + 0.09f * i);
			lb.setCoordsType(EvilGuiComponent.CoordsType.Relative);
			lb.setSkin("GAME_MenuButton");
			lb.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
			lb.setFontSize(0.07f);
			lb.zorder = 10;
			if (buttons[i].callback != null)
				lb.registerDelegate("onMouseUp", buttons[i].callback);
			lb.appear(o.menuAppearTime, o.menuInterMenuDelay * i);
			lb.slideFrom(new Vector2(o.menuAppearXDistance, lb.y), o.menuAppearTime, o.menuInterMenuDelay * i, EasingType.OutCubic);
			labels.Add(lb);
		}
	}

	// Returns the last entry's easing, the one that ends last.
	public Easing clear()
	{
		GameOptions o = GameOptions.Self;
		Easing last = null;
		for (int i = 0; i < labels.Count; i++)
		{
			labels[i].slideTo(new Vector2(-o.menuAppearXDistance, labels[i].y), o.menuAppearTime, o.menuInterMenuDelay * i, EasingType.InCubic);
			last = labels[i].disappear(o.menuAppearTime, o.menuInterMenuDelay * i);
		}
		return last;
	}

	public void destroy()
	{
		EvilGui.Self.destroyGui(name);
		labels.Clear();
	}
}
