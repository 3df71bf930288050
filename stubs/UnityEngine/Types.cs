// A plain stand-in for the engine's value types, input, GUI, audio, light and physics parts, not
// the engine: only the members that the scripts and the example host call. Nothing is drawn or
// heard; labels and sounds are recorded in Engine for the host to read.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		internal static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			var Half = angle * Math.PI / 360;
			var Axis = axis * (float)(Math.Sin(Half) / axis.magnitude);
			return new Quaternion(Axis.x, Axis.y, Axis.z, (float)Math.Cos(Half));
		}

		/// <summary>Turns about z, then x, then y, as the engine does.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var Axis = new Vector3(q.x, q.y, q.z);
			var Twice = Vector3.Cross(Axis, v) * 2;
			return v + Twice * q.w + Vector3.Cross(Axis, Twice);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
	}

	public class GUIStyle { }

	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style) { Engine.Labels.Add(text); }
	}

	/// <summary>
	/// The size here is fixed at 1024 by 768, unlike Unity's, which reports the real screen.
	/// </summary>
	public static class Screen
	{
		public static bool showCursor = true;
		public static int width = 1024;
		public static int height = 768;
	}

	public static class Time
	{
		public static float time => Engine.Frames / (float)Engine.FramesPerSecond;
	}

	/// <summary>
	/// Unity's Random.value can return 1; this one stays below 1.
	/// </summary>
	public static class Random
	{
		private static readonly System.Random Source = new System.Random();

		/// <summary>From 0 up to, not including, 1.</summary>
		public static float value => Source.Next(1 << 24) / (float)(1 << 24);
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.Keys.Contains(key); }
		public static bool GetButton(string buttonName) { return Engine.Buttons.Contains(buttonName); }
	}

	public static class Application
	{
		public static void Quit() { Engine.Quitted = true; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;

		public void Stop() { Engine.Sounds.Add((Time.time, "stop " + name)); }
		/// <summary>
		/// The clip is only recorded and the volume is not applied, whereas in Unity the source's
		/// volume scales a one-shot.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { Engine.Sounds.Add((Time.time, "play " + clip.name)); }
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	/// <summary>A sphere: radius is its reach.</summary>
	public class Collider : Component
	{
		public bool isTrigger;
		public float radius = 0.5f;
	}
}
