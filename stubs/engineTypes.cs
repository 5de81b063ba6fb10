// Stand-in for the game engine's components and values (namespace UnityEngine): transforms, camera,
// animators that remember the state last played, particles, a rigidbody whose impulses add to its
// velocity, audio, sprites, colliders, input for one frame, time, the application, saved values kept in
// a text file, random numbers and the math the scripts call. Only the members the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}

	public class Camera : Component
	{
		public float aspect;
		public float orthographicSize;
	}

	public class Animator : Component
	{
		/// <summary>The state last played (the host reads it).</summary>
		public string state;

		public void Play(string stateName) => Play(stateName, 0, 0);

		public void Play(string stateName, int layer, float normalizedTime) => state = stateName;

		// Nothing is animated here; the state last played is kept.
		public void Stop() { }
	}

	public class AnimationState
	{
		public float speed = 1;
		public float time;
	}

	public class Animation : Component
	{
		/// <summary>The clip last played (the host reads it).</summary>
		public string state;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string clip] => states.TryGetValue(clip, out var s) ? s : states[clip] = new AnimationState();

		public void Play(string clip) => state = clip;

		public void Rewind(string clip) => this[clip].time = 0;

		// Nothing is animated here; the clip last played is kept.
		public void Stop() { }
	}

	public class ParticleSystem : Component
	{
		public Color startColor;
		public bool isPlaying;

		public void Play() => isPlaying = true;

		public void Clear() { }
	}

	public enum ForceMode { Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		// Mass 1: an impulse adds to the velocity. Nothing is simulated after it.
		public void AddForce(float x, float y, float z, ForceMode mode)
		{
			velocity = new Vector3(velocity.x + x, velocity.y + y, velocity.z + z);
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;

		public void Play() => isPlaying = true;

		public void Stop() => isPlaying = false;
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Collider : Component { }

	public class BoxCollider : Collider { }

	public class Collision
	{
		public GameObject gameObject { get; }

		public Collision(GameObject other) { gameObject = other; }
	}

	public enum KeyCode { Escape, LeftArrow, RightArrow, Z }

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>Input for one frame, set by the host and cleared after the frame.</summary>
	public static class Input
	{
		internal static HashSet<string> keysDown = new HashSet<string>();
		internal static HashSet<string> keysUp = new HashSet<string>();
		internal static bool mouseDown;
		internal static bool mouseUp;

		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount => touches.Length;

		public static Touch GetTouch(int index) => touches[index];

		public static bool GetKeyDown(string name) => keysDown.Contains(name);

		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(Name(key));

		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(Name(key));

		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

		static string Name(KeyCode key) => key == KeyCode.LeftArrow ? "left" : key == KeyCode.RightArrow ? "right" : key.ToString().ToLowerInvariant();

		internal static void Clear()
		{
			keysDown.Clear();
			keysUp.Clear();
			mouseDown = mouseUp = false;
			touches = new Touch[0];
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

	public static class Application
	{
		public static int targetFrameRate;
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

		/// <summary>Ends the run: the host stops at its next step.</summary>
		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			EngineHost.quit = true;
		}
	}

	/// <summary>
	/// Saved values, kept in a text file (one "key, type, value" line each, tab-separated) so that a
	/// second start reads what the first saved. The file's place comes from PLAYERPREFS_FILE, else
	/// playerprefs.txt in the working folder; a host may set path.
	/// </summary>
	public static class PlayerPrefs
	{
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
		static Dictionary<string, object> values;
		static string loadedFrom;

		static Dictionary<string, object> Values()
		{
			if (values != null && loadedFrom == path) return values;
			loadedFrom = path;
			values = new Dictionary<string, object>();
			if (File.Exists(path))
				foreach (var parts in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
					values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2]) : parts[2];
			return values;
		}

		static void Set(string key, object value)
		{
			Values()[key] = value;
			File.WriteAllLines(path, values.Select(v => v.Key + "\t" + (v.Value is int ? "int" : "string") + "\t" + v.Value));
		}

		public static int GetInt(string key) => Values().TryGetValue(key, out var v) && v is int i ? i : 0;

		public static string GetString(string key) => Values().TryGetValue(key, out var v) && v is string s ? s : "";

		public static bool HasKey(string key) => Values().ContainsKey(key);

		public static void SetInt(string key, int value) => Set(key, value);

		public static void SetString(string key, string value) => Set(key, value);
	}

	/// <summary>Seeded the same at every start, so a run can be repeated.</summary>
	public static class Random
	{
		static System.Random random = new System.Random(1);

		/// <summary>A float from min to max, both included.</summary>
		public static float Range(float min, float max) => min + (float)(random.Next() / (double)(int.MaxValue - 1)) * (max - min);

		/// <summary>An int from min to max, max excluded.</summary>
		public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);

		public static float SmoothStep(float from, float to, float t)
		{
			t = Clamp(t, 0, 1);
			t = -2f * t * t * t + 3f * t * t;
			return to * t + from * (1f - t);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public float magnitude => (float)Math.Sqrt(x * x + y * y);

		public void Normalize()
		{
			float m = magnitude;
			this = m > 1e-5f ? new Vector2(x / m, y / m) : new Vector2(0, 0);
		}

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y) : this(x, y, 0) { }

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Quaternion { }

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}
}
