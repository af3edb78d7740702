// Stand-in for the Unity engine (not to be had here): the loaded scene and the frame loop that the player drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at, repeat;
		}

		public static List<GameObject> objects = new List<GameObject> ();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static bool quit;
		internal static string level;
		internal static List<Invocation> invokes = new List<Invocation> ();
		static List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)> ();
		static List<Component> waking; // set while a scene is built: its Awake calls wait for the whole scene
		static int frames;

		public static IEnumerable<GameObject> Live () => objects.Where (g => g.active && !g.destroyed);

		internal static void Awake (Component c)
		{
			if (waking != null)
				waking.Add (c);
			else
				c.Call ("Awake");
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			if (Step (owner, routine))
				routines.Add ((owner, routine));
		}

		// Runs a coroutine to its next yield; answers whether it goes on.
		static bool Step (MonoBehaviour owner, IEnumerator routine)
		{
			try {
				return !owner.destroyed && routine.MoveNext ();
			} catch (Exception e) {
				Debug.Log (e);
				return false;
			}
		}

		public static void Frame ()
		{
			Time.time = ++frames * Time.deltaTime;
			var behaviours = Live ().SelectMany (g => g.GetComponents<MonoBehaviour> ()).ToList ();
			foreach (var b in behaviours.Where (b => !b.started).ToList ()) {
				b.started = true;
				b.Call ("Start");
			}
			foreach (var b in behaviours)
				b.Call ("Update");
			foreach (var i in invokes.ToList ()) {
				if (invokes.Contains (i) && i.at <= Time.time + 0.001f) {
					i.at += i.repeat;
					i.owner.Call (i.method);
				}
			}
			foreach (var r in routines.ToList ())
				if (!Step (r.owner, r.routine))
					routines.Remove (r);
			foreach (var g in objects.Where (g => g.dieAt <= Time.time).ToList ())
				Object.Destroy (g);
			Input.wasFire = Input.fire;
			Input.wasEscape = Input.escape;
			if (level != null)
				Load ();
			objects.RemoveAll (g => g.destroyed);
			invokes.RemoveAll (i => i.owner.destroyed);
		}

		// The level's objects go, those kept with DontDestroyOnLoad stay, and the named scene is built.
		static void Load ()
		{
			string name = level;
			level = null;
			foreach (var g in objects.Where (g => !g.kept))
				Object.Destroy (g);
			waking = new List<Component> ();
			scenes [name] ();
			var wake = waking;
			waking = null;
			foreach (var c in wake)
				c.Call ("Awake");
		}

		public static void Reset ()
		{
			foreach (var g in objects)
				Object.Destroy (g);
			objects.Clear ();
			invokes.Clear ();
			routines.Clear ();
			level = null;
			quit = false;
			frames = 0;
			Time.time = 0;
			Input.fire = Input.escape = Input.wasFire = Input.wasEscape = false;
		}
	}
}
