using UnityEngine;
using Xunit;

// The engine is static: tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Drives the game through the player's own calls, with PlayerPrefs and the config text in files of the test's own.
public abstract class Play : IDisposable
{
	readonly StringWriter output = new StringWriter ();
	readonly string folder = Directory.CreateTempSubdirectory ().FullName;
	int read;

	protected Play ()
	{
		Console.SetOut (output);
		PlayerPrefs.file = Path.Combine (folder, "prefs");
		GameContext.typeAdmob = GameContext.ADMOB_GOOOGLE;
	}

	// Starts the player; a null config leaves the config file missing.
	protected string Start (string config = "1", params string[] args)
	{
		string path = Path.Combine (folder, "config");
		File.Delete (path);
		if (config != null)
			File.WriteAllText (path, config);
		Player.Start (["--config", "file://" + path, .. args]);
		return Run ();
	}

	// Plays the commands and answers what they printed.
	protected string Run (params string[] commands)
	{
		foreach (var command in commands)
			Player.Command (command);
		string text = output.ToString ();
		string printed = text [read..];
		read = text.Length;
		return printed;
	}

	protected static Manager Game => Manager.Instance ();

	// Screen pixels of a board cell's centre at 320x480.
	protected static string Cell (int row, int column) => (178 + (column - 6) * 36) + "," + (258 + (row - 11) * 36) + " 36x36";

	// Chooses the falling piece, moves it by that many columns and drops it until it locks, answering what that printed.
	protected string Drop (int piece, int columns)
	{
		Game.curObjectId = piece;
		string move = columns < 0 ? "tap left" : "tap right";
		return Run ([.. Enumerable.Repeat (move, Math.Abs (columns)), "hold down 0.5"]);
	}

	public void Dispose ()
	{
		Console.SetOut (new StreamWriter (Console.OpenStandardOutput ()) { AutoFlush = true });
		Directory.Delete (folder, true);
	}
}
