using System.Collections.Generic;

/// <summary>
/// The player's saved data: stats by group and name (["Resources"]["Score"/"Money"]) and the inventory by category.
/// </summary>
public class PlayerProfile
{
	public Dictionary<string, Dictionary<string, AttributeValue>> playerStats;
	public Dictionary<string, InventoryCategory> inventory;
}
