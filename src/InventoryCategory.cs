using System.Collections.Generic;

/// <summary>
/// One inventory category of the profile, e.g. "Weapons": the ids of the items it holds.
/// </summary>
public class InventoryCategory
{
	public List<string> items = new List<string>();
	
	public int slotsCount
	{
		get { return items.Count; }
	}
}
