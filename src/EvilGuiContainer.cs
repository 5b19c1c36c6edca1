// The container of the in-house GUI framework: lays its children out (stacked or spread), scrolls
// them when dragged, and hides (deactivates) those wholly outside its clip area.
using UnityEngine;

public class EvilGuiContainer : EvilGuiComponent
{
	public bool gatherMoves;
	bool hasLayout, scrolling, clipping;
	ContainerLayout layout;
	Align layoutAlign;
	int scrollY, content, clipX, clipY, clipW, clipH;

	public static EvilGuiContainer create(string name, float x, float y, float w, float h)
	{
		return create(name, x, y, w, h, null, Align.Top, Align.Left);
	}

	// A container only groups: it lets clicks through unless told to gather them.
	public static EvilGuiContainer create(string name, float x, float y, float w, float h, EvilGuiComponent parentComponent, EvilGuiComponent.Align verticalAlign, EvilGuiComponent.Align horizontalAlign)
	{
		GameObject thegui = new GameObject();
		EvilGuiContainer script = thegui.AddComponent<EvilGuiContainer>();
		script.setName(name);
		script.InitGui(x, y, w, h, verticalAlign, horizontalAlign);
		script.gatherClicks = false;
		script.attachTransform = script.transform;
		script.register(parentComponent);
		return script;
	}

	public void setLayout(ContainerLayout layout, EvilGuiComponent.Align align)
	{
		hasLayout = true;
		this.layout = layout;
		layoutAlign = align;
		refresh();
	}

	public void enableScrolling(bool enable)
	{
		scrolling = gatherMoves = enable;
	}

	public void setClipArea(int x, int y, int w, int h)
	{
		clipping = true;
		clipX = x;
		clipY = y;
		clipW = w;
		clipH = h;
		refresh();
	}

	// A drag of dy pixels moves the content with the pointer, within its extent.
	internal void scroll(int dy)
	{
		if (!scrolling)
			return;
		scrollY = Mathf.Clamp(scrollY + dy, Mathf.Min(0, rh - content), 0);
		refresh();
	}

	// VerticalStacked: children one under the other from the top (Middle/Bottom: the stack centred or
	// ending at the bottom). HorizontalDistributed: children spread with equal gaps across the width.
	public override void recalcSizeAndPos()
	{
		base.recalcSizeAndPos();
		if (!hasLayout)
			return;
		bool vertical = layout == ContainerLayout.VerticalStacked;
		content = 0;
		foreach (EvilGuiComponent c in children)
		{
			c.offX = c.offY = 0;
			c.recalcSizeAndPos();
			content += vertical ? c.rh : c.rw;
		}
		float gap = (rw - content) / (children.Count + 1f);
		float at = gap;
		if (vertical)
			at = scrollY + (layoutAlign == Align.Middle ? (rh - content) / 2f : layoutAlign == Align.Bottom ? rh - content : 0);
		foreach (EvilGuiComponent c in children)
		{
			if (vertical)
			{
				c.offY = Mathf.RoundToInt(at);
				at += c.rh;
			}
			else
			{
				c.offX = Mathf.RoundToInt(at);
				at += c.rw + gap;
			}
			c.recalcSizeAndPos();
			if (clipping)
				c.gameObject.SetActive(c.rx < rx + clipX + clipW && c.rx + c.rw > rx + clipX && c.ry < ry + clipY + clipH && c.ry + c.rh > ry + clipY);
		}
	}

	public enum ContainerLayout
	{
		HorizontalDistributed,
		VerticalStacked,
	}
}
