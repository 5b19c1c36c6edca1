using UnityEngine;
using System.Collections.Generic;

public class EvilGuiImage : EvilGuiComponent
{
	public static EvilGuiImage create(string name, Texture2D texture, float x, float y, float w, float h, EvilGuiComponent parentComponent, EvilGuiComponent.Align verticalAlign, EvilGuiComponent.Align horizontalAlign) { throw new System.NotImplementedException(); }
}
