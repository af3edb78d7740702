// Stand-in for the Unity engine (not to be had here): objects, game objects and the components the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Alive (Object o) => !ReferenceEquals (o, null) && !o.destroyed;
		// Unity's rule: a destroyed object equals null and converts to false.
		public static bool operator == (Object a, Object b) => Alive (a) && Alive (b) ? ReferenceEquals (a, b) : Alive (a) == Alive (b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public static implicit operator bool (Object o) => Alive (o);

		/// <summary>
		/// This marks the object at once, so it equals null straight away; Unity delays the actual
		/// destruction until after the current Update loop.
		/// </summary>
		public static void Destroy (Object o)
		{
			o.destroyed = true;
			if (o is GameObject g)
				foreach (var c in g.comps)
					c.destroyed = true;
		}

		public static void DontDestroyOnLoad (Object o) => ((GameObject)o).kept = true;

		/// <summary>
		/// The rotation is ignored, and each component is copied shallowly with MemberwiseClone, so
		/// a copied Animator shares its bools dictionary with the original; Unity clones the
		/// components instead.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject (source.name + "(Clone)", source.comps);
			copy.transform.position = position;
			return copy;
		}

		public static T FindObjectOfType<T> () where T : Object => Engine.Live ().SelectMany (g => g.GetComponents<T> ()).FirstOrDefault ();
	}

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component> ();
		internal bool active = true, kept;
		internal float dieAt = float.MaxValue;
		public Transform transform;

		public GameObject (string name = "New Game Object") : this (name, new Component[] { new Transform () })
		{
		}

		internal GameObject (string name, IEnumerable<Component> from)
		{
			this.name = name;
			Engine.objects.Add (this);
			foreach (var c in from.Where (c => !c.destroyed))
				Add (c.Copy ());
		}

		public static GameObject Find (string name) => Engine.Live ().FirstOrDefault (g => g.name == name);

		internal IEnumerable<T> GetComponents<T> () => comps.Where (c => !c.destroyed).OfType<T> ();

		public T GetComponent<T> () => GetComponents<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component => (T)Add ((T)Activator.CreateInstance (typeof (T), true));

		Component Add (Component c)
		{
			c.gameObject = this;
			comps.Add (c);
			if (c is Transform t)
				transform = t;
			Engine.Awake (c);
			return c;
		}

		public void SetActive (bool value) => active = value;

		public void SendMessage (string method)
		{
			foreach (var c in GetComponents<Component> ().ToList ())
				c.Call (method);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		internal Component Copy () => (Component)MemberwiseClone ();

		// Calls a message such as Start or Update; an exception is printed and the frame goes on.
		internal void Call (string method)
		{
			var m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || destroyed)
				return;
			try {
				m.Invoke (this, null);
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException);
			}
		}
	}

	public class Transform : Component
	{
		public Vector3 position, localScale = Vector3.one;
		/// <summary>
		/// With no parents, localPosition is the same as position here, unlike Unity, where it is
		/// relative to the parent.
		/// </summary>
		public Vector3 localPosition { get => position; set => position = value; }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public static void print (object message) => Debug.Log (message);

		public void InvokeRepeating (string method, float time, float repeatRate) =>
			Engine.invokes.Add (new Engine.Invocation { owner = this, method = method, at = Time.time + time, repeat = repeatRate });

		public void CancelInvoke () => Engine.invokes.RemoveAll (i => ReferenceEquals (i.owner, this));

		public void StartCoroutine (IEnumerator routine) => Engine.StartCoroutine (this, routine);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Vector3 size; // the sprite's size in world units, as the scene gives it

		public Bounds bounds => new Bounds (transform.position, new Vector3 (size.x * Math.Abs (transform.localScale.x), size.y * Math.Abs (transform.localScale.y), 0));
	}

	public class Animator : Component
	{
		internal Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public bool GetBool (string name) => bools.TryGetValue (name, out var value) && value;

		public void SetBool (string name, bool value) => bools [name] = value;
	}

	public class Camera : Component
	{
		/// <summary>
		/// This answers the first live camera of any name or tag, whereas Unity's Camera.main takes
		/// the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => FindObjectOfType<Camera> ();

		// 100 screen pixels a world unit, the screen's centre at the world's origin.
		public Ray ScreenPointToRay (Vector3 p) => new Ray { origin = new Vector3 ((p.x - Screen.width / 2f) / 100, (p.y - Screen.height / 2f) / 100, 0) };
		public Vector3 WorldToScreenPoint (Vector3 p) => new Vector3 (Screen.width / 2f + p.x * 100, Screen.height / 2f + p.y * 100, 0);
	}

	public class AudioClip : Object
	{
		public float length;

		public AudioClip (string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	// No sound is made: a source only knows its clip and whether it plays.
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool isPlaying;

		public void Play () => isPlaying = true;

		public void Stop () => isPlaying = false;

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position)
		{
			var go = new GameObject ("One shot audio");
			go.transform.position = position;
			var source = go.AddComponent<AudioSource> ();
			source.clip = clip;
			source.Play ();
			go.dieAt = Time.time + clip.length;
		}
	}
}

namespace UnityEngine.UI
{
}
