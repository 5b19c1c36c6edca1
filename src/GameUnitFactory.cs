using UnityEngine;
using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// Makes units by id from Resources/Units.json ({ "id": { "prefab": "Resources/Path", "Group": { "attr": n } } }),
/// taking their objects from the ResourceManager pool of the prefab and handing them back to it.
/// </summary>
public static class GameUnitFactory
{
	private static Dictionary<string, JsonElement> units;
	
	public static GameUnit instantiateGameUnit(string gameUnitID)
	{
		if (units == null)
		{
			units = new Dictionary<string, JsonElement>();
			TextAsset text = (TextAsset)Resources.Load("Units", typeof(TextAsset));
			foreach (JsonProperty u in JsonDocument.Parse(text.text).RootElement.EnumerateObject())
				units[u.Name] = u.Value.Clone();
		}
		JsonElement def = units[gameUnitID];
		GameObject go = ResourceManager.loadAndInstantiateGameObject(def.GetProperty("prefab").GetString());
		GameUnitConnector connector = go.GetComponent<GameUnitConnector>();
		if (connector == null)
			connector = go.AddComponent<GameUnitConnector>();
		if (connector.gameUnit == null)
		{
			connector.gameUnit = new GameUnit();
			connector.gameUnit.gameObject = go;
			connector.gameUnit.rpgUnit = new RPGUnit(connector.gameUnit);
		}
		// Set on every use, since one prefab (and so one pool) may serve several unit ids.
		connector.gameUnit.gameUnitID = gameUnitID;
		connector.groups = AttributeValue.readGroups(def);
		return connector.gameUnit;
	}
	
	/// <summary>
	/// A unit already back in the pool, or whose object is gone, is left alone.
	/// </summary>
	public static void freeGameUnit(GameUnit unit)
	{
		if (unit == null || unit.gameObject == null || !unit.gameObject.activeSelf)
			return;
		ResourceManager.freeGameObject(unit.gameObject);
	}
}
