// Unity engine stand-in: rendering and animation holders. Nothing is drawn; they keep what the game
// sets (camera, renderer/material properties, meshes, texture sizes, text meshes, which clip plays).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Component
	{
		public float orthographicSize = 5f;

		// The first camera on an active live object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject g in PlayerLoop.objects)
					if (!g.destroyed && g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() != null)
						return g.GetComponent<Camera>();
				return null;
			}
		}
	}

	public class Renderer : Component
	{
		bool _enabled = true;
		Material mat;

		public bool enabled { get { return _enabled; } set { _enabled = value; } }

		// Per-renderer instance: an assigned material is copied, so the shared one never changes.
		public Material material
		{
			get { return mat ?? (mat = new Material()); }
			set { mat = value is null ? null : new Material(value); }
		}

		internal override void CopyState(Component source)
		{
			Renderer r = (Renderer)source;
			_enabled = r._enabled;
			material = r.mat;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public sealed class MeshFilter : Component
	{
		Mesh _mesh;
		public Mesh mesh { get { return _mesh ?? (_mesh = new Mesh()); } set { _mesh = value; } }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];

		public void Clear()
		{
			vertices = new Vector3[0];
			uv = new Vector2[0];
			triangles = new int[0];
		}
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

		internal Material() { name = "Default-Material"; }

		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture2D>(source.textures);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		// Unset colours read as the shaders' usual default, white.
		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }

		public void SetTexture(string propertyName, Texture2D texture) { textures[propertyName] = texture; }
	}

	public class Texture2D : Object
	{
		int w, h;

		internal Texture2D(string path, int width, int height)
		{
			name = path;
			w = width;
			h = height;
		}

		public int width { get { return w; } }
		public int height { get { return h; } }
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
		public int fontSize;
		public Color color = Color.white;
	}

	// No clip data exists: states are kept for the clip names listed in `clips`, and `playing` tells
	// which one plays. An entry "name:seconds" gives its clip a length: a clip queued behind it starts
	// once it has run that long (at its speed). A clip without one never ends, nor does its queue start.
	public sealed class Animation : Component
	{
		public List<string> clips = new List<string>();
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string current = "", queued;
		float started;

		// Stand-in read-out: the clip now playing ("" when none).
		public string playing
		{
			get
			{
				AnimationState s;
				if (queued != null && states.TryGetValue(current, out s) && s.length > 0 && (Time.time - started) * Mathf.Abs(s.speed) >= s.length)
				{
					s.enabled = false;
					string next = queued;
					queued = null;
					Play(next);
				}
				return current;
			}
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s))
					foreach (string c in clips)
						if (c == name || c.StartsWith(name + ":"))
							states[name] = s = new AnimationState { length = c == name ? 0 : float.Parse(c.Substring(name.Length + 1), System.Globalization.CultureInfo.InvariantCulture) };
				return s;
			}
		}

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null)
				return false;
			foreach (AnimationState o in states.Values)
				if (o != s && o.layer == s.layer)
					o.enabled = false;
			s.enabled = true;
			s.time = 0;
			current = animation;
			started = Time.time;
			return true;
		}

		public bool Play(string animation, AnimationPlayMode mode)
		{
			if (mode != AnimationPlayMode.Queue || !IsPlaying(playing))
				return Play(animation);
			bool known = this[animation] != null;
			if (known)
				queued = animation;
			return known;
		}

		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			if (mode == PlayMode.StopAll)
				Stop();
			Play(animation);
		}

		public void Stop()
		{
			foreach (AnimationState s in states.Values)
				s.enabled = false;
			current = "";
			queued = null;
		}

		public bool IsPlaying(string name)
		{
			AnimationState s;
			return name != null && states.TryGetValue(name, out s) && s.enabled;
		}
	}

	public sealed class AnimationState
	{
		public WrapMode wrapMode { get; set; }
		public int layer { get; set; }
		public float speed { get; set; } = 1f;
		public float length { get; internal set; }
		public float time { get; set; }
		public bool enabled { get; set; }
	}

	public enum WrapMode
	{
		Loop = 2,
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4,
	}

	public enum AnimationPlayMode
	{
		Stop = 0,
		Queue = 1,
	}
}
