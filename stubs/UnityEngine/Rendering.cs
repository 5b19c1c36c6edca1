using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Component
	{
		public static Camera main { get { throw new System.NotImplementedException(); } }
		public float orthographicSize { set { throw new System.NotImplementedException(); } }
	}

	public class Renderer : Component
	{
		public bool enabled { set { throw new System.NotImplementedException(); } }
		public Material material { get { throw new System.NotImplementedException(); } set { throw new System.NotImplementedException(); } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public sealed class MeshFilter : Component
	{
		public Mesh mesh { get { throw new System.NotImplementedException(); } }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { set { throw new System.NotImplementedException(); } }
		public Vector2[] uv { set { throw new System.NotImplementedException(); } }
		public int[] triangles { set { throw new System.NotImplementedException(); } }
		public void Clear() { throw new System.NotImplementedException(); }
	}

	public class Material : Object
	{
		public Color color { set { throw new System.NotImplementedException(); } }
		public void SetColor(string propertyName, Color color) { throw new System.NotImplementedException(); }
		public Color GetColor(string propertyName) { throw new System.NotImplementedException(); }
		public void SetFloat(string propertyName, float value) { throw new System.NotImplementedException(); }
		public void SetTexture(string propertyName, Texture2D texture) { throw new System.NotImplementedException(); }
	}

	public class Texture2D : Object
	{
		public int width { get { throw new System.NotImplementedException(); } }
		public int height { get { throw new System.NotImplementedException(); } }
	}

	public sealed class TextMesh : Component
	{
	}

	public sealed class Animation : Component
	{
		public AnimationState this[string name] { get { throw new System.NotImplementedException(); } }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { throw new System.NotImplementedException(); }
		public bool Play(string animation) { throw new System.NotImplementedException(); }
		public bool Play(string animation, AnimationPlayMode mode) { throw new System.NotImplementedException(); }
	}

	public sealed class AnimationState
	{
		public WrapMode wrapMode { set { throw new System.NotImplementedException(); } }
		public int layer { set { throw new System.NotImplementedException(); } }
		public float speed { set { throw new System.NotImplementedException(); } }
	}

	public enum WrapMode
	{
		Loop,
	}

	public enum PlayMode
	{
		StopSameLayer,
	}

	public enum AnimationPlayMode
	{
		Stop,
		Queue,
	}

}
