// Stand-in for the Unity engine (UnityEngine): a plain stand-in for its data types, assets,
// audio, 2D collider and attributes. Assets are named blank placeholders; no sound device.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		/// <summary>
		/// Prints up to two decimals with bare commas, unlike Unity, which prints fixed decimals
		/// with a space after each comma.
		/// </summary>
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##},{1:0.##},{2:0.##})", x, y, z); }
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static implicit operator Color(Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		/// <summary>
		/// Unity instead writes colors as RGBA(...) with three decimals.
		/// </summary>
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##},{1:0.##},{2:0.##},{3:0.##})", r, g, b, a); }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Sprite : Object
	{
		/// <summary>host side: a named blank placeholder</summary>
		public Sprite(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		/// <summary>host side: a named blank placeholder</summary>
		public AudioClip(string name) { this.name = name; }
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Camera : Behaviour { }

	/// <summary>Prints what it plays.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() { PlayOneShot(clip); }
		public void PlayOneShot(AudioClip c) { Console.WriteLine("play " + (c == null ? "(none)" : c.name)); }
	}

	public class BoxCollider2D : Behaviour
	{
		public Vector2 size;
		public bool isTrigger;
	}

	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	/// <summary>
	/// The required type is ignored here; Unity also adds that component whenever this one is
	/// added.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
