// The base component of the in-house GUI framework: layout of a pixel rect (rx, ry, rw, rh,
// top-left origin) from x, y, w, h in pixels or Relative fractions of the parent (or screen) and an
// alignment, skins, opacity, events, focus, and the appear/disappear/slide/size animations. Nothing
// is drawn; the state is what counts.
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
	public bool gatherClicks = true;	// components take clicks unless told not to (containers start off)
	public Align verticalAlign;
	public Align horizontalAlign;
	public Transform attachTransform;
	public EvilGuiComponent masterComponent;
	public EvilGui evilgui;
	public Camera guiCamera;
	public bool hasfocus;
	public EvilGuiSkin skin;
	public GuiState actualState;
	public float alpha = 1f;

	internal EvilGuiComponent parent;
	internal List<EvilGuiComponent> children = new List<EvilGuiComponent>();
	internal Dictionary<string, EvilGuiEvent> events = new Dictionary<string, EvilGuiEvent>();
	// Pixel offsets given by a container's layout and scrolling; registration order breaks zorder ties.
	internal int offX, offY, order;
	protected CoordsType coords;
	Color color = Color.white;

	protected void Awake()
	{
		evilgui = EvilGui.Self;
		guiCamera = evilgui.guiCamera;
		skin = evilgui.getSkin("Generic");
		actualState = skin.normal;
	}

	public void setName(string name)
	{
		this.name = name;
	}

	public void setSkin(string skinName)
	{
		skin = evilgui.getSkin(skinName);
		actualState = skin.normal;
		onSkinChange(skinName);
	}

	public void InitGui(float x, float y, float w, float h, Align verticalAlign, Align horizontalAlign)
	{
		this.x = x;
		this.y = y;
		this.w = w;
		this.h = h;
		this.verticalAlign = verticalAlign;
		this.horizontalAlign = horizontalAlign;
	}

	public void register(EvilGuiComponent parentComponent)
	{
		parent = parentComponent;
		if (parent != null)
			parent.children.Add(this);
		evilgui.add(this);
		recalcSizeAndPos();
	}

	public void refresh()
	{
		recalcSizeAndPos();
		onComponentChange();
	}

	public void Update()
	{
		int ox = rx, oy = ry, ow = rw, oh = rh;
		recalcSizeAndPos();
		if (ox != rx || oy != ry || ow != rw || oh != rh)
			onComponentChange();
	}

	public virtual void recalcSizeAndPos()
	{
		float px = 0, py = 0, pw = Screen.width, ph = Screen.height;
		if (parent != null)
		{
			px = parent.rx;
			py = parent.ry;
			pw = parent.rw;
			ph = parent.rh;
		}
		bool rel = coords == CoordsType.Relative;
		measure(rel ? pw : 1f, rel ? ph : 1f);
		rx = place(horizontalAlign, px, pw, rw, rel ? x * pw : x) + offX;
		ry = place(verticalAlign, py, ph, rh, rel ? y * ph : y) + offY;
		if (attachTransform != null)
			attachTransform.position = Map2D(rx, ry);
	}

	// Sets rw, rh from w, h scaled to pixels; labels and images measure themselves.
	protected virtual void measure(float sx, float sy)
	{
		rw = Mathf.RoundToInt(w * sx);
		rh = Mathf.RoundToInt(h * sy);
	}

	// Left/Top count the offset from the near edge, Right/Bottom inward from the far edge (a negative
	// offset pushes past it), Middle from the centre.
	static int place(Align a, float p, float size, int r, float o)
	{
		if (a == Align.Middle)
			return Mathf.RoundToInt(p + (size - r) / 2f + o);
		if (a == Align.Right || a == Align.Bottom)
			return Mathf.RoundToInt(p + size - r - o);
		return Mathf.RoundToInt(p + o);
	}

	// GUI pixels to GUI camera units (orthographic size 100: the screen height is 200 units).
	public Vector3 Map2D(int x, int y)
	{
		float k = 200f / Screen.height;
		return new Vector3(x * k, 0, y * k);
	}

	public void dispatchEvent(string eventName, Vector3 pos, EvilGuiComponent source)
	{
		EvilGuiEvent d;
		if (events.TryGetValue(eventName, out d) && d != null)
			d(pos, source);
	}

	public void registerDelegate(string eventName, EvilGuiEvent callback)
	{
		EvilGuiEvent d;
		events.TryGetValue(eventName, out d);
		events[eventName] = d + callback;
	}

	public void unfocus(EvilGuiComponent component)
	{
		if (evilgui.focused == this || evilgui.focused == component)
			evilgui.setFocus(null);
	}

	internal void focus(bool on)
	{
		hasfocus = on;
		if (on)
			_onFocus();
		else
			_onLostFocus();
	}

	public void setCoordsType(CoordsType coordsType)
	{
		coords = coordsType;
		recalcSizeAndPos();
	}

	// Opacity is shared down the tree: children fade with their parent.
	public void setAlpha(float alpha)
	{
		this.alpha = alpha;
		foreach (EvilGuiComponent c in children)
			c.setAlpha(alpha);
	}

	public Easing appear(float time)
	{
		setAlpha(0f);
		return Easing.easeFloat(0f, 1f, time, EasingType.Linear).setOnEasingProgressFloat(delegate(Easing e, float v) { setAlpha(v); });
	}

	public Easing appear(float time, float delay)
	{
		return appear(time).setDelay(delay);
	}

	public Easing disappear(float time)
	{
		return Easing.easeFloat(1f, 0f, time, EasingType.Linear).setOnEasingProgressFloat(delegate(Easing e, float v) { setAlpha(v); });
	}

	public Easing disappear(float time, float delay)
	{
		return disappear(time).setDelay(delay);
	}

	public Easing slideFrom(Vector2 from, float time, EasingType type)
	{
		return tween(from, new Vector2(x, y), time, type, false);
	}

	public Easing slideFrom(Vector2 from, float time, float delay, EasingType type)
	{
		return slideFrom(from, time, type).setDelay(delay);
	}

	public void slideTo(Vector2 to, float time, float delay, EasingType type)
	{
		tween(null, to, time, type, false).setDelay(delay);
	}

	public Easing sizeTo(Vector2 size, float time, EasingType type)
	{
		return tween(null, size, time, type, true);
	}

	// Moves (x, y) or sizes (w, h) from a to b; a null start is read when the easing first runs,
	// since sequences create their easings long before playing them.
	protected Easing tween(Vector2? a, Vector2 b, float time, EasingType type, bool size)
	{
		return Easing.easeFloat(0f, 1f, time, type).setOnEasingProgressFloat(delegate(Easing e, float v)
		{
			if (a == null)
				a = size ? new Vector2(w, h) : new Vector2(x, y);
			Vector2 p = a.Value + (b - a.Value) * v;
			if (size)
			{
				w = p.x;
				h = p.y;
			}
			else
			{
				x = p.x;
				y = p.y;
			}
		});
	}

	public virtual void onStateChange(GuiState state)
	{
	}

	public virtual void onSkinChange(string skinName)
	{
	}

	public virtual void onComponentChange()
	{
	}

	public virtual void setColor(Color _color)
	{
		color = _color;
	}

	public virtual Color getColor()
	{
		return color;
	}

	public virtual void onInputUpdate()
	{
	}

	protected virtual void _onFocus()
	{
	}

	protected virtual void _onLostFocus()
	{
	}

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
		Absolute,
		Relative,
	}

	public delegate void EvilGuiEvent(Vector3 pos, EvilGuiComponent sender);
}
