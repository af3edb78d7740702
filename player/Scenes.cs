/*
 * Builds the two scenes that Player.Start registers in Engine.scenes. Engine.Load runs one builder
 * and holds back every Awake until it returns, so fields set right after AddComponent are in place
 * when Awake runs. Sizes are given in pixels and positions in world units, at 100 pixels to a
 * unit.
 */
using UnityEngine;

// The two scenes, built in code with what their scene files would hold. Sprites are blank: a size, no picture.
public static class Scenes
{
	/// <summary>
	/// Null leaves StartGame's own _urlFileTXT in place; Player.Start resets this on each start and
	/// sets it from --config.
	/// </summary>
	public static string config;

	public static void MainScreen ()
	{
		new GameObject ("Main Camera").AddComponent<Camera> ();
		var game = new GameObject ("StartGame").AddComponent<StartGame> ();
		game.backClip = new AudioClip ("backClip", 60);
		if (config != null)
			game._urlFileTXT = config;
		var admob = new GameObject ("ShowAdmob").AddComponent<ShowAdmob> ();
		admob.adUnitID = "banner-unit";
		admob.interUnitID = "interstitial-unit";
		new GameObject ("StartAppAds").AddComponent<StartAppAds> ();
		new GameObject ("StartAppBackPlugin").AddComponent<StartAppBackPlugin> ();
		// On a 320x480 screen, (0, 0.8) maps to 160 + 0 and 240 + 80, which is the "start 160,320"
		// the tests look for.
		Sprite ("start", 0, 0.8f, 160, 50);
		Sprite ("sound", 0, 0.1f, 160, 50).AddComponent<Animator> ().SetBool ("soundEnabled", true);
		Sprite ("SMore", -0.6f, -0.6f, 100, 50);
		Sprite ("bigone", 0.6f, -0.6f, 100, 50);
		Sprite ("exit", 0, -1.3f, 160, 50);
		// Three bubbles sit at x -1, 0 and 1; the middle one is 0.4 lower, at 1.5 against 1.9.
		for (int i = 0; i < 3; i++)
			Sprite ("bubble" + i, i - 1, 1.9f - i % 2 * 0.4f, 40, 40).AddComponent<Bubble> ();
	}

	public static void GameScreen ()
	{
		new GameObject ("Main Camera").AddComponent<Camera> ();
		var screen = new GameObject ("GameScreen");
		var manager = screen.AddComponent<Manager> ();
		screen.AddComponent<Control> ();
		// Every public AudioClip field of Manager gets a clip named after the field, so a look
		// line such as "sound pauseClip" names the field.
		foreach (var field in typeof(Manager).GetFields ())
			if (field.FieldType == typeof(AudioClip))
				field.SetValue (manager, new AudioClip (field.Name, 1));
		manager.items = new GameObject[7];
		for (int i = 0; i < 7; i++)
			(manager.items [i] = Prefab ("square" + i, 36, 36)).AddComponent<ScalePrefab> ();
		manager.levelValues = new int[] { 5, 10, 15, 20, 25, 30, 35, 40, 45 };
		manager.gameOver = Prefab ("gameOver", 200, 80);
		manager.gameObjectNumbers = new GameObject[11];
		// Indices 0 to 9 hold the digits and index 10 holds the plus sign.
		for (int i = 0; i < 11; i++)
			manager.gameObjectNumbers [i] = Prefab (i < 10 ? i.ToString () : "+", 12, 22);
		manager.partical = Prefab ("partical", 10, 10);
		manager.speed = 1;
		manager.isEndGame = false;
		Sprite ("background_table", 0, 0, 360, 720).AddComponent<Scale> ();
		Sprite ("box_brick", 2.5f, 2.6f, 140, 100);
		Sprite ("box_score", 2.5f, 1.2f, 70, 30);
		Sprite ("box_best", 2.5f, 0.6f, 70, 30);
		string[] buttons = { "left", "right", "down", "circle", "pause_resume", "exit" };
		// The buttons sit 0.6 units apart from x -1.5 to 1.5 at y -4.1, so on a 320x480 screen
		// exit lands at 310,-170.
		for (int i = 0; i < buttons.Length; i++)
			Sprite (buttons [i], i * 0.6f - 1.5f, -4.1f, 50, 50).AddComponent<Scale> ();
		GameObject.Find ("pause_resume").AddComponent<Animator> ().SetBool ("isPaused", false);
		new GameObject ("squarePool").AddComponent<SpawnPool> ();
	}

	static GameObject Sprite (string name, float x, float y, float width, float height)
	{
		var sprite = new GameObject (name);
		sprite.transform.position = new Vector3 (x, y, 0);
		sprite.AddComponent<Renderer> ().size = new Vector3 (width / 100, height / 100, 0);
		return sprite;
	}

	// A prefab is no scene object: it neither updates, renders, nor is found.
	static GameObject Prefab (string name, float width, float height)
	{
		var prefab = Sprite (name, 0, 0, width, height);
		Engine.objects.Remove (prefab);
		return prefab;
	}
}
