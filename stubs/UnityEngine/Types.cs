// Stand-in for the Unity engine, which can't run here: values, input, time, stored preferences,
// the application and the 2D parts the scripts use. Nothing is drawn or heard; a Sprite is a named
// blank placeholder and a Rigidbody2D only keeps its constraints.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => default;

		public Vector3 normalized
		{
			get
			{
				float length = (float)Math.Sqrt(x * x + y * y + z * z);
				return length > 0 ? this * (1 / length) : zero;
			}
		}

		public void Normalize() => this = normalized;

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	/// <summary>A rotation about z, which is all this 2D game turns by.</summary>
	public struct Quaternion
	{
		internal float degrees;

		public static Quaternion identity => default;

		public static Quaternion Euler(float x, float y, float z) => new Quaternion { degrees = z };

		/// <summary>Turns from a toward b by the fraction t, the short way round.</summary>
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			float delta = ((b.degrees - a.degrees) % 360 + 540) % 360 - 180;
			return Euler(0, 0, a.degrees + delta * Math.Clamp(t, 0, 1));
		}
	}

	public static class Mathf
	{
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	}

	public struct Rect
	{
		float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time
	{
		/// <summary>The frame's time times timeScale; inside FixedUpdate, the fixed step.</summary>
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	/// <summary>The mouse, as the host sets it.</summary>
	public static class Input
	{
		/// <summary>In screen pixels from the bottom left.</summary>
		public static Vector3 mousePosition;
		static bool held, down, up;

		public static bool GetMouseButton(int button) => held;

		public static bool GetMouseButtonDown(int button) => down;

		public static bool GetMouseButtonUp(int button) => up;

		/// <summary>For the host: presses or lets go of the button before the next frame.</summary>
		public static void SetMouseButton(bool pressed)
		{
			down = pressed && !held;
			up = !pressed && held;
			held = pressed;
		}

		internal static void EndFrame() => down = up = false;
	}

	public static class Screen
	{
		public const int width = 960, height = 540;
	}

	/// <summary>A fixed orthographic camera at the origin, 100 pixels a unit.</summary>
	public class Camera
	{
		public static readonly Camera main = new Camera();

		public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3((p.x - Screen.width / 2f) / 100, (p.y - Screen.height / 2f) / 100, 0);

		public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x * 100 + Screen.width / 2f, p.y * 100 + Screen.height / 2f, 0);
	}

	/// <summary>Kept in a file, key=value a line, so that the next run remembers them.</summary>
	public static class PlayerPrefs
	{
		public static string file = "playerprefs.txt";
		static string loaded;
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (loaded != file)
				{
					loaded = file;
					values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(kv => kv[0], kv => int.Parse(kv[1])) : new Dictionary<string, int>();
				}
				return values;
			}
		}

		public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + kv.Value));
		}
	}

	public static class Application
	{
		public static int loadedLevel => Engine.level;

		/// <summary>The scene is swapped in at the end of the frame.</summary>
		public static void LoadLevel(int index) => Engine.pending = index;

		public static void Quit() => Engine.quit = true;

		public static void OpenURL(string url) => Console.WriteLine("open: " + url);
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	/// <summary>Plays nothing: it prints the sound's name, once while it is played frame after frame.</summary>
	public class AudioSource : Component
	{
		int lastFrame = -2;

		public void Play()
		{
			if (Engine.frame > lastFrame + 1)
				Console.WriteLine("sound: " + gameObject.name);
			lastFrame = Engine.frame;
		}
	}

	public enum RigidbodyConstraints2D { None = 0, FreezePositionY = 2, FreezeAll = 7 }

	public class Rigidbody2D : Component
	{
		public RigidbodyConstraints2D constraints;
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class Collision2D
	{
		public readonly Collider2D collider;

		internal Collision2D(Collider2D collider) => this.collider = collider;

		public Transform transform => collider.transform;
	}

	public class HideInInspector : Attribute
	{
	}
}
