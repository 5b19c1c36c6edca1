using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationCurve
	{
		public float Evaluate(float time) { throw new System.NotImplementedException(); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;
		public Vector3(float x, float y, float z) { throw new System.NotImplementedException(); }
		public static Vector3 zero { get { throw new System.NotImplementedException(); } }
		public static Vector3 up { get { throw new System.NotImplementedException(); } }
		public Vector3 normalized { get { throw new System.NotImplementedException(); } }
		public float magnitude { get { throw new System.NotImplementedException(); } }
		public static Vector3 Lerp(Vector3 from, Vector3 to, float t) { throw new System.NotImplementedException(); }
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime) { throw new System.NotImplementedException(); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { throw new System.NotImplementedException(); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { throw new System.NotImplementedException(); }
		public static Vector3 operator *(Vector3 a, float d) { throw new System.NotImplementedException(); }
		public static Vector3 operator /(Vector3 a, float d) { throw new System.NotImplementedException(); }
	}

	public struct Vector2
	{
		public Vector2(float x, float y) { throw new System.NotImplementedException(); }
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { throw new System.NotImplementedException(); } }
		public static Quaternion LookRotation(Vector3 forward) { throw new System.NotImplementedException(); }
		public static Quaternion Euler(Vector3 euler) { throw new System.NotImplementedException(); }
		public static Quaternion Slerp(Quaternion from, Quaternion to, float t) { throw new System.NotImplementedException(); }
		public static Vector3 operator *(Quaternion rotation, Vector3 point) { throw new System.NotImplementedException(); }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public Color(float r, float g, float b, float a) { throw new System.NotImplementedException(); }
		public static Color white { get { throw new System.NotImplementedException(); } }
		public static Color yellow { get { throw new System.NotImplementedException(); } }
		public static Color red { get { throw new System.NotImplementedException(); } }
		public static Color black { get { throw new System.NotImplementedException(); } }
		public static bool operator ==(Color lhs, Color rhs) { throw new System.NotImplementedException(); }
		public static bool operator !=(Color lhs, Color rhs) { throw new System.NotImplementedException(); }
	}

	public struct Color32
	{
		public Color32(byte r, byte g, byte b, byte a) { throw new System.NotImplementedException(); }
		public static implicit operator Color(Color32 c) { throw new System.NotImplementedException(); }
	}

	public struct Mathf
	{
		public const float Deg2Rad = 0.0174532924f;
		public static int FloorToInt(float f) { throw new System.NotImplementedException(); }
		public static int CeilToInt(float f) { throw new System.NotImplementedException(); }
		public static int RoundToInt(float f) { throw new System.NotImplementedException(); }
		public static float Floor(float f) { throw new System.NotImplementedException(); }
		public static float Ceil(float f) { throw new System.NotImplementedException(); }
		public static float Lerp(float a, float b, float t) { throw new System.NotImplementedException(); }
		public static float Clamp(float value, float min, float max) { throw new System.NotImplementedException(); }
		public static int Clamp(int value, int min, int max) { throw new System.NotImplementedException(); }
		public static float Sin(float f) { throw new System.NotImplementedException(); }
		public static float Cos(float f) { throw new System.NotImplementedException(); }
		public static int Max(int a, int b) { throw new System.NotImplementedException(); }
		public static int Min(int a, int b) { throw new System.NotImplementedException(); }
	}

}
