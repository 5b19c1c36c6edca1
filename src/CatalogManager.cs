using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Localised texts from Resources/Catalog.txt, one KEY=text a line; a missing key reads as itself.
/// </summary>
public class CatalogManager : MonoBehaviour
{
	private static CatalogManager self;
	public static CatalogManager Self { get { return self; } }
	private Dictionary<string, string> texts = new Dictionary<string, string>();

	public string this[string key]
	{
		get
		{
			string text;
			return texts.TryGetValue(key, out text) ? text : key;
		}
	}

	void Awake()
	{
		self = this;
	}

	public void load()
	{
		texts.Clear();
		TextAsset asset = Resources.Load("Catalog", typeof(TextAsset)) as TextAsset;
		foreach(string line in asset.text.Split('\n'))
		{
			int eq = line.IndexOf('=');
			if(eq > 0)
				texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).TrimEnd('\r');
		}
	}
}
