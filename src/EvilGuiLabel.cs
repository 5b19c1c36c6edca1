using UnityEngine;
using System.Collections.Generic;

public class EvilGuiLabel : EvilGuiComponent
{
	public string text;
	public static EvilGuiLabel create(string name, string text, float x, float y) { throw new System.NotImplementedException(); }
	public static EvilGuiLabel create(string name, string text, float x, float y, EvilGuiComponent parentComponent) { throw new System.NotImplementedException(); }
	public static EvilGuiLabel create(string name, string text, float x, float y, EvilGuiComponent parentComponent, EvilGuiComponent.Align verticalAlign, EvilGuiComponent.Align horizontalAlign) { throw new System.NotImplementedException(); }
	public void setText(string text) { throw new System.NotImplementedException(); }
	public void setFontSize(float size) { throw new System.NotImplementedException(); }
	public void setAlignment(EvilGuiComponent.Align verticalAlign, EvilGuiComponent.Align horizontalAlign) { throw new System.NotImplementedException(); }
	public Easing slideInOut(Vector2 from, Vector2 to, float time, EasingType type) { throw new System.NotImplementedException(); }
}
