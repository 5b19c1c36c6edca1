using UnityEngine;
using System.Collections.Generic;

public class EvilGuiComponent : MonoBehaviour
{
	public float x;
	public float y;
	public float w;
	public float h;
	public int rx;
	public int ry;
	public int rw;
	public int rh;
	public int zorder;
	public bool gatherClicks;
	public Align verticalAlign;
	public Align horizontalAlign;
	public Transform attachTransform;
	public EvilGuiComponent masterComponent;
	public EvilGui evilgui;
	public Camera guiCamera;
	public bool hasfocus;
	public EvilGuiSkin skin;
	public GuiState actualState;
	public void setName(string name) { throw new System.NotImplementedException(); }
	public void setSkin(string skinName) { throw new System.NotImplementedException(); }
	public void InitGui(float x, float y, float w, float h, Align verticalAlign, Align horizontalAlign) { throw new System.NotImplementedException(); }
	public void register(EvilGuiComponent parentComponent) { throw new System.NotImplementedException(); }
	public void refresh() { throw new System.NotImplementedException(); }
	public void Update() { throw new System.NotImplementedException(); }
	public void recalcSizeAndPos() { throw new System.NotImplementedException(); }
	public Vector3 Map2D(int x, int y) { throw new System.NotImplementedException(); }
	public void dispatchEvent(string eventName, Vector3 pos, EvilGuiComponent source) { throw new System.NotImplementedException(); }
	public void registerDelegate(string eventName, EvilGuiEvent callback) { throw new System.NotImplementedException(); }
	public void unfocus(EvilGuiComponent component) { throw new System.NotImplementedException(); }
	public void setCoordsType(CoordsType coordsType) { throw new System.NotImplementedException(); }
	public void setAlpha(float alpha) { throw new System.NotImplementedException(); }
	public Easing appear(float time) { throw new System.NotImplementedException(); }
	public Easing appear(float time, float delay) { throw new System.NotImplementedException(); }
	public Easing disappear(float time) { throw new System.NotImplementedException(); }
	public Easing disappear(float time, float delay) { throw new System.NotImplementedException(); }
	public Easing slideFrom(Vector2 from, float time, EasingType type) { throw new System.NotImplementedException(); }
	public Easing slideFrom(Vector2 from, float time, float delay, EasingType type) { throw new System.NotImplementedException(); }
	public void slideTo(Vector2 to, float time, float delay, EasingType type) { throw new System.NotImplementedException(); }
	public Easing sizeTo(Vector2 size, float time, EasingType type) { throw new System.NotImplementedException(); }
	public virtual void onStateChange(GuiState state) { throw new System.NotImplementedException(); }
	public virtual void onSkinChange(string skinName) { throw new System.NotImplementedException(); }
	public virtual void onComponentChange() { throw new System.NotImplementedException(); }
	public virtual void setColor(Color _color) { throw new System.NotImplementedException(); }
	public virtual Color getColor() { throw new System.NotImplementedException(); }
	public virtual void onInputUpdate() { throw new System.NotImplementedException(); }
	protected virtual void _onFocus() { throw new System.NotImplementedException(); }
	protected virtual void _onLostFocus() { throw new System.NotImplementedException(); }
	public enum Align
	{
		Top,
		Left,
		Middle,
		Bottom,
		Right,
	}
	public enum CoordsType
	{
		Relative,
	}
		public delegate void EvilGuiEvent(Vector3 pos, EvilGuiComponent sender);
}
