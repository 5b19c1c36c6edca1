using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name { get { throw new System.NotImplementedException(); } set { throw new System.NotImplementedException(); } }
		public static Object Instantiate(Object original) { throw new System.NotImplementedException(); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { throw new System.NotImplementedException(); }
		public static void Destroy(Object obj) { throw new System.NotImplementedException(); }
		public static void Destroy(Object obj, float t) { throw new System.NotImplementedException(); }
		public static Object FindObjectOfType(System.Type type) { throw new System.NotImplementedException(); }
		public static implicit operator bool (Object exists) { throw new System.NotImplementedException(); }
	}

	public class Component : Object
	{
		public Transform transform { get { throw new System.NotImplementedException(); } }
		public GameObject gameObject { get { throw new System.NotImplementedException(); } }
		public Renderer renderer { get { throw new System.NotImplementedException(); } }
		public T GetComponent<T>() where T : Component { throw new System.NotImplementedException(); }
		public T GetComponentInChildren<T>() where T : Component { throw new System.NotImplementedException(); }
		public T[] GetComponentsInChildren<T>() where T : Component { throw new System.NotImplementedException(); }
	}

	public class MonoBehaviour : Component
	{
	}

	public sealed class GameObject : Object
	{
		public Transform transform { get { throw new System.NotImplementedException(); } }
		public Component AddComponent(string className) { throw new System.NotImplementedException(); }
		public T GetComponent<T>() where T : Component { throw new System.NotImplementedException(); }
		public T GetComponentInChildren<T>() where T : Component { throw new System.NotImplementedException(); }
		public void SendMessage(string methodName, SendMessageOptions options) { throw new System.NotImplementedException(); }
	}

	public class Transform : Component
	{
		public Vector3 position { get { throw new System.NotImplementedException(); } set { throw new System.NotImplementedException(); } }
		public Vector3 localPosition { get { throw new System.NotImplementedException(); } set { throw new System.NotImplementedException(); } }
		public Vector3 eulerAngles { set { throw new System.NotImplementedException(); } }
		public Vector3 localEulerAngles { get { throw new System.NotImplementedException(); } }
		public Quaternion rotation { get { throw new System.NotImplementedException(); } set { throw new System.NotImplementedException(); } }
		public Quaternion localRotation { set { throw new System.NotImplementedException(); } }
		public Vector3 localScale { set { throw new System.NotImplementedException(); } }
		public Vector3 forward { get { throw new System.NotImplementedException(); } }
		public Transform parent { get { throw new System.NotImplementedException(); } set { throw new System.NotImplementedException(); } }
		public Transform FindChild(string name) { throw new System.NotImplementedException(); }
		public void RotateAround(Vector3 axis, float angle) { throw new System.NotImplementedException(); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { throw new System.NotImplementedException(); }
	}

	public class Collider : Component
	{
		public bool enabled { set { throw new System.NotImplementedException(); } }
	}

	public class MeshCollider : Collider
	{
	}

	public struct Bounds
	{
	}

	public sealed class Random
	{
		public static float Range(float min, float max) { throw new System.NotImplementedException(); }
		public static int Range(int min, int max) { throw new System.NotImplementedException(); }
	}

	public sealed class Time
	{
		public static float time { get { throw new System.NotImplementedException(); } }
		public static float deltaTime { get { throw new System.NotImplementedException(); } }
	}

	public sealed class Debug
	{
		public static void Log(object message) { throw new System.NotImplementedException(); }
		public static void LogError(object message) { throw new System.NotImplementedException(); }
	}

	public sealed class Screen
	{
		public static int width { get { throw new System.NotImplementedException(); } }
		public static int height { get { throw new System.NotImplementedException(); } }
	}

	public sealed class Application
	{
		public static void Quit() { throw new System.NotImplementedException(); }
		public static void OpenURL(string url) { throw new System.NotImplementedException(); }
		public static SystemLanguage systemLanguage { get { throw new System.NotImplementedException(); } }
	}

	public enum SystemLanguage
	{
	}

	public sealed class Resources
	{
		public static Object Load(string path, System.Type systemTypeInstance) { throw new System.NotImplementedException(); }
	}

	public enum SendMessageOptions
	{
		DontRequireReceiver,
	}

	public sealed class HideInInspector : System.Attribute
	{
	}

}
