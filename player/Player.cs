using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The start: builds the MainScreen, then plays the typed commands, one a line, until the input ends or the game quits.
public static class Player
{
	public static void Main (string[] args)
	{
		Start (args);
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Command (line);
	}

	// Arguments: [--config URL] [-screen-width W -screen-height H]
	public static void Start (string[] args)
	{
		Engine.Reset ();
		Scenes.config = null;
		Screen.width = 320;
		Screen.height = 480;
		for (int i = 0; i + 1 < args.Length; i++) {
			if (args [i] == "--config")
				Scenes.config = args [i + 1];
			else if (args [i] == "-screen-width")
				Screen.width = int.Parse (args [i + 1]);
			else if (args [i] == "-screen-height")
				Screen.height = int.Parse (args [i + 1]);
		}
		Engine.scenes ["MainScreen"] = Scenes.MainScreen;
		Engine.scenes ["GameScreen"] = Scenes.GameScreen;
		Application.LoadLevel ("MainScreen");
		Engine.Frame (); // loads the MainScreen at its end
		Engine.Frame (); // starts it
	}

	public static void Command (string line)
	{
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = words.Length > 0 ? words [0] : "";
		try {
			if (verb == "tap" && words.Length == 2)
				Press (words [1], 1);
			else if (verb == "hold" && words.Length == 3)
				Press (words [1], Frames (words [2]));
			else if (line.Trim () == "key escape") {
				Input.escape = true;
				Engine.Frame ();
				Input.escape = false;
				Engine.Frame ();
			} else if (verb == "wait" && words.Length == 2)
				Wait (Frames (words [1]));
			else if (line.Trim () == "look")
				Look ();
			else
				Console.WriteLine ("unknown command: " + line + " (tap NAME, hold NAME SECONDS, key escape, wait SECONDS, look)");
		} catch (FormatException) {
			Console.WriteLine ("not a number of seconds: " + line);
		}
	}

	static int Frames (string seconds) => (int)Math.Round (float.Parse (seconds, CultureInfo.InvariantCulture) / Time.deltaTime);

	static void Wait (int frames)
	{
		for (int i = 0; i < frames; i++)
			Engine.Frame ();
	}

	// The mouse is pressed over the object for that many frames and released in the next.
	static void Press (string name, int frames)
	{
		var target = GameObject.Find (name);
		if (target == null) {
			Console.WriteLine ("no object named " + name + " on the screen");
			return;
		}
		Input.mousePosition = Camera.main.WorldToScreenPoint (target.transform.position);
		Input.fire = true;
		Wait (Math.Max (frames, 1));
		Input.fire = false;
		Engine.Frame ();
	}

	// Each visible sprite as "name x,y widthxheight" in screen pixels as the camera shows them, top first, with its animator's values, then the
	// sounds that play.
	static void Look ()
	{
		var camera = Camera.main;
		var sprites = from g in Engine.Live ()
		              let r = g.GetComponent<Renderer> ()
		              where r != null && r.enabled
		              let b = r.bounds
		              let a = g.GetComponent<Animator> ()
		              let p = camera.WorldToScreenPoint (b.center)
		              let x = (int)Math.Round (p.x)
		              let y = (int)Math.Round (p.y)
		              orderby -y, x
		              select $"{g.name.Replace ("(Clone)", "")} {x},{y} {Math.Round (b.size.x * 100)}x{Math.Round (b.size.y * 100)}{(a == null ? "" : " " + string.Join (" ", a.bools))}";
		foreach (var sprite in sprites)
			Console.WriteLine (sprite);
		foreach (var source in Engine.Live ().Select (g => g.GetComponent<AudioSource> ()).Where (s => s != null && s.isPlaying))
			Console.WriteLine ("sound " + source.clip.name);
	}
}
