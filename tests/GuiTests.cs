/*
 * Builds the game's GUI components on the live EvilGui after a MainMenu boot and checks what they
 * produce. It covers the nine-slice panel mesh and its tint, text focus and typing, the modal
 * window and the store's warning modal. It also checks relative layout, which component takes a
 * click, and the timing of SequenceManager steps. Components are looked up by their full
 * "Screen.name" key, while clicks go through GameHost by their short name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The game's GUI components and GuiHelper on the real EvilGui, and the GUI rules the menus rest on.
public class GuiTests : GameTest
{
	const float K = 200f / 480f;	// GUI pixels to mesh units

	/// <summary>
	/// Returns null when no component has that key, which the warning modal test relies on to show
	/// it has no second button.
	/// </summary>
	static EvilGuiComponent C(string name) { return EvilGui.Self.getComponent<EvilGuiComponent>(name); }

	[Fact]
	public void PanelBuildsANineSliceMeshAndTints()
	{
		Boot("MainMenu");
		EvilGuiPanel p = EvilGuiPanel.create("Test.p", 0, 0, 400, 240);
		p.setSkin("Dialog_Box");
		Mesh m = p.GetComponent<MeshFilter>().mesh;
		// 128 px texture, 32 px border: interior 336 x 176 px = 5.25 x 2.75 tiles of 64 px.
		Assert.Equal(16 + 8 * 6 + 8 * 3 + 4 * 6 * 3, m.vertices.Length);
		Assert.Equal(32 * K, m.vertices[1].x, 3);
		Assert.Equal(400 * K, m.vertices[3].x, 3);
		int last = 16 + 5 * 8;
		// The last top-edge tile covers only the 0.25 remainder. Its UV therefore spans a quarter
		// of the middle band: 0.25 + 0.5 * 0.25 = 0.375.
		Assert.Equal(0.25f * 64 * K, m.vertices[last + 1].x - m.vertices[last].x, 3);
		Assert.Equal(0.25f + 0.5f * 0.25f, m.uv[last + 1].x, 3);
		int tile = 16 + 8 * 6 + 8 * 3;
		// Interior tile UVs end where the right and bottom borders begin: 1 - 32 / 128 = 0.75.
		Assert.Equal(new Vector2(0.75f, 0.75f), m.uv[tile + 3]);
		Assert.Equal(new Color(1, 0.97f, 0.85f, 0.95f), p.getColor());
		p.setColor(Color.red);
		Assert.Equal(Color.red, p.renderer.material.GetColor("_Color"));
		Assert.Equal(Color.red, p.getColor());
		p.w = 200;
		// The mesh is rebuilt on the next frame. With 200 px the interior is 136 px, 2.125 tiles,
		// so 3 columns; the tint set by hand is kept.
		GameHost.Wait(0.1f);
		Assert.Equal(16 + 8 * 3 + 8 * 3 + 4 * 3 * 3, m.vertices.Length);
		Assert.Equal(Color.red, p.getColor());
		p.setSkin("ModalBG");
		// Changing the skin applies that skin's own tint and replaces the red.
		Assert.Equal(new Color(0, 0, 0, 0.75f), p.getColor());
	}

	[Fact]
	public void TextTakesFocusTypingKeysAndEnter()
	{
		Boot("MainMenu");
		EvilGuiText t = EvilGuiText.create("Form.name", "", 100, 400, 300, 50);
		t.maxChars = 5;
		List<string> fired = new List<string>();
		foreach (string e in new[] { "onPressEnter", "onUpArrow", "onDownArrow" })
			t.registerDelegate(e, (pos, s) => fired.Add(e));
		GameHost.Wait(0.1f);
		Click("name");
		Assert.True(t.hasfocus);
		GameHost.Type("abc");
		GameHost.Key("Backspace");
		Assert.Equal("ab", t.labelScript.text);
		GameHost.Key("UpArrow");
		GameHost.Key("DownArrow");
		// The cursor blinks every 500 ms: 15 frames.
		Material cursor = t.cursorScript.renderer.material;
		float a = cursor.color.a;
		int n = 0;
		// The first loop waits for a blink so that the second one counts a whole period from its
		// start. At 30 frames a second, 15 frames is 500 ms.
		while (cursor.color.a == a && n++ < 20)
			PlayerLoop.Step();
		for (n = 0, a = cursor.color.a; cursor.color.a == a && n < 20; n++)
			PlayerLoop.Step();
		Assert.Equal(15, n);
		GameHost.Type("cdefgh");
		// With maxChars 5, "ab" plus "cdefgh" is cut to "abcde".
		Assert.Equal("abcde", t.text);
		GameHost.Key("Return");
		Assert.False(t.hasfocus);
		Assert.Equal(new[] { "onUpArrow", "onDownArrow", "onPressEnter" }, fired);
		GameHost.Type("x");
		// Once Enter has dropped the focus, typed keys no longer reach the text.
		Assert.Equal("abcde", t.labelScript.text);
		// Focused again, the on-screen keyboard starts from the text it holds.
		Click("name");
		GameHost.Key("Backspace");
		Assert.Equal("abcd", t.text);
	}

	[Fact]
	public void ModalWindowHasATitleAndTakesEveryClick()
	{
		Boot("MainMenu");
		GameHost.Wait(1);
		EvilGuiWindow w = EvilGuiWindow.create("Win.w", "Uno", 200, 0, 400, 100, true);
		int clicks = 0;
		w.registerDelegate("onMouseUp", (p, s) => clicks++);
		GameHost.Wait(0.1f);
		Assert.Equal("Uno", w.titleScript.text);
		// The modal panel spans the whole 800 x 480 screen, so it lies over every menu button.
		Assert.Equal(new[] { 0, 0, 800, 480 }, new[] { w.panelModalScript.rx, w.panelModalScript.ry, w.panelModalScript.rw, w.panelModalScript.rh });
		Click("Button_1");
		Click("Win.w_title");
		GameHost.Wait(2);
		Assert.Equal(1, clicks);
		// Of the two taps, only one reaches the window's handler, and the menu button under the
		// modal never changes the state.
		Assert.Equal("MainMenu", GameHost.State());
		w.setTitle("Due");
		Assert.Contains("\"Due\"", GameHost.Gui());
	}

	[Fact]
	public void StoreWarningModalBlocksTheScreenUntilOk()
	{
		Boot("Store");
		Click("play");
		Assert.Equal("NEGOZIO", ((EvilGuiLabel)C("Modal.title")).text);
		Assert.Equal(CatalogManager.Self["STORE_WARNING"], ((EvilGuiLabel)C("Modal.text")).text);
		Assert.Equal("ok", ((EvilGuiLabel)C("Modal.label0")).text);
		Assert.Null(C("Modal.label1"));
		// While the warning is open, back is blocked, so the state stays Store.
		Click("back");
		GameHost.Wait(3);
		Assert.Equal("Store", GameHost.State());
		Click("label0");
		GameHost.Wait(0.1f);
		// Pressing ok removes every "Modal." component, and only then does back reach the main
		// menu.
		Assert.DoesNotContain(EvilGui.Self.components.Keys, k => k.StartsWith("Modal."));
		Click("back");
		GameHost.Wait(3);
		Assert.Equal("MainMenu", GameHost.State());
	}

	// Relative rects, alignment from each edge, label size from text and font, image aspect.
	[Fact]
	public void LayoutFollowsRelativeCoordsAndAlignment()
	{
		Boot("MainMenu");
		EvilGuiContainer box = EvilGuiContainer.create("L.box", 0.1f, 0.1f, 0.5f, 0.5f);
		box.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		EvilGuiImage img = EvilGuiImage.create("L.img", ResourceManager.loadTexture("Textures/Gui/button_modal"), 0.1f, 0.1f, -1, 0.5f, box, EvilGuiComponent.Align.Bottom, EvilGuiComponent.Align.Right);
		img.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		EvilGuiLabel lb = EvilGuiLabel.create("L.lb", "abcd", 0, 0, box, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle);
		lb.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		lb.setFontSize(0.1f);
		GameHost.Wait(0.1f);
		// The relative rect 0.1, 0.1, 0.5, 0.5 of the 800 x 480 screen gives 80, 48, 400, 240.
		Assert.Equal(new[] { 80, 48, 400, 240 }, new[] { box.rx, box.ry, box.rw, box.rh });
		// Height 0.5 of the box is 120 and width -1 becomes 240. Aligned bottom-right with offsets
		// of 0.1 * 400 and 0.1 * 240, x is 480 - 240 - 40 = 200 and y is 288 - 120 - 24 = 144.
		Assert.Equal(new[] { 480 - 240 - 40, 288 - 120 - 24, 240, 120 }, new[] { img.rx, img.ry, img.rw, img.rh });
		// Font size 0.1 of the box height gives 24 px, and "abcd" measures 58 px wide. Centred, x
		// is 80 + 171 = 251 and y is 48 + (240 - 24) / 2 = 156.
		Assert.Equal(new[] { 80 + (400 - 58) / 2, 48 + 108, 58, 24 }, new[] { lb.rx, lb.ry, lb.rw, lb.rh });
	}

	// The topmost gathering component by summed zorder takes the click; non-gathering ones pass it
	// down unless one names them master; a handler-less component passes it to its parent.
	[Fact]
	public void ClickGoesToTheTopGatheringComponent()
	{
		Boot("MainMenu");
		List<string> got = new List<string>();
		EvilGuiLabel Make(string n, int z, EvilGuiComponent parent, bool listen)
		{
			EvilGuiLabel l = EvilGuiLabel.create("H." + n, "XXXXXXXX", 0, 0, parent);
			l.zorder = z;
			if (listen)
				l.registerDelegate("onMouseUp", (p, s) => got.Add(n));
			return l;
		}
		EvilGuiLabel low = Make("low", 1, null, true), top = Make("top", 5, null, true);
		EvilGuiLabel child = Make("child", 0, Make("parent", 4, null, true), false);
		// This first tap goes to top, whose zorder of 5 is the highest.
		GameHost.Tap(10, 10);
		top.gatherClicks = false;
		// With top no longer gathering, child has the highest summed zorder (4 + 0). It has no
		// handler, so parent gets the tap.
		GameHost.Tap(10, 10);
		EvilGuiLabel slave = Make("slave", 0, null, true);
		slave.x = 500;
		slave.masterComponent = top;
		// The slave lies far from the tap, but naming top as its master hands it the tap that top
		// lets through.
		GameHost.Tap(10, 10);
		Assert.Equal(new[] { "top", "parent", "slave" }, got);
	}

	// A parallel step starts with the next one and the sequence waits for the longer; pauses,
	// actions and the end run in order; a paused sequence runs nothing more.
	[Fact]
	public void SequenceRunsStepsInOrder()
	{
		Boot("MainMenu");
		List<string> log = new List<string>();
		Dictionary<string, int> frame = new Dictionary<string, int>();
		void Mark(string s) { log.Add(s); frame[s] = Mathf.RoundToInt(Time.time * 30); }
		SequenceManager seq = new SequenceManager();
		Easing shortOne = Easing.easeFloat(0, 1, 0.2f, EasingType.Linear).setOnEasingComplete(() => Mark("short"));
		seq.queue(() => Mark("a"));
		// The true flag makes this ease parallel: the short ease starts with it, ends first at 0.2
		// s, and "b" waits for the 0.5 s one.
		seq.queue(Easing.easeFloat(0, 1, 0.5f, EasingType.Linear).setOnEasingComplete(() => Mark("long")), true);
		seq.queue(shortOne);
		seq.queue(() => Mark("b"));
		seq.queue(1f);
		seq.queue(() => Mark("c"));
		seq.queueEnd(() => Mark("end"));
		seq.play();
		SequenceManager stopped = new SequenceManager();
		stopped.queue(0.3f);
		stopped.queue(() => Mark("never"));
		stopped.play();
		GameHost.Wait(0.1f);
		// This pause comes at 0.1 s, before the 0.3 s wait ends, so "never" must stay out of the
		// log.
		stopped.pause();
		GameHost.Wait(3);
		Assert.Equal(new[] { "a", "short", "long", "b", "c", "end" }, log);
		// The one-second pause at 30 frames a second puts "c" about 30 frames after "b".
		Assert.InRange(frame["c"] - frame["b"], 29, 31);
	}
}
