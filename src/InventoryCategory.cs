using UnityEngine;
using System.Collections.Generic;

public class InventoryCategory
{
	public int slotsCount;
}
