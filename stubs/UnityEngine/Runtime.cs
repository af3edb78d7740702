// Stand-in for the Unity engine (not to be had here): values, input, physics and the static services the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static readonly Vector3 zero = new Vector3 (0, 0, 0), one = new Vector3 (1, 1, 1);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator - (Vector3 a) => a * -1;
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator / (Vector3 a, float d) => a * (1 / d);
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion ();
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds (Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public bool Contains (Vector3 p) => Math.Abs (p.x - center.x) <= size.x / 2 && Math.Abs (p.y - center.y) <= size.y / 2;
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		// Hits the front-most object whose renderer's bounds hold the point.
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance)
		{
			var found = Engine.Live ().Select (g => g.GetComponent<Renderer> ()).Where (r => r != null && r.bounds.Contains (ray.origin))
				.OrderBy (r => r.transform.position.z).FirstOrDefault ();
			hit = new RaycastHit { transform = found?.transform };
			return found != null;
		}
	}

	public enum KeyCode { Escape }

	// The player sets the coming frame's state; the frame loop keeps the last one to tell presses from releases.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool fire, escape;
		internal static bool wasFire, wasEscape;

		public static bool GetKeyDown (KeyCode key) => escape && !wasEscape;
		public static bool GetKeyUp (KeyCode key) => !escape && wasEscape;
		public static bool GetButton (string button) => fire;
		public static bool GetButtonUp (string button) => !fire && wasFire;
		public static bool GetMouseButtonDown (int button) => fire && !wasFire;
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
	}

	public static class Time
	{
		public const float deltaTime = 0.02f;
		public static float time;
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		public static int Range (int min, int max) => min < max ? generator.Next (min, max) : min;
		public static float Range (float min, float max) => min + (float)generator.NextDouble () * (max - min);
	}

	public static class Screen
	{
		public static int width = 320, height = 480;
	}

	public static class Application
	{
		public static void LoadLevel (string name) => Engine.level = name;
		public static void Quit () => Engine.quit = true;
		public static void OpenURL (string url) => Debug.Log ("OpenURL " + url);
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	// Kept as key=value lines in a file, so what is stored outlasts a run.
	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, string> values;

		public static string file {
			get => path;
			set {
				path = value;
				values = File.Exists (value) ? File.ReadAllLines (value).Select (l => l.Split ('=', 2)).ToDictionary (p => p [0], p => p [1]) : new Dictionary<string, string> ();
			}
		}

		static PlayerPrefs () => file = "PlayerPrefs.txt";

		public static string GetString (string key) => values.TryGetValue (key, out var value) ? value : "";
		public static int GetInt (string key) => int.TryParse (GetString (key), out var value) ? value : 0;

		public static void SetString (string key, string value)
		{
			values [key] = value;
			Save ();
		}

		public static void SetInt (string key, int value) => SetString (key, value.ToString ());
		public static void Save () => File.WriteAllLines (path, values.Select (p => p.Key + "=" + p.Value));
	}

	// Fetches the text of an http(s) or file: address while it is made, so its download has ended by the next frame;
	// data is empty when that fails.
	public class WWW
	{
		static readonly HttpClient http = new HttpClient ();
		public readonly string data = "";

		public WWW (string url)
		{
			try {
				data = url.StartsWith ("file:") ? File.ReadAllText (new Uri (url).LocalPath) : http.GetStringAsync (url).Result;
			} catch (Exception) {
			}
		}
	}

	// No Android device here: a static call prints the class and method it would reach.
	public class AndroidJavaObject : IDisposable
	{
		readonly string className;

		public AndroidJavaObject (string className) => this.className = className;

		public T GetStatic<T> (string field) => (T)(object)new AndroidJavaObject (className + "." + field);
		public void CallStatic (string method, params object[] args) => Debug.Log ("Android: " + className + "." + method + "()");
		public void Dispose () { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className) { }
	}
}
