// A skin state of the in-house GUI framework: background (nine-slice texture, material, tint,
// border) and text settings. A null material leaves the renderer's own.
using UnityEngine;

public class GuiState
{
	public Texture2D backGroundTexture;
	public Material backGroundMaterial;
	public Color backGroundColor;
	public int backGroundBorderSize;
	public Color textColor;
	public float textHorizontalPadding;
	public float textVerticalPadding;
	public EvilGuiComponent.Align textVerticalAlign;
	public EvilGuiComponent.Align textHorizontalAlign;
}
