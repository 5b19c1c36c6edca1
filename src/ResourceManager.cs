using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Texture loading and GameObject pools keyed by Resources path. A pooled object is inactive while
/// free; taking it activates it and sends OnObjectActivated, freeing sends OnObjectDeactivated.
/// </summary>
public static class ResourceManager
{
	private static Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();
	private static Dictionary<string, int> growth = new Dictionary<string, int>();
	private static Dictionary<GameObject, string> owners = new Dictionary<GameObject, string>();

	public static Texture2D loadTexture(string path)
	{
		return Resources.Load(path, typeof(Texture2D)) as Texture2D;
	}

	/// <summary>
	/// Preloads initialSize inactive instances; an empty pool later grows by growBy at a time.
	/// </summary>
	public static void createGameObjectPool(string name, int initialSize, int growBy)
	{
		if(pools.ContainsKey(name))
			return;
		pools[name] = new List<GameObject>();
		growth[name] = Mathf.Max(1, growBy);
		grow(name, initialSize);
	}

	public static GameObject loadAndInstantiateGameObject(string name)
	{
		createGameObjectPool(name, 0, 1);
		List<GameObject> free = pools[name];
		free.RemoveAll(o => o == null);
		if(free.Count == 0)
			grow(name, growth[name]);
		GameObject obj = free[free.Count - 1];
		free.RemoveAt(free.Count - 1);
		obj.SetActive(true);
		obj.SendMessage("OnObjectActivated", SendMessageOptions.DontRequireReceiver);
		return obj;
	}

	/// <summary>
	/// Returns a pooled object to its pool (a second free is ignored); anything else is destroyed.
	/// </summary>
	public static void freeGameObject(GameObject obj)
	{
		string name;
		if(obj == null)
			return;
		if(!owners.TryGetValue(obj, out name))
		{
			Object.Destroy(obj);
			return;
		}
		if(pools[name].Contains(obj))
			return;
		obj.SendMessage("OnObjectDeactivated", SendMessageOptions.DontRequireReceiver);
		obj.SetActive(false);
		pools[name].Add(obj);
	}

	private static void grow(string name, int count)
	{
		GameObject prefab = Resources.Load(name, typeof(GameObject)) as GameObject;
		for(int i = 0; i < count; i++)
		{
			GameObject obj = Object.Instantiate(prefab) as GameObject;
			obj.SetActive(false);
			owners[obj] = name;
			pools[name].Add(obj);
		}
	}

	internal static void reset()
	{
		pools.Clear();
		growth.Clear();
		owners.Clear();
	}
}
