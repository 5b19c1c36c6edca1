// The manager of the in-house GUI framework: the component registry by "Group.name", skins
// (Resources/Gui/Skins.json), the GUI camera, and each frame the pointer: hit test by zorder,
// clicks ("onMouseUp"), drags to scrolling containers, focus, and onInputUpdate for every
// component.
using UnityEngine;
using System.Collections.Generic;
using System.Text.Json;

public class EvilGui : MonoBehaviour
{
	static EvilGui self;
	public Dictionary<string, EvilGuiComponent> components = new Dictionary<string, EvilGuiComponent>();
	public Camera guiCamera;
	internal EvilGuiComponent focused;
	Dictionary<string, EvilGuiSkin> skins = new Dictionary<string, EvilGuiSkin>();
	EvilGuiComponent pressed;
	Vector3 last;
	int registered;

	public static EvilGui Self { get { return self; } }

	public static EvilGui instance()
	{
		return self;
	}

	void Awake()
	{
		self = this;
		guiCamera = new GameObject("GuiCamera").AddComponent<Camera>();
		guiCamera.orthographicSize = 100f;
		TextAsset data = (TextAsset)Resources.Load("Gui/Skins", typeof(TextAsset));
		JsonElement all = JsonDocument.Parse(data.text).RootElement;
		JsonElement generic = all.GetProperty("Generic");
		// A skin gives only what differs from Generic.
		foreach (JsonProperty p in all.EnumerateObject())
		{
			GuiState s = new GuiState();
			s.backGroundTexture = ResourceManager.loadTexture(read(p.Value, generic, "texture").GetString());
			s.backGroundColor = color(read(p.Value, generic, "color"));
			s.backGroundBorderSize = read(p.Value, generic, "border").GetInt32();
			s.textColor = color(read(p.Value, generic, "textColor"));
			JsonElement pad = read(p.Value, generic, "padding");
			s.textHorizontalPadding = pad[0].GetSingle();
			s.textVerticalPadding = pad[1].GetSingle();
			JsonElement align = read(p.Value, generic, "textAlign");
			s.textVerticalAlign = System.Enum.Parse<EvilGuiComponent.Align>(align[0].GetString());
			s.textHorizontalAlign = System.Enum.Parse<EvilGuiComponent.Align>(align[1].GetString());
			skins[p.Name] = new EvilGuiSkin { normal = s };
		}
	}

	static JsonElement read(JsonElement skin, JsonElement generic, string key)
	{
		JsonElement v;
		return skin.TryGetProperty(key, out v) ? v : generic.GetProperty(key);
	}

	static Color color(JsonElement c)
	{
		return new Color(c[0].GetSingle(), c[1].GetSingle(), c[2].GetSingle(), c[3].GetSingle());
	}

	public EvilGuiSkin getSkin(string skinName)
	{
		EvilGuiSkin s;
		if (skins.TryGetValue(skinName, out s))
			return s;
		Debug.LogError("EvilGui: no skin '" + skinName + "', using Generic");
		return skins[skinName] = skins["Generic"];
	}

	// A full name is unique: a newer component replaces (and destroys) a live one of the same name.
	internal void add(EvilGuiComponent c)
	{
		EvilGuiComponent old;
		if (components.TryGetValue(c.name, out old) && old != null && !ReferenceEquals(old, c))
			remove(old);
		c.order = ++registered;
		components[c.name] = c;
	}

	public void destroyGui(string groupName)
	{
		foreach (KeyValuePair<string, EvilGuiComponent> kv in new List<KeyValuePair<string, EvilGuiComponent>>(components))
			if (kv.Key.StartsWith(groupName + ".") && components.ContainsKey(kv.Key))
				remove(kv.Value);
	}

	public void destroyGuiComponent(string groupName, string componentName)
	{
		EvilGuiComponent c;
		if (components.TryGetValue(componentName.StartsWith(groupName + ".") ? componentName : groupName + "." + componentName, out c))
			remove(c);
	}

	// Children go with their parent, whatever their group.
	void remove(EvilGuiComponent c)
	{
		foreach (EvilGuiComponent ch in c.children.ToArray())
			remove(ch);
		if (c.parent != null)
			c.parent.children.Remove(c);
		EvilGuiComponent r;
		if (components.TryGetValue(c.name, out r) && ReferenceEquals(r, c))
			components.Remove(c.name);
		Destroy(c.gameObject);
	}

	public T getComponent<T>(string componentName)
	{
		foreach (KeyValuePair<string, EvilGuiComponent> kv in components)
			if (kv.Value is T t && kv.Value != null && (kv.Key == componentName || kv.Key.Substring(kv.Key.IndexOf('.') + 1) == componentName))
				return t;
		return default(T);
	}

	void Update()
	{
		foreach (string k in new List<string>(components.Keys))
			if (components[k] == null)
				components.Remove(k);
		Vector3 m = Input.mousePosition;
		Vector3 p = new Vector3(m.x, Screen.height - m.y, 0);
		if (Input.GetMouseButtonDown(0))
		{
			pressed = hit(p, false);
			if (focused != pressed)
				setFocus(null);
		}
		else if (Input.GetMouseButton(0) && p != last)
		{
			EvilGuiContainer c = hit(p, true) as EvilGuiContainer;
			if (c != null)
				c.scroll(Mathf.RoundToInt(p.y - last.y));
		}
		last = p;
		if (Input.GetMouseButtonUp(0))
		{
			EvilGuiComponent u = hit(p, false);
			if (pressed != null && u != null && (u == pressed || u == pressed.masterComponent || u.masterComponent == pressed))
				click(pressed, p);
			pressed = null;
		}
		foreach (EvilGuiComponent c in new List<EvilGuiComponent>(components.Values))
			if (c != null)
				c.onInputUpdate();
	}

	// The click focuses its component; "onMouseUp" goes to the nearest one up the parents that
	// listens (a button's caption passes it to the button).
	void click(EvilGuiComponent target, Vector3 p)
	{
		if (focused != target)
			setFocus(target);
		EvilGuiComponent c = target;
		while (c != null && !c.events.ContainsKey("onMouseUp"))
			c = c.parent;
		if (c != null)
			c.dispatchEvent("onMouseUp", p, c);
	}

	internal void setFocus(EvilGuiComponent c)
	{
		EvilGuiComponent old = focused;
		focused = c;
		if (old != null)
			old.focus(false);
		if (c != null)
			c.focus(true);
	}

	// Topmost visible component under p: highest zorder summed down from the top-level parent, then
	// the deepest, then the newest. Clicks pass through components that do not gather them, unless
	// another component names that one as its master; moves go only to containers that gather them.
	EvilGuiComponent hit(Vector3 p, bool moves)
	{
		EvilGuiComponent best = null;
		long bestKey = long.MinValue;
		foreach (EvilGuiComponent c in components.Values)
		{
			if (c == null || c.alpha <= 0f || !c.gameObject.activeInHierarchy || p.x < c.rx || p.y < c.ry || p.x >= c.rx + c.rw || p.y >= c.ry + c.rh)
				continue;
			EvilGuiComponent t = c;
			if (moves)
			{
				EvilGuiContainer ec = c as EvilGuiContainer;
				if (ec == null || !ec.gatherMoves)
					continue;
			}
			else if (!c.gatherClicks)
			{
				t = null;
				foreach (EvilGuiComponent o in components.Values)
					if (o != null && o.masterComponent == c && o.gatherClicks)
						t = o;
				if (t == null)
					continue;
			}
			long z = 0, depth = 0;
			for (EvilGuiComponent a = c; a != null; a = a.parent, depth++)
				z += a.zorder;
			long key = (z << 40) + (depth << 24) + c.order;
			if (key > bestKey)
			{
				bestKey = key;
				best = t;
			}
		}
		return best;
	}
}
