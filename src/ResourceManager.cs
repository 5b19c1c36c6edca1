using UnityEngine;
using System.Collections.Generic;

public static class ResourceManager
{
	public static GameObject loadAndInstantiateGameObject(string name) { throw new System.NotImplementedException(); }
	public static void freeGameObject(GameObject obj) { throw new System.NotImplementedException(); }
	public static void createGameObjectPool(string name, int initialSize, int growBy) { throw new System.NotImplementedException(); }
	public static Texture2D loadTexture(string path) { throw new System.NotImplementedException(); }
}
