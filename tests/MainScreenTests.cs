/*
 * Checks the main menu by starting the player through Play and asserting on the text that commands
 * print, on stored PlayerPrefs and on Engine.quit. Each Start writes the config file and restarts
 * the player, and Run returns only what was printed since the previous call, so each look reflects
 * just the commands before it. PlayerPrefs stay in the test's own file across Start calls within
 * one test, which the launch test relies on.
 */
using UnityEngine;
using Xunit;

public class MainScreenTests : Play
{
	[Fact]
	public void FirstLaunchStoresSoundOnAndLaterLaunchesFollowTheStoredState ()
	{
		string look = Start () + Run ("look");
		Assert.Equal ("true", PlayerPrefs.GetString ("soundEnabled"));
		Assert.Contains ("sound backClip", look);
		// Storing false before the second Start acts as a later launch with sound off, so the
		// button's look line shows the stored False.
		PlayerPrefs.SetString ("soundEnabled", "false");
		look = Start () + Run ("look");
		Assert.Contains ("sound 160,250 160x50 [soundEnabled, False]", look);
		Assert.DoesNotContain ("sound backClip", look);
	}

	[Fact]
	public void SoundButtonStopsAndResumesTheMusicOrStartsItAnew ()
	{
		Start ();
		Assert.DoesNotContain ("sound backClip", Run ("tap sound", "look"));
		Assert.Equal ("false", PlayerPrefs.GetString ("soundEnabled"));
		Assert.Contains ("sound backClip", Run ("tap sound", "look"));
		Assert.Equal ("true", PlayerPrefs.GetString ("soundEnabled"));
		// Three taps leave sound off; after 61 seconds no one-shot audio object may remain, and
		// the fourth tap must still bring the music back.
		Run ("tap sound", "wait 61");
		Assert.Null (GameObject.Find ("One shot audio"));
		Assert.Contains ("sound backClip", Run ("tap sound", "look"));
	}

	[Fact]
	public void StartLoadsTheGameScreen ()
	{
		Start ();
		Assert.Contains ("background_table", Run ("tap start", "look"));
	}

	[Fact]
	public void ExitAndEscapeQuitTheGame ()
	{
		Start ();
		Run ("tap exit");
		Assert.True (Engine.quit);
		Start ();
		Assert.DoesNotContain ("sound backClip", Run ("key escape", "look"));
		Assert.True (Engine.quit);
	}

	[Fact]
	public void MoreGamesOpensTheDeveloperPage ()
	{
		Start ();
		string printed = Run ("tap SMore");
		Assert.Contains ("OpenURL https://", printed);
		Assert.Contains ("open url", printed);
	}

	[Fact]
	public void BigOneCallsTheActivity ()
	{
		Start ();
		Assert.Contains ("Android: com.unity3d.player.UnityPlayer.currentActivity.startBigOne()", Run ("tap bigone"));
	}

	[Theory]
	[InlineData ("1", "type admob 1", "HandleInterstitialLoaded event received.")]
	[InlineData ("2", "type admob 2", "StartApp: AUTOMATIC banner at the TOP")]
	public void ConfigTextChoosesTheAdNetwork (string config, string type, string setUp)
	{
		// Start returns what the player printed while starting, including the ad network setup.
		string printed = Start (config);
		Assert.Contains (type, printed);
		Assert.Contains (setUp, printed);
	}

	[Theory]
	[InlineData (null)]
	[InlineData ("none")]
	public void AFailedConfigKeepsAdMobAndTheGameStillPlays (string config)
	{
		string printed = Start (config);
		Assert.Contains ("type admob 1", printed);
		Assert.Contains ("HandleInterstitialLoaded", printed);
		// The pattern accepts any square number and any x, even negative, as long as a 36x36
		// square sits at y 546.
		Assert.Matches (@"square\d -?\d+,546 36x36", Run ("tap start", "wait 1.1", "look"));
		printed = Run ("tap pause_resume", "tap exit", "look");
		Assert.Contains ("start 160,320", printed);
		Assert.DoesNotContain ("Exception", printed);
	}

	[Fact]
	public void EscapeReleasedShowsTheBackAd ()
	{
		Start ();
		Assert.Contains ("StartApp: back ad shown", Run ("key escape"));
		Assert.True (Engine.quit);
	}

	[Fact]
	public void BubblesShrinkAndGrowBackAgainAndAgain ()
	{
		Start ();
		var widths = new List<int> ();
		for (int i = 0; i < 80; i++)
			widths.Add (int.Parse (Run ("wait 0.1", "look").Split ('\n') [0].Split (' ') [2].Split ('x') [0]));
		int shrunk = widths.FindIndex (w => w < 39);
		// Max keeps the search start at zero when FindIndex returned -1 because nothing shrank.
		int grown = widths.FindIndex (Math.Max (shrunk, 0), w => w == 40);
		Assert.InRange (widths.Min (), 36, 39);
		Assert.InRange (shrunk, 0, grown);
		Assert.Contains (Enumerable.Range (1, 79), i => widths [i - 1] < widths [i] && widths [i] < 40);
		// A width below 39 after grown shows that the shrinking repeats.
		Assert.Contains (widths.Skip (grown), w => w < 39);
	}
}
