// The text component of the in-house GUI framework: one line of text whose pixel size follows the
// text and the font size (a glyph is taken as 0.6 of the font's pixel height). It keeps a TextMesh
// in step; nothing is drawn.
using UnityEngine;

public class EvilGuiLabel : EvilGuiComponent
{
	public string text;
	// Pixels, or in Relative coordinates a fraction of the parent's (or screen's) height; unset: 24 px.
	float fontSize = -1f;
	TextMesh textMesh;

	public static EvilGuiLabel create(string name, string text, float x, float y)
	{
		return create(name, text, x, y, null, Align.Top, Align.Left);
	}

	public static EvilGuiLabel create(string name, string text, float x, float y, EvilGuiComponent parentComponent)
	{
		return create(name, text, x, y, parentComponent, Align.Top, Align.Left);
	}

	public static EvilGuiLabel create(string name, string text, float x, float y, EvilGuiComponent parentComponent, EvilGuiComponent.Align verticalAlign, EvilGuiComponent.Align horizontalAlign)
	{
		GameObject thegui = new GameObject();
		thegui.AddComponent<MeshRenderer>();
		EvilGuiLabel script = thegui.AddComponent<EvilGuiLabel>();
		script.textMesh = thegui.AddComponent<TextMesh>();
		script.setName(name);
		script.text = text;
		script.InitGui(x, y, 0, 0, verticalAlign, horizontalAlign);
		script.attachTransform = script.transform;
		script.register(parentComponent);
		return script;
	}

	public void setText(string text)
	{
		this.text = text;
		refresh();
	}

	public void setFontSize(float size)
	{
		fontSize = size;
		refresh();
	}

	public void setAlignment(EvilGuiComponent.Align verticalAlign, EvilGuiComponent.Align horizontalAlign)
	{
		this.verticalAlign = verticalAlign;
		this.horizontalAlign = horizontalAlign;
		refresh();
	}

	public Easing slideInOut(Vector2 from, Vector2 to, float time, EasingType type)
	{
		return tween(from, to, time, type, false);
	}

	public override void onSkinChange(string skinName)
	{
		setColor(actualState.textColor);
	}

	public override void setColor(Color _color)
	{
		base.setColor(_color);
		if (textMesh != null)
			textMesh.color = _color;
	}

	protected override void measure(float sx, float sy)
	{
		float px = fontSize < 0 ? 24f : fontSize * sy;
		rh = Mathf.RoundToInt(px);
		rw = Mathf.RoundToInt(0.6f * px * (text == null ? 0 : text.Length));
		if (textMesh != null)
		{
			textMesh.text = text;
			textMesh.fontSize = rh;
		}
	}
}
