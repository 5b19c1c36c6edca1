using UnityEngine;
using System.Collections.Generic;

public class EvilGuiContainer : EvilGuiComponent
{
	public bool gatherMoves;
	public static EvilGuiContainer create(string name, float x, float y, float w, float h) { throw new System.NotImplementedException(); }
	public static EvilGuiContainer create(string name, float x, float y, float w, float h, EvilGuiComponent parentComponent, EvilGuiComponent.Align verticalAlign, EvilGuiComponent.Align horizontalAlign) { throw new System.NotImplementedException(); }
	public void setLayout(ContainerLayout layout, EvilGuiComponent.Align align) { throw new System.NotImplementedException(); }
	public void enableScrolling(bool enable) { throw new System.NotImplementedException(); }
	public void setClipArea(int x, int y, int w, int h) { throw new System.NotImplementedException(); }
	public enum ContainerLayout
	{
		HorizontalDistributed,
		VerticalStacked,
	}
}
