using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// One numeric stat or attribute of a unit or of the player profile.
/// </summary>
public class AttributeValue
{
	public float valueF;
	
	/// <summary>
	/// Reads the object-valued properties of a JSON object as attribute groups: { "Group": { "name": number } }.
	/// Other properties (e.g. a unit's "prefab") are skipped.
	/// </summary>
	public static Dictionary<string, Dictionary<string, AttributeValue>> readGroups(JsonElement obj)
	{
		Dictionary<string, Dictionary<string, AttributeValue>> groups = new Dictionary<string, Dictionary<string, AttributeValue>>();
		foreach (JsonProperty g in obj.EnumerateObject())
		{
			if (g.Value.ValueKind != JsonValueKind.Object)
				continue;
			groups[g.Name] = new Dictionary<string, AttributeValue>();
			foreach (JsonProperty a in g.Value.EnumerateObject())
				groups[g.Name][a.Name] = new AttributeValue { valueF = a.Value.GetSingle() };
		}
		return groups;
	}
}
