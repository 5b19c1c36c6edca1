/*
 * Awake reads the profile into the static currentPlayer, which other code reads and changes
 * directly. saveCurrentPlayerProfile writes it back, storing each stat only as its number and each
 * inventory category as its list of item ids.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

/// <summary>
/// Holds the current player's profile: loaded when the manager is created, from profile.json in
/// Application.persistentDataPath or, for a new player, from Resources/NewPlayer.json.
/// </summary>
public class PlayerProfileManager : MonoBehaviour
{
	public static PlayerProfile currentPlayer;
	protected static PlayerProfileManager _self;
	
	public static PlayerProfileManager Self
	{
		get { return _self; }
	}
	
	string profilePath
	{
		get { return Path.Combine(Application.persistentDataPath, "profile.json"); }
	}
	
	void Awake()
	{
		_self = this;
		// Once profile.json exists it is always preferred, so NewPlayer.json only seeds a first
		// run.
		string text = File.Exists(profilePath) ? File.ReadAllText(profilePath) : ((TextAsset)Resources.Load("NewPlayer", typeof(TextAsset))).text;
		JsonElement root = JsonDocument.Parse(text).RootElement;
		currentPlayer = new PlayerProfile();
		currentPlayer.playerStats = AttributeValue.readGroups(root.GetProperty("playerStats"));
		currentPlayer.inventory = new Dictionary<string, InventoryCategory>();
		// A missing inventory or playerStats property makes GetProperty throw.
		foreach (JsonProperty c in root.GetProperty("inventory").EnumerateObject())
		{
			currentPlayer.inventory[c.Name] = new InventoryCategory();
			foreach (JsonElement item in c.Value.EnumerateArray())
				currentPlayer.inventory[c.Name].items.Add(item.GetString());
		}
	}
	
	public void saveCurrentPlayerProfile()
	{
		// The anonymous object reduces each AttributeValue to its valueF, so only that number
		// reaches the file.
		var profile = new
		{
			playerStats = currentPlayer.playerStats.ToDictionary(g => g.Key, g => g.Value.ToDictionary(a => a.Key, a => a.Value.valueF)),
			inventory = currentPlayer.inventory.ToDictionary(c => c.Key, c => c.Value.items)
		};
		// Each call overwrites the whole file.
		File.WriteAllText(profilePath, JsonSerializer.Serialize(profile));
	}
}
