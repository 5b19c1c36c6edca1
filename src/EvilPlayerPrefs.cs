/*
 * Holds float settings in memory by key. Load replaces them with the file's contents, and Save
 * writes them all back, so SetFloat changes are lost unless Save follows.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

/// <summary>
/// PlayerPrefs kept in prefs.txt (key=value lines) in Application.persistentDataPath.
/// </summary>
public static class EvilPlayerPrefs
{
	private static Dictionary<string, float> prefs = new Dictionary<string, float>();

	private static string path
	{
		get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); }
	}

	public static void Load()
	{
		prefs.Clear();
		if(!File.Exists(path))
			return;
		foreach(string line in File.ReadAllLines(path))
		{
			// The value follows the last '=', so keys may contain '='. Lines with no key or an
			// unparsable value are skipped, and a repeated key keeps its last value.
			int eq = line.LastIndexOf('=');
			float value;
			if(eq > 0 && float.TryParse(line.Substring(eq + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				prefs[line.Substring(0, eq)] = value;
		}
	}

	public static bool HasKey(string key)
	{
		return prefs.ContainsKey(key);
	}

	public static float GetFloat(string key)
	{
		float value;
		// A missing key yields 0.
		prefs.TryGetValue(key, out value);
		return value;
	}

	public static void SetFloat(string key, float value)
	{
		prefs[key] = value;
	}

	public static void Save()
	{
		List<string> lines = new List<string>();
		foreach(KeyValuePair<string, float> kv in prefs)
			lines.Add(kv.Key + "=" + kv.Value.ToString("R", CultureInfo.InvariantCulture));
		File.WriteAllLines(path, lines);
	}
}
