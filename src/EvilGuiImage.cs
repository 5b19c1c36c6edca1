// The image component of the in-house GUI framework: a texture in a rect; a width or height of -1
// follows the texture's aspect.
using UnityEngine;

public class EvilGuiImage : EvilGuiComponent
{
	Texture2D texture;

	public static EvilGuiImage create(string name, Texture2D texture, float x, float y, float w, float h, EvilGuiComponent parentComponent, EvilGuiComponent.Align verticalAlign, EvilGuiComponent.Align horizontalAlign)
	{
		GameObject thegui = new GameObject();
		EvilGuiImage script = thegui.AddComponent<EvilGuiImage>();
		script.setName(name);
		script.texture = texture;
		script.InitGui(x, y, w, h, verticalAlign, horizontalAlign);
		script.attachTransform = script.transform;
		script.register(parentComponent);
		return script;
	}

	protected override void measure(float sx, float sy)
	{
		base.measure(sx, sy);
		float aspect = texture == null ? 1f : texture.width / (float)texture.height;
		if (w < 0)
			rw = Mathf.RoundToInt(rh * aspect);
		if (h < 0)
			rh = Mathf.RoundToInt(rw / aspect);
	}
}
