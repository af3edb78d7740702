/*
 * Plays the game screen through player commands and checks the text they print, mostly look lines
 * of the form "name x,y widthxheight", along with the stored best score and ad messages. The
 * constructor runs Start and a tap on start, so each test begins with that done. Tests that need
 * other settings call Start again with their own arguments. Screen positions follow the stub
 * camera: 100 pixels to a unit, around the screen's centre.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameScreenTests : Play
{
	public GameScreenTests ()
	{
		Start ();
		Run ("tap start");
	}

	[Fact]
	public void GameStartsWithScoreBestAndAPieceThatFallsEachSecond ()
	{
		PlayerPrefs.SetInt ("best", 7);
		Start ();
		string look = Run ("look", "tap start", "wait 3.1", "look");
		Assert.Contains ("start 160,320", look);
		Assert.Contains ("\n0 413,360 12x22", look);
		Assert.Contains ("\n7 413,300 12x22", look);
		Assert.Contains ("exit 310,-170 50x50", look);
		Assert.Equal (8, look.Split ('\n').Count (l => l.StartsWith ("square")));
		// Rows are 36 pixels apart, the squares' size, so 510, 546 and 582 are the three rows
		// above 474.
		Assert.Matches (@"square\d -?\d+,474 36x36", look);
		Assert.DoesNotMatch (@"square\d -?\d+,(582|546|510) 36x36", look);
		Assert.Contains ("sound startGameClip", Start () + Run ("tap start", "look"));
	}

	[Fact]
	public void PieceMovesToTheWallAndTurns ()
	{
		Game.curObjectId = 2;
		string look = Run ("tap right", "tap right", "tap right", "tap right", "look");
		Assert.Contains (Cell (20, 7), look);
		Assert.Contains (Cell (20, 10), look);
		look = Run ("tap circle", "look");
		Assert.Contains (Cell (17, 7), look);
		Assert.DoesNotContain (Cell (20, 8), look);
	}

	[Fact]
	public void BlocksAndTheFloorStopMovesAndTurns ()
	{
		Drop (1, -5);
		Game.curObjectId = 2;
		for (int i = 0; i < 17; i++)
			Run ("tap down");
		string look = Run ("tap left", "tap left", "tap left", "tap left", "tap left", "tap circle", "look");
		Assert.Contains (Cell (3, 2), look);
		Assert.Contains (Cell (3, 5), look);
		Assert.Contains (Cell (3, 1), look);
		Assert.DoesNotContain (Cell (2, 2), look);
	}

	[Fact]
	public void DownDropsARowAndHoldingDropsUntilTheLockThenWaitsForTheRelease ()
	{
		Game.curObjectId = 1;
		Assert.Contains (Cell (19, 6), Run ("tap down", "look"));
		Assert.DoesNotContain (Cell (20, 6), Run ("look"));
		string look = Run ("hold down 1", "look");
		Assert.Contains (Cell (1, 6), look);
		Assert.Contains (Cell (4, 6), look);
		// After the lock a new piece stands in the top row, 582, and after the release a fresh tap
		// moves it down one row to 546.
		Assert.Matches (@"square\d -?\d+,582 36x36", look);
		Assert.Matches (@"square\d -?\d+,546 36x36", Run ("tap down", "look"));
	}

	[Fact]
	public void AFullRowVanishesScoresOneAndRisesAsABonus ()
	{
		Drop (2, -5);
		Drop (2, -1);
		Drop (11, 3);
		string look = Run ("look");
		Assert.Contains ("\n1 413,360 12x22", look);
		Assert.Contains ("\n1 413,300 12x22", look);
		Assert.Equal (1, PlayerPrefs.GetInt ("best"));
		Assert.Equal (5, look.Split ('\n').Count (l => l.StartsWith ("partical")));
		Assert.Contains ("sound clearClip", look);
		Assert.Contains (Cell (1, 10), look);
		Assert.DoesNotContain (Cell (1, 1), look);
		Assert.DoesNotContain (Cell (2, 10), look);
		Assert.Contains ("\n+ ", look);
		Assert.Equal (1f, Game.speed);
		// The plus sign is the bonus, and it is gone after 2.1 more seconds.
		Assert.DoesNotContain ("\n+ ", Run ("wait 2.1", "look"));
	}

	[Fact]
	public void TwoRowsAtOnceScoreFourAndSetTheLevelButNotABetterBest ()
	{
		PlayerPrefs.SetInt ("best", 9);
		Game.levelValues = new[] { 2, 4 };
		foreach (int columns in new[] { -5, -3, -1, 1, 3 })
			Drop (11, columns);
		string look = Run ("look");
		Assert.Contains ("\n4 413,360 12x22", look);
		Assert.Contains ("\n9 413,300 12x22", look);
		Assert.Equal (9, PlayerPrefs.GetInt ("best"));
		Assert.Equal (0.9f, Game.speed, 0.001f);
	}

	[Fact]
	public void APieceThatCannotEnterEndsTheGame ()
	{
		string look = "";
		for (int i = 0; i < 5; i++)
			look += Drop (1, 0);
		look += Run ("look");
		Assert.Contains ("gameOver", look);
		Assert.Contains ("sound gameOverClip", look);
		Assert.Contains ("HandleInterstitialOpened event received", look);
		// This keeps only the square lines, so the next assertion checks that no square moves in
		// the three seconds after game over.
		string squares (string text) => string.Join ("\n", text.Split ('\n').Where (l => l.StartsWith ("square")));
		Assert.Equal (squares (look), squares (Run ("wait 3", "look")));
	}

	[Fact]
	public void PauseHoldsThePieceUntilResumed ()
	{
		Assert.Contains ("sound pauseClip", Run ("tap pause_resume", "look"));
		string look = Run ("wait 3", "look");
		Assert.Contains ("[isPaused, True]", look);
		Assert.Matches (@"square\d -?\d+,582 36x36", look);
		// While the game is paused, moving and turning change nothing in the look output.
		Assert.Equal (look, Run ("tap right", "tap circle", "look"));
		Assert.Contains ("sound unPauseClip", Run ("tap pause_resume", "look"));
		Assert.DoesNotMatch (@"square\d -?\d+,582 36x36", Run ("wait 1.1", "look"));
	}

	[Fact]
	public void ExitAndEscapeLeaveForTheMainScreenAndStartBeginsAfresh ()
	{
		Drop (2, -5);
		Assert.Contains ("start 160,320", Run ("tap exit", "look"));
		string look = Run ("tap start", "look");
		Assert.Equal (8, look.Split ('\n').Count (l => l.StartsWith ("square")));
		Assert.Contains ("start 160,320", Run ("key escape", "look"));
	}

	[Fact]
	public void InterstitialsShowSomeTimesAndAreAskedForAgain ()
	{
		var shown = new List<bool> ();
		for (int i = 0; i < 20; i++)
			shown.Add (Run ("tap pause_resume", "tap pause_resume").Contains ("HandleInterstitialOpened"));
		Assert.Contains (true, shown);
		Assert.Contains (false, shown);
		// With an empty unit id, the stub's LoadAd raises AdFailedToLoad with the message "no ad
		// unit id", so the next pause finds no interstitial ready.
		ShowAdmob.Instance.interUnitID = "";
		ShowAdmob.Instance.RequestInterstitial ();
		string printed = Run ("tap pause_resume");
		Assert.Contains ("Interstitial is not ready yet.", printed);
		Assert.Contains ("HandleInterstitialFailedToLoad event received with message: no ad unit id", printed);
		Start ("2");
		Assert.Contains ("StartApp: ad shown\nStartApp: ad loaded", Run ("tap start", "tap pause_resume"));
		Assert.Contains ("StartApp: ad shown\nStartApp: ad loaded", Run ("tap pause_resume", "tap pause_resume"));
	}

	[Fact]
	public void BannerCallsReachTheAdNetworks ()
	{
		ShowAdmob.Instance.hideBanner ();
		ShowAdmob.Instance.showBanner ();
		ShowAdmob.Instance.ShowInter ();
		ShowAdmob.Instance.DestroyInter ();
		StartAppAds.Instance.HideBanner ();
		StartAppAds.Instance.AddBanner ();
		ShowAdmob.Instance.adUnitID = "";
		ShowAdmob.Instance.SetAdmobGoogle ();
		// Only the first eight non-empty printed lines are compared, and their order must match
		// this list.
		Assert.Equal (new[] { "BannerView hidden", "HandleAdOpened event received", "HandleInterstitialOpened event received",
			"HandleInterstitialLoaded event received.", "InterstitialAd destroyed", "StartApp: banner removed",
			"StartApp: AUTOMATIC banner at the BOTTOM", "HandleFailedToReceiveAd event received with message: no ad unit id" },
			Run ().Split ('\n').Where (l => l.Length > 0).Take (8));
	}

	[Fact]
	public void AWideScreenStretchesTheBoardAndItsSquares ()
	{
		Start ("1", "-screen-width", "640", "-screen-height", "480");
		string look = Run ("tap start", "wait 0.1", "look");
		// At 640x480 the background sits at the screen's centre, 320,240, and its 360-pixel width
		// doubles to 720.
		Assert.Contains ("background_table 320,240 720x720", look);
		// The left button's x of -1.5 units doubles to -3, giving 320 - 300 = 20, and its 50-pixel
		// width becomes 100; its y stays at 240 - 410 = -170.
		Assert.Contains ("left 20,-170 100x50", look);
		var board = Regex.Matches (look, @"square\d (-?\d+),(474|510|546|582) (\d+)x36");
		Assert.Equal (4, board.Count);
		Assert.All (board, m => Assert.Equal ("72", m.Groups [3].Value));
		// Each of the four board squares is 72 pixels wide, twice 36, and its centre lies a whole
		// number of 72-pixel columns from 356.
		Assert.All (board, m => Assert.Equal (0, (int.Parse (m.Groups [1].Value) - 356) % 72));
	}
}
