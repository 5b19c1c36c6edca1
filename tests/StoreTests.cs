/*
 * Checks the store screen through the GUI text and the saved profile, starting each case from a
 * fresh boot to the store. It covers the no-weapon warning, buying against money and stock, going
 * on to a match or back to the menu, and InGameStore's stock counting used on its own.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StoreTests : MatchTest
{
	[Fact]
	public void PlayWithNoWeaponWarnsAndOkClosesTheWarning()
	{
		ToStore();
		// With no weapon bought, play opens the warning modal and does not leave the store.
		Click("play");
		GameHost.Wait(1);
		Assert.Contains("Modal.text \"" + CatalogManager.Self["STORE_WARNING"] + "\"", GameHost.Gui());
		Click("label0");
		GameHost.Wait(3);
		Assert.DoesNotContain("Modal.", GameHost.Gui());
		Assert.Equal("Store", GameHost.State());
	}

	// A new player has 100: Laser (60) is bought, Dusban (80) is refused, a second Laser is sold out;
	// Money and the weapon survive a restart of the program.
	[Fact]
	public void PurchaseNeedsMoneyAndStockAndIsKeptAfterARestart()
	{
		ToStore();
		Assert.Contains("Store.money \"Soldi: 100\"", GameHost.Gui());
		Click("item_Laser");
		GameHost.Wait(0.4f);
		Assert.Contains("\"Acquistato: Laser\"", GameHost.Gui());
		Assert.Contains("Store.money \"Soldi: 40\"", GameHost.Gui());
		// The Laser is stocked once, so after one purchase it shows as sold out.
		Assert.Contains("Store.item_Laser \"Laser: 60 - esaurito\"", GameHost.Gui());
		Click("item_Dusban");
		GameHost.Wait(0.4f);
		// Dusban costs 80 and only 40 is left, so the purchase is refused.
		Assert.Contains("\"Soldi insufficienti\"", GameHost.Gui());
		Click("item_Laser");
		GameHost.Wait(0.4f);
		Assert.Contains("\"Esaurito\"", GameHost.Gui());
		// Neither refused purchase changes the money or the inventory.
		Assert.Equal(40f, Stat("Money").valueF);
		Assert.Equal(new string[] { "Laser" }, PlayerProfileManager.currentPlayer.inventory["Weapons"].items);
		Assert.Contains("\"Laser\"", File.ReadAllText(Path.Combine(dataDir, "profile.json")));

		// This boots the program again from the main menu, reading the profile left in the same
		// data folder.
		ToStore();
		Assert.Contains("Store.money \"Soldi: 40\"", GameHost.Gui());
		Assert.Contains("Store.item_Laser \"Laser: 60 - esaurito\"", GameHost.Gui());
		Assert.Equal(new string[] { "Laser" }, PlayerProfileManager.currentPlayer.inventory["Weapons"].items);
	}

	[Fact]
	public void PlayWithAWeaponStartsTheMatchAndTearsTheDemoDown()
	{
		ToStore();
		GameObject demo = GamePlayManager.menuTrack;
		Click("item_Laser");
		Click("play");
		GameHost.Wait(2.5f);
		Assert.StartsWith("Game Game/", GameHost.State());
		Assert.DoesNotContain("Store.", GameHost.Gui());
		// Unity's null comparison shows the store's demo track was destroyed when the match
		// started.
		Assert.True(demo == null);
		Assert.Single(Object.FindObjectsOfType(typeof(LaneController)));
	}

	[Fact]
	public void BackReturnsToTheMainMenuAndTearsTheDemoDown()
	{
		ToStore();
		GameObject demo = GamePlayManager.menuTrack;
		Click("back");
		GameHost.Wait(3);
		Assert.Equal("MainMenu", GameHost.State());
		Assert.True(demo == null);
		Assert.Single(Object.FindObjectsOfType(typeof(LaneController)));
		Assert.Contains("MainMenu.Button_0", GameHost.Gui());
	}

	// Store stock: a repeated id adds to the quantity and takes the new cost; taking more than is
	// left hands out only what is left; an unknown id gives nothing.
	[Fact]
	public void StockAddsUpAndHandsOutOnlyWhatIsLeft()
	{
		InGameStore store = new InGameStore("s");
		store.addObject("Laser", "Laser", 60, 1);
		// The second add keeps the first factoryID, takes the new cost of 50 and adds its 2 to the
		// 1 already stocked.
		store.addObject("Laser", "Other", 50, 2);
		Assert.Equal(3, store.storeObjects["Laser"].quantity);
		Assert.Equal(50f, store.storeObjects["Laser"].cost);
		Assert.Equal("Laser", store.storeObjects["Laser"].factoryID);
		Assert.Equal(2, store.getObject("Laser", 2));
		// Asking for 5 when 1 is left hands out that 1 and leaves the quantity at 0.
		Assert.Equal(1, store.getObject("Laser", 5));
		Assert.Equal(0, store.storeObjects["Laser"].quantity);
		Assert.Equal(0, store.getObject("Laser", 1));
		Assert.Equal(0, store.getObject("Nothing", 1));
	}
}
