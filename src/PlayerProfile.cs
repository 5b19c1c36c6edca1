using UnityEngine;
using System.Collections.Generic;

public class PlayerProfile
{
	public Dictionary<string, Dictionary<string, AttributeValue>> playerStats;
	public Dictionary<string, InventoryCategory> inventory;
}
