using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On a unit's root object: leads back to its GameUnit and holds its attribute groups from Units.json.
/// </summary>
public class GameUnitConnector : MonoBehaviour
{
	public GameUnit gameUnit;
	public Dictionary<string, Dictionary<string, AttributeValue>> groups;
	
	/// <summary>
	/// A group by name, e.g. this["Attributes"]["Score"]; a missing group throws.
	/// </summary>
	public Dictionary<string, AttributeValue> this[string group]
	{
		get { return groups[group]; }
	}
}
