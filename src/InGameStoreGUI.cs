// The store screen of the GUI helpers: the stock of a store from Resources/Stores.json in an
// InGameStore, the player's Money, one row per item (a tap buys it into the profile's "Weapons"
// inventory) and the Play and Back entries wired to the given handlers.
using UnityEngine;
using System.Collections.Generic;
using System.Text.Json;

public class InGameStoreGUI
{
	InGameStore store;
	string guiGroup;
	EvilGuiComponent.EvilGuiEvent next, back;
	EvilGuiLabel money;
	Dictionary<string, EvilGuiLabel> rows = new Dictionary<string, EvilGuiLabel>();

	// The third argument is always null in the game and is not used.
	public InGameStoreGUI(string storeName, string guiGroup, object arg3, EvilGuiComponent.EvilGuiEvent next, EvilGuiComponent.EvilGuiEvent back)
	{
		this.guiGroup = guiGroup;
		this.next = next;
		this.back = back;
		store = new InGameStore(storeName);
		TextAsset data = (TextAsset)Resources.Load("Stores", typeof(TextAsset));
		foreach (JsonElement o in JsonDocument.Parse(data.text).RootElement.GetProperty(storeName).EnumerateArray())
			store.addObject(o.GetProperty("id").GetString(), o.GetProperty("factory").GetString(), o.GetProperty("cost").GetSingle(), o.GetProperty("quantity").GetInt32());
		// What the player owns is already out of the stock.
		foreach (string item in PlayerProfileManager.currentPlayer.inventory["Weapons"].items)
			store.getObject(item, 1);
	}

	public void drawGui()
	{
		label("title", "NEGOZIO", 0f, 0.04f, 0.08f, "GAME_GameOver_Text", null);
		money = label("money", "", 0f, 0.15f, 0.06f, "GAME_GameOver_Text", null);
		float y = 0.27f;
		foreach (string id in store.storeObjects.Keys)
		{
			string item = id;
			rows[id] = label("item_" + id, "", 0f, y, 0.06f, "GAME_MenuButton", delegate { buy(item); });
			y += 0.1f;
		}
		label("play", CatalogManager.Self["MENU_START"], 0.1f, 0.06f, 0.07f, "GAME_MenuButton", next).setAlignment(EvilGuiComponent.Align.Bottom, EvilGuiComponent.Align.Right);
		label("back", CatalogManager.Self["MENU_BACK"], 0.1f, 0.06f, 0.07f, "GAME_MenuButton", back).setAlignment(EvilGuiComponent.Align.Bottom, EvilGuiComponent.Align.Left);
		show();
	}

	// Components are removed at once either way.
	public void destroyGUI(bool immediate)
	{
		EvilGui.Self.destroyGui(guiGroup);
	}

	EvilGuiLabel label(string name, string text, float x, float y, float size, string skinName, EvilGuiComponent.EvilGuiEvent callback)
	{
		EvilGuiLabel lb = EvilGuiLabel.create(guiGroup + "." + name, text, x, y);
		lb.setCoordsType(EvilGuiComponent.CoordsType.Relative);
		lb.setSkin(skinName);
		lb.setAlignment(EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Middle);
		lb.setFontSize(size);
		if (callback != null)
			lb.registerDelegate("onMouseUp", callback);
		return lb;
	}

	void show()
	{
		money.setText(CatalogManager.Self["GAMEOVER_MONEY"] + ": " + PlayerProfileManager.currentPlayer.playerStats["Resources"]["Money"].valueF.ToString("0"));
		foreach (KeyValuePair<string, EvilGuiLabel> row in rows)
		{
			InGameStoreObject o = store.storeObjects[row.Key];
			row.Value.setText(o.storeID + ": " + o.cost + (o.quantity == 0 ? " - esaurito" : ""));
		}
	}

	void buy(string id)
	{
		AttributeValue cash = PlayerProfileManager.currentPlayer.playerStats["Resources"]["Money"];
		InGameStoreObject o = store.storeObjects[id];
		if (o.quantity == 0)
			GuiHelper.message("Esaurito", 1f);
		else if (cash.valueF < o.cost)
			GuiHelper.message("Soldi insufficienti", 1f);
		else
		{
			store.getObject(id, 1);
			cash.valueF -= o.cost;
			PlayerProfileManager.currentPlayer.inventory["Weapons"].items.Add(o.factoryID);
			PlayerProfileManager.Self.saveCurrentPlayerProfile();
			GuiHelper.message("Acquistato: " + id, 1f);
			show();
		}
	}
}
