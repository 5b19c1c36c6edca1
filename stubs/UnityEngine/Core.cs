// Unity engine stand-in: the object model (Object, GameObject, Component, MonoBehaviour), the player
// loop that Unity's runtime would drive (PlayerLoop, headless, fixed 1/30 s frames) and the small
// runtime services (Time, Debug, Screen, Application).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal static int nextId;
		internal int id = ++nextId;
		internal bool destroyed;
		string _name = "";

		public string name
		{
			get { Component c = this as Component; return c is null || c.go is null ? _name : c.go.name; }
			set { Component c = this as Component; if (c is null || c.go is null) _name = value; else c.go.name = value; }
		}

		// Unity: a destroyed object compares equal to null.
		static bool Dead(Object o) { return o is null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object exists) { return !Dead(exists); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original)
		{
			Transform t = Source(original).transform;
			return Clone(original, t.position, t.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

		static GameObject Source(Object original)
		{
			GameObject g = original as GameObject;
			if (g is null && original is Component)
				g = ((Component)original).gameObject;
			if (Dead(g))
				throw new ArgumentException("Instantiate: the object to clone is null or not a GameObject/Component");
			return g;
		}

		// New component instances (constructors run), then public fields copied with references into
		// the cloned hierarchy remapped, then Awake once the whole copy exists.
		static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = Source(original);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(src, null, map);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			foreach (KeyValuePair<Object, Object> kv in map)
			{
				Component from = kv.Key as Component;
				if (from is null || from is Transform)
					continue;
				Component to = (Component)kv.Value;
				// Only public, writable fields not marked NonSerialized are copied; Unity's
				// Instantiate also copies private fields marked SerializeField.
				foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					if (!f.IsInitOnly && !f.IsNotSerialized)
						f.SetValue(to, CopyValue(f.GetValue(from), map));
				to.CopyState(from);
			}
			copy.AwakeTree();
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name);
			g.tag = src.tag;
			g.activeSelfRaw = src.activeSelf;
			Transform t = g.transform, st = src.transform;
			t.lp = st.lp;
			t.lr = st.lr;
			t.ls = st.ls;
			if (!(parent is null))
				t.Attach(parent);
			map[src] = g;
			map[st] = t;
			foreach (Component c in src.components.ToArray())
				if (!(c is Transform))
					map[c] = g.Attach(c.GetType());
			foreach (Transform child in st.children.ToArray())
				CopyTree(child.gameObject, t, map);
			return g;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (!(o is null))
			{
				Object m;
				return map.TryGetValue(o, out m) ? m : o;
			}
			Array a = v as Array;
			if (a != null)
			{
				Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					r.SetValue(CopyValue(a.GetValue(i), map), i);
				return r;
			}
			if (v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList r = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v)
					r.Add(CopyValue(e, map));
				return r;
			}
			return v;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			GameObject g = obj is Component ? ((Component)obj).go : obj as GameObject;
			if (!(g is null) && g.asset)
				Debug.LogError("Destroying assets is not permitted to avoid data loss.");
			else if (!Dead(obj))
				PlayerLoop.pending.Add(new KeyValuePair<double, Object>(Time.time + t, obj));
		}

		public static Object FindObjectOfType(System.Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		// Live objects on active GameObjects only (not prefab assets), in creation order.
		public static Object[] FindObjectsOfType(System.Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject g in PlayerLoop.objects)
			{
				if (g.destroyed || !g.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(g))
					found.Add(g);
				foreach (Component c in g.components)
					if (type.IsInstanceOfType(c))
						found.Add(c);
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool asset;
		internal bool activeSelfRaw = true;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			asset = PlayerLoop.loadingAsset;
			components.Add(new Transform(this));
			if (!asset)
				PlayerLoop.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return activeSelfRaw; } }

		public bool activeInHierarchy
		{
			get { Transform p = transform.parentT; return activeSelfRaw && (p is null || p.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelfRaw = value;
			AwakeTree();
		}

		// Awake for components of live objects that are (now) active in the hierarchy.
		internal void AwakeTree()
		{
			if (asset || destroyed || !activeInHierarchy)
				return;
			foreach (Component c in components.ToArray())
				if (!c.awoken && !c.destroyed)
				{
					c.awoken = true;
					// Only Awake is sent, here and on SetActive. Unity also sends OnEnable to an
					// enabled behaviour when its object becomes active, and OnDisable when it goes
					// inactive; this stub never sends either.
					if (c is MonoBehaviour)
						PlayerLoop.Invoke(c, "Awake", null);
				}
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.AwakeTree();
		}

		internal Component Attach(System.Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.GetValue(c) == null && !f.IsInitOnly && !f.IsNotSerialized && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
					f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
			if (!asset && c is MonoBehaviour)
				PlayerLoop.behaviours.Add((MonoBehaviour)c);
			return c;
		}

		public Component AddComponent(System.Type componentType)
		{
			Component c = Attach(componentType);
			AwakeTree();
			return c;
		}

		public Component AddComponent(string className)
		{
			System.Type t = PlayerLoop.FindType(className);
			if (t == null)
			{
				Debug.LogError("AddComponent: no component class named " + className);
				return null;
			}
			return AddComponent(t);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(System.Type type)
		{
			if (!destroyed)
				foreach (Component c in components)
					if (type.IsInstanceOfType(c) && !c.destroyed)
						return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		// Active objects only, as Unity's default.
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			if (activeInHierarchy)
				Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found) where T : Component
		{
			if (destroyed || !activeSelfRaw)
				return;
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					found.Add((T)c);
			foreach (Transform child in transform.children)
				child.gameObject.Collect(found);
		}

		// Delivered to every MonoBehaviour of the object (disabled ones too); never to inactive objects.
		internal bool Send(string methodName, object value)
		{
			bool received = false;
			if (!activeInHierarchy)
				return false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					received |= PlayerLoop.Invoke(c, methodName, value);
			return received;
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Send(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }

		// Instantiate: engine state that is not a public field.
		internal virtual void CopyState(Component source) { }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		/// <summary>
		/// A plain flag in this stub: setting it sends no OnEnable or OnDisable, while Unity sends
		/// them on each change.
		/// </summary>
		public bool enabled { get; set; } = true;
		internal override void CopyState(Component source) { enabled = ((MonoBehaviour)source).enabled; }
	}

	// Stand-in extra: the host's side of Unity's player loop.
	public static class PlayerLoop
	{
		public const float deltaTime = 1f / 30f;
		public static bool quitRequested;
		// Exceptions printed since the last Reset (Unity logs them and goes on; tests read this).
		public static int exceptions;
		internal static int frameCount;
		internal static bool loadingAsset;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<KeyValuePair<double, Object>> pending = new List<KeyValuePair<double, Object>>();
		static Dictionary<string, System.Type> types;
		static Dictionary<System.Type, Dictionary<string, MethodInfo>> methods = new Dictionary<System.Type, Dictionary<string, MethodInfo>>();

		public static void Reset()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				foreach (Component c in g.components)
					c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			pending.Clear();
			frameCount = 0;
			quitRequested = false;
			exceptions = 0;
			loadingAsset = false;
			Input.Reset();
			Triggers.touching.Clear();
			Resources.cache.Clear();
			Random.seed = Random.defaultSeed;
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		}

		public static void Step()
		{
			frameCount++;
			Input.BeginFrame();
			MonoBehaviour[] list = behaviours.ToArray();
			foreach (MonoBehaviour b in list)
				if (Runs(b) && !b.started)
				{
					b.started = true;
					Invoke(b, "Start", null);
				}
			// Only Start and Update reach behaviours here; Unity's frame also sends FixedUpdate,
			// LateUpdate and OnGUI, which this loop never calls.
			foreach (MonoBehaviour b in list)
				if (Runs(b) && b.started)
					Invoke(b, "Update", null);
			Triggers.Step();
			for (int i = 0; i < pending.Count; i++)
				if (pending[i].Key <= Time.time + 1e-4)
				{
					Object o = pending[i].Value;
					pending.RemoveAt(i--);
					DestroyNow(o);
				}
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			Input.EndFrame();
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy; }

		static void DestroyNow(Object o)
		{
			if (o.destroyed)
				return;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if (!(g is null))
			{
				foreach (Transform child in g.transform.children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component k in g.components.ToArray())
					if (k.awoken && k is MonoBehaviour && !k.destroyed)
						Invoke(k, "OnDestroy", null);
				foreach (Component k in g.components)
					k.destroyed = true;
				Transform p = g.transform.parentT;
				if (!(p is null))
					p.children.Remove(g.transform);
			}
			else if (c is Transform)
			{
				Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject");
				return;
			}
			else if (!(c is null))
			{
				if (c.awoken && c is MonoBehaviour)
					Invoke(c, "OnDestroy", null);
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		internal static System.Type FindType(string name)
		{
			if (types == null)
			{
				types = new Dictionary<string, System.Type>();
				foreach (System.Type t in typeof(Object).Assembly.GetTypes())
					if (typeof(Component).IsAssignableFrom(t))
					{
						types.TryAdd(t.Name, t);
						types.TryAdd(t.FullName, t);
					}
			}
			System.Type r;
			return types.TryGetValue(name, out r) ? r : null;
		}

		// Messages by name, private ones and those of base classes included; a receiver may take
		// the value or nothing. Exceptions are printed and the frame goes on, as in Unity.
		internal static bool Invoke(Component c, string name, object value)
		{
			System.Type type = c.GetType();
			Dictionary<string, MethodInfo> byName;
			if (!methods.TryGetValue(type, out byName))
				methods[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (!byName.TryGetValue(name, out m))
			{
				for (System.Type s = type; m == null && s != typeof(MonoBehaviour); s = s.BaseType)
					foreach (MethodInfo x in s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (x.Name == name && x.GetParameters().Length <= 1 && !x.ContainsGenericParameters)
						{
							m = x;
							break;
						}
				byName[name] = m;
			}
			if (m == null)
				return false;
			try
			{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				PlayerLoop.exceptions++;
				Console.WriteLine("Exception in " + type.Name + "." + name + ": " + e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.LogError("Failed to call " + type.Name + "." + name + ": " + e.Message);
			}
			return true;
		}
	}

	public sealed class Time
	{
		/// <summary>
		/// Game time here is the frame count times the fixed 1/30 s step, so after 90 Step calls it
		/// is about 3 s, and deltaTime never varies; Unity takes time from the real clock, and its
		/// deltaTime changes from frame to frame.
		/// </summary>
		public static float time { get { return (float)(PlayerLoop.frameCount * (double)PlayerLoop.deltaTime); } }
		public static float deltaTime { get { return PlayerLoop.deltaTime; } }
	}

	public sealed class Debug
	{
		public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
		public static void LogError(object message) { Console.WriteLine("Error: " + (message ?? "Null")); }
	}

	public sealed class Screen
	{
		/// <summary>
		/// Fixed at 800 by 480 pixels in this stub; Unity reports the size of the actual screen or
		/// window.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public sealed class Application
	{
		/// <summary>
		/// Only sets a flag for the host loop to read; Unity closes the player.
		/// </summary>
		public static void Quit() { PlayerLoop.quitRequested = true; }
		/// <summary>
		/// Prints the address instead of opening it, where Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		/// <summary>
		/// Always Italian here; Unity reports the language of the device.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.Italian; } }

		public static string persistentDataPath
		{
			get
			{
				// The folder comes from the GAME_DATA_DIR environment variable, or is GameData
				// under the working directory, and is created if it is missing; Unity gives a
				// fixed per-platform folder for the application.
				string p = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(p))
					p = Path.Combine(Environment.CurrentDirectory, "GameData");
				Directory.CreateDirectory(p);
				return p;
			}
		}
	}

	public enum SystemLanguage
	{
		Italian = 21,
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver,
	}

	public sealed class HideInInspector : System.Attribute
	{
	}
}
