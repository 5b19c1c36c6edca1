/*
 * Builds reusable GUI pieces on the EvilGui toolkit and keeps a simple in-memory store.
 * GuiHelper's static methods create components with relative coordinates and named groups: timed
 * sliding messages that remove themselves, left or right dialog boxes returned as a Dialog, and a
 * screen-wide modal window that destroyModal removes. InGameStore tracks stock per store ID and
 * hands out at most what it holds.
 */
using UnityEngine;

public class InGameStoreObject
{
	public string 		storeID;
	public string 		factoryID;
	public float 		cost;
	public int 			quantity;
	
	public InGameStoreObject(string _storeID, string _factoryID, float _cost, int _quantity)
	{
		storeID = _storeID;
		factoryID = _factoryID;
		cost = _cost;
		quantity = _quantity;
	}
}

public class InGameStore
{
	public System.Collections.Generic.Dictionary<string, InGameStoreObject> storeObjects;
	public string 			storeName;
	
	
	public InGameStore(string name)
	{
		storeObjects = new System.Collections.Generic.Dictionary<string, InGameStoreObject>();
		storeName = name;
	}
	
	
	/// <summary>
	/// Restocking a known ID overwrites its cost and adds the quantity; the first factoryID is
	/// kept.
	/// </summary>
	public void addObject(string storeID, string factoryID, float cost, int quantity)
	{
		if (storeObjects.ContainsKey(storeID))
		{
			storeObjects[storeID].cost = cost;
			storeObjects[storeID].quantity += quantity;
			return;
		}
		Debug.Log("Adding Object " + storeID);
		storeObjects[storeID] = new InGameStoreObject(storeID, factoryID, cost, quantity);
	}
	
	/// <summary>
	/// Hands out at most what is left and returns the amount given: stock 3 with a request of 5
	/// returns 3 and leaves 0; an unknown ID returns 0.
	/// </summary>
	public int getObject(string storeID, int quantity)
	{
		if (!storeObjects.ContainsKey(storeID))
		return 0;
		InGameStoreObject o = storeObjects[storeID];
		int amt = Mathf.Min(o.quantity, quantity);
		o.quantity-=amt;
		return amt;
	}
}
/// <summary>
/// Groups the three components a dialog box creates so callers can reach them later; the image is
/// not parented to the panel.
/// </summary>
public class Dialog
{
	public EvilGuiPanel backGround;
	public EvilGuiLabel dialog;
	public EvilGuiImage character;
}
public class GuiHelper {
	
	/// <summary>
	/// Shows a top-centred label that slides in, stays, then fades and slides out, destroying
	/// itself when the fade ends; it returns the slide-out easing. Example: menuAppearTime 0.9 and
	/// stayTime 2 give a 0.3 s slide-in, a 0.3 s fade starting 2.3 s in, and a 0.225 s slide-out.
	/// </summary>
	public static Easing message(string message, float stayTime)
	{
		// The random suffix keeps the names of several messages apart.
		EvilGuiLabel lb = 	
			EvilGuiLabel.create("Message.msg_" + Random.Range(0, 10000), message, 0, 0.07f);
		
			lb.setCoordsType(EvilGuiComponent.CoordsType.Relative);
			lb.setSkin("GAME_Message_Text");
			lb.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
			lb.Update();
			lb.appear(GameOptions.Self.menuAppearTime);
			// Raised by 2000, above the 1000 a modal window's background adds.
			lb.zorder +=2000;
			Easing e = 
				lb.slideFrom(new Vector2(GameOptions.Self.menuAppearXDistance, lb.y), GameOptions.Self.menuAppearTime / 3f, EasingType.OutCubic);
		
			lb.disappear(GameOptions.Self.menuAppearTime / 3f).setOnEasingComplete
				(delegate {
					EvilGui.Self.destroyGuiComponent("Message", lb.name);
				}) .setDelay(GameOptions.Self.menuAppearTime / 3f +  stayTime);
		
			Easing e3 = lb.slideInOut(new Vector2(0, lb.y), 
	  		new Vector2(-GameOptions.Self.menuAppearXDistance, lb.y), GameOptions.Self.menuAppearTime / 4f, EasingType.InCubic).setDelay(stayTime);
				e.queueEasing(e3);
		
		return e3;

	}
	
	public static Dialog dialogBoxLeft(string text, string image, float x, float y)
	{
		// Panel, image and label share one random number in their names; the label is a child of
		// the panel, but the image is not.
		int rnd = Random.Range(0, 1000000);
		EvilGuiPanel bg = 
			EvilGuiPanel.create("DialogBox.P_"+  rnd, x, y, 0.7f, 0.25f, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
		
		bg.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		bg.setSkin("Dialog_Box");
		
		// The image sits at -0.05 and -0.11 from the panel's position, with the same top-left
		// alignment.
		EvilGuiImage img =
			EvilGuiImage.create("DialogBox.I_"+  rnd, 
				ResourceManager.loadTexture(image), 
			x - 0.05f, y - 0.11f, -1, 0.35f, null, 
			EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
		
		img.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		
		EvilGuiLabel label = EvilGuiLabel.create("DialogBox_L_"+  rnd, text, 0.3f, 0.06f, bg);
		label.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		label.setSkin("Dialog_Label");
		label.setAlignment(EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Left);
		label.setFontSize(0.2f);
		
		return new Dialog() { backGround = bg, character = img, dialog = label };
	}
	
	
	/// <summary>
	/// Mirror of dialogBoxLeft anchored top-right; here the label sits 0.03 into the panel instead
	/// of 0.3.
	/// </summary>
	public static Dialog dialogBoxRight(string text, string image, float x, float y)
	{
		int rnd = Random.Range(0, 1000000);
		EvilGuiPanel bg = 
			EvilGuiPanel.create("DialogBox.P_"+  rnd, x, y, 0.7f, 0.25f, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Right);
		
		bg.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		bg.setSkin("Dialog_Box");
		
		EvilGuiImage img =
			EvilGuiImage.create("DialogBox.I_"+  rnd, 
				ResourceManager.loadTexture(image), 
			x - 0.05f, y - 0.11f, -1, 0.35f, null, 
			EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Right);
		
		img.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		
		EvilGuiLabel label = EvilGuiLabel.create("DialogBox_L_"+  rnd, text, 0.03f, 0.06f, bg, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Left);
		label.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		label.setSkin("Dialog_Label");
		label.setAlignment(EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Left);
		label.setFontSize(0.2f);
		
		return new Dialog() { backGround = bg, character = img, dialog = label };
	}

	
	/// <summary>
	/// Builds a screen-wide container that gathers clicks and moves, holding a centred panel with a
	/// title, text and a bar of buttons. Names are fixed under Modal., so only one modal exists at
	/// a time, and destroyModal removes it. delegates[i] handles buttons[i], so delegates needs at
	/// least as many entries as buttons.
	/// </summary>
	public static void modalWindow(string title, string text, string[] buttons, EvilGuiComponent.EvilGuiEvent[] delegates)
	{
		EvilGuiContainer bg = 
			EvilGuiContainer.create("Modal.bg",	0, 0, 1, 1);
		bg.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		
		bg.zorder += 1000;
		bg.gatherClicks = bg.gatherMoves = true;
		
		EvilGuiPanel ep = 
			EvilGuiPanel.create("Modal.panel", 0, 0, 0.5f, 0.5f, bg, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle);
		ep.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		ep.setSkin("Dialog_Box");
		ep.setColor(Color.white);

		EvilGuiLabel elTitle = 
			EvilGuiLabel.create("Modal.title", title, 0, 0.03f, ep, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
		elTitle.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		elTitle.setSkin("GAME_MenuButton");
		elTitle.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
		elTitle.setFontSize(0.08f);
		
		EvilGuiLabel elText = 
			EvilGuiLabel.create("Modal.text", text, 0.03f, 0.2f, ep);
		elText.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		elText.setSkin("Dialog_Label");
		elText.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
		elText.setFontSize(0.1f);
		
		EvilGuiImage img = 
			EvilGuiImage.create("Modal.imgBg", ResourceManager.loadTexture("Textures/Gui/bar_modal"), 
					0, -0.1f, 1.3f, -1, ep, EvilGuiComponent.Align.Bottom, EvilGuiComponent.Align.Middle);
		img.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		
		
		EvilGuiContainer egBt = 
			EvilGuiContainer.create("Modal.cnt", 0, 0, 0.6f, 1, img, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle);
		egBt.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		
		int i = 0;
		
		foreach(string b in buttons)
		{
			EvilGuiImage imgBt = 
				EvilGuiImage.create("Modal.imgbt" + i, ResourceManager.loadTexture("Textures/Gui/button_modal"), 
					0, 0, -1, 0.7f, egBt, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Left);
			imgBt.setCoordsType(EvilGuiComponent.CoordsType.Relative);

			EvilGuiLabel elBt = 
				EvilGuiLabel.create("Modal.label" + i, b, 0 , 0, imgBt, EvilGuiComponent.Align.Middle, EvilGuiComponent.Align.Middle);
			elBt.setCoordsType(EvilGuiComponent.CoordsType.Relative);
			elBt.setSkin("GAME_MenuButton");
			elBt.setFontSize(0.8f);

			
			imgBt.registerDelegate ("onMouseUp", delegates[i]);
			++i;
		}
		

		// Layout runs after all buttons exist, so they are spread across the bar together.
		egBt.setLayout(EvilGuiContainer.ContainerLayout.HorizontalDistributed, EvilGuiComponent.Align.Left);
	}
	
	public static void destroyModal()
	{
		EvilGui.Self.destroyGui("Modal");
	}
}
