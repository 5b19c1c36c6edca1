// Unity engine stand-in: Resources.Load from the Resources folder copied beside the build output.
// Prefabs are JSON files (a named object with its components and their fields, and its children;
// "#Path" for an object inside the same prefab, "@Path" for another prefab) built into GameObject
// assets (not live: no Awake, no Update, not found by FindObjectOfType); textures are PNG files of
// which only the header size is read; text assets are .txt/.json/.html files; audio clips are
// silent placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public sealed class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public sealed class Resources
	{
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static string root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path, System.Type systemTypeInstance)
		{
			string key = systemTypeInstance.Name + ":" + path;
			Object o;
			if (cache.TryGetValue(key, out o))
				return o;
			string file = Path.Combine(root, path);
			// An AudioClip is made for any path without looking for a file, whereas Unity returns
			// null when no such resource exists.
			if (systemTypeInstance == typeof(AudioClip))
				o = cache[key] = new AudioClip(path);
			else if (systemTypeInstance == typeof(Texture2D) && File.Exists(file + ".png"))
				o = cache[key] = ReadPng(file + ".png", path);
			else if (systemTypeInstance == typeof(TextAsset))
			{
				// Only .txt, .json and .html files are tried, and the first one found wins; Unity
				// also loads text assets with other extensions such as .bytes, .xml and .csv.
				foreach (string ext in new string[] { ".txt", ".json", ".html" })
					if (o is null && File.Exists(file + ext))
					{
						TextAsset t = new TextAsset();
						t.name = Path.GetFileName(path);
						t.text = File.ReadAllText(file + ext);
						o = cache[key] = t;
					}
			}
			else if (systemTypeInstance == typeof(GameObject) && File.Exists(file + ".json"))
				o = Prefab.Build(file + ".json", path, key);
			return o;
		}

		static Texture2D ReadPng(string file, string path)
		{
			byte[] h = new byte[24];
			using (FileStream f = File.OpenRead(file))
				if (f.Read(h, 0, 24) < 24 || h[1] != 'P' || h[2] != 'N' || h[3] != 'G' || h[12] != 'I' || h[13] != 'H')
					throw new InvalidDataException(file + ": not a PNG file");
			// Only the width and height from the PNG header reach the texture, read as big-endian
			// numbers; Unity loads the image's pixels as well.
			return new Texture2D(path, h[16] << 24 | h[17] << 16 | h[18] << 8 | h[19], h[20] << 24 | h[21] << 16 | h[22] << 8 | h[23]);
		}
	}

	static class Prefab
	{
		// Two passes: the whole tree with its components first, then the fields, so "#Path"
		// references find their targets. The asset is cached before its fields are read, so prefabs
		// may refer to each other with "@Path".
		internal static GameObject Build(string file, string path, string key)
		{
			JsonDocumentOptions options = new JsonDocumentOptions();
			options.AllowTrailingCommas = true;
			options.CommentHandling = JsonCommentHandling.Skip;
			bool was = PlayerLoop.loadingAsset;
			PlayerLoop.loadingAsset = true;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), options))
				{
					List<KeyValuePair<Component, JsonElement>> fields = new List<KeyValuePair<Component, JsonElement>>();
					GameObject g = Node(doc.RootElement, null, fields, path);
					Resources.cache[key] = g;
					foreach (KeyValuePair<Component, JsonElement> kv in fields)
						SetFields(kv.Key, kv.Value, g, path);
					return g;
				}
			}
			finally
			{
				PlayerLoop.loadingAsset = was;
			}
		}

		static GameObject Node(JsonElement e, Transform parent, List<KeyValuePair<Component, JsonElement>> fields, string path)
		{
			JsonElement v;
			GameObject g = new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : Path.GetFileName(path));
			Transform t = g.transform;
			if (!(parent is null))
				t.Attach(parent);
			if (e.TryGetProperty("position", out v))
				t.lp = (Vector3)Value(v, typeof(Vector3), null, path);
			if (e.TryGetProperty("rotation", out v))
				t.lr = (Quaternion)Value(v, typeof(Quaternion), null, path);
			if (e.TryGetProperty("scale", out v))
				t.ls = (Vector3)Value(v, typeof(Vector3), null, path);
			if (e.TryGetProperty("active", out v))
				g.activeSelfRaw = v.GetBoolean();
			if (e.TryGetProperty("tag", out v))
				g.tag = v.GetString();
			if (e.TryGetProperty("components", out v))
				foreach (JsonElement c in v.EnumerateArray())
				{
					string name = c.GetProperty("type").GetString();
					System.Type type = PlayerLoop.FindType(name);
					if (type == null)
						throw new InvalidDataException(path + ": no component type " + name);
					fields.Add(new KeyValuePair<Component, JsonElement>(type == typeof(Transform) ? t : g.Attach(type), c));
				}
			if (e.TryGetProperty("children", out v))
				foreach (JsonElement c in v.EnumerateArray())
					Node(c, t, fields, path);
			return g;
		}

		static void SetFields(Component c, JsonElement e, GameObject root, string path)
		{
			foreach (JsonProperty p in e.EnumerateObject())
			{
				if (p.Name == "type")
					continue;
				FieldInfo f = c.GetType().GetField(p.Name, BindingFlags.Public | BindingFlags.Instance);
				PropertyInfo pi = f == null ? c.GetType().GetProperty(p.Name, BindingFlags.Public | BindingFlags.Instance) : null;
				if (f == null && (pi == null || !pi.CanWrite))
					throw new InvalidDataException(path + ": " + c.GetType().Name + " has no public field " + p.Name);
				string where = path + ": " + c.GetType().Name + "." + p.Name;
				if (f != null)
					f.SetValue(c, Value(p.Value, f.FieldType, root, where));
				else
					pi.SetValue(c, Value(p.Value, pi.PropertyType, root, where));
			}
		}

		static float[] Floats(JsonElement v)
		{
			List<float> a = new List<float>();
			foreach (JsonElement x in v.EnumerateArray())
				a.Add(x.GetSingle());
			return a.ToArray();
		}

		static object Value(JsonElement v, System.Type t, GameObject root, string where)
		{
			if (v.ValueKind == JsonValueKind.Null)
				return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string))
				return v.GetString();
			if (t == typeof(bool))
				return v.GetBoolean();
			if (t.IsEnum)
				return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt32());
			if (t.IsPrimitive)
				return Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
			if (t == typeof(Vector3) || t == typeof(Vector2) || t == typeof(Color) || t == typeof(Quaternion))
			{
				float[] a = Floats(v);
				if (t == typeof(Vector2))
					return new Vector2(a[0], a[1]);
				if (t == typeof(Color))
					return new Color(a[0], a[1], a[2], a.Length > 3 ? a[3] : 1f);
				Vector3 v3 = new Vector3(a[0], a[1], a[2]);
				return t == typeof(Vector3) ? (object)v3 : Quaternion.Euler(v3);
			}
			if (t == typeof(AnimationCurve))
			{
				List<Keyframe> keys = new List<Keyframe>();
				foreach (JsonElement k in v.GetProperty("keys").EnumerateArray())
				{
					float[] a = Floats(k);
					keys.Add(new Keyframe(a[0], a[1]));
				}
				return new AnimationCurve(keys.ToArray());
			}
			if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				System.Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				IList l = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
				foreach (JsonElement x in v.EnumerateArray())
					l.Add(Value(x, et, root, where));
				if (!t.IsArray)
					return l;
				Array r = Array.CreateInstance(et, l.Count);
				l.CopyTo(r, 0);
				return r;
			}
			string s = v.ValueKind == JsonValueKind.String ? v.GetString() : "";
			if (typeof(Object).IsAssignableFrom(t) && s.StartsWith("#") && !(root is null))
			{
				Transform tr = s == "#" ? root.transform : root.transform.Find(s.Substring(1));
				Object o = tr is null ? null : t == typeof(GameObject) ? tr.gameObject : tr.gameObject.GetComponent(t);
				if (o is null)
					throw new InvalidDataException(where + ": nothing of type " + t.Name + " at " + s);
				return o;
			}
			if (typeof(Object).IsAssignableFrom(t) && s.StartsWith("@"))
			{
				Object o = Resources.Load(s.Substring(1), t);
				if (o is null)
					throw new InvalidDataException(where + ": no " + t.Name + " resource " + s.Substring(1));
				return o;
			}
			throw new InvalidDataException(where + ": cannot read " + v.GetRawText() + " as " + t.Name);
		}
	}
}
