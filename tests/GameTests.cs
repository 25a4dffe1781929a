/*
 * Drives the game as typed lines do: a test resets the saved keys and the static hit flag, boots a
 * scene through Game.Boot, then passes commands to Game.Command while Console output is captured
 * and returned. Assertions read the live scene through Engine.Find, so an object counts as shown
 * only while it is active. Frame counts in the asserts are exact, each frame being 0.02 s of
 * scaled time. Level (n) loads build index n + 1 and runs one frame before the test looks.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps its state in static fields, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test loads its scene as the start does and types the start's commands.</summary>
public class GameTests
{
	/// <summary>Runs the commands as typed lines and returns what they printed.</summary>
	static string Run (params string[] commands)
	{
		var printed = new StringWriter ();
		var stdout = Console.Out;
		Console.SetOut (printed);
		try {
			foreach (var command in commands)
				Game.Command (command);
		} finally {
			// Restored in finally, so a command that throws does not leave later output going into
			// the writer.
			Console.SetOut (stdout);
		}
		return printed.ToString ();
	}

	/// <summary>Loads a scene with nothing saved: sound and music on, no progress, no ads counted.</summary>
	static void Load (int scene)
	{
		// PlayerPrefs is static and outlives each test, so the keys are reset to 0 rather than
		// left as an earlier test saved them; 0 is what the menu buttons save for on, as the sound
		// test shows.
		foreach (var key in new[] { "playmusic", "playsound", "owngamead", "unlock" })
			PlayerPrefs.SetInt (key, 0);
		// A static flag that would otherwise carry one test's hit into the next.
		ThrowPlayerObj.isHit = false;
		Game.Boot (scene);
	}

	/// <summary>Level n (build index n + 1) after its first frame, which fills the HUD.</summary>
	static void Level (int n)
	{
		Load (n + 1);
		Run ("frames 1");
	}

	/// <summary>
	/// Find skips inactive objects, so a hidden panel counts as not shown.
	/// </summary>
	static bool Shown (string name) => Engine.Find (name) != null;
	static string Text (string name) => Engine.Find (name).GetComponent<Text> ().text;
	static Rigidbody Body (string name) => Engine.Find (name).GetComponent<Rigidbody> ();
	static float PlayerZ () => Engine.Find ("player").transform.position.z;
	static float Angle (string name) => Engine.Find (name).transform.localEulerAngles.z;

	[Fact]
	public void LoadingScreenFillsTheSliderThenOpensTheMenu ()
	{
		Load (0);
		// 60 frames of 0.02 s are 1.2 s of loading; 90 more, 3 s in all, reach the menu.
		Run ("frames 60");
		Assert.Equal (0.42, Engine.Find ("slider").GetComponent<Slider> ().value, 3);
		Run ("frames 90");
		Assert.Equal ("menu", Application.loadedLevelName);
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void MenuButtonsSwapTheirPanelWithTheHud ()
	{
		Load (1);
		// Each triple is the button that opens a panel, the button that closes it, and that panel.
		foreach (var (open, close, panel) in new[] { ("play", "home", "levelspanel"), ("help", "cross", "helppanel"), ("setting", "cross1", "settingpanel") }) {
			Run ("press " + open);
			Assert.True (Shown (panel));
			Assert.False (Shown ("hud"));
			Run ("press " + close);
			Assert.False (Shown (panel));
			Assert.True (Shown ("hud"));
		}
	}

	[Fact]
	public void EscapeTogglesTheQuitPromptOutsideSubPanelsAndYesQuits ()
	{
		Load (1);
		Run ("key escape");
		Assert.True (Shown ("quitpanel"));
		Run ("key escape");
		Assert.False (Shown ("quitpanel"));
		// no dismisses the prompt; below, with the levels panel open, escape does not open it.
		Run ("key escape", "press no");
		Assert.False (Shown ("quitpanel"));
		Run ("press play", "key escape");
		Assert.False (Shown ("quitpanel"));
		Assert.Contains ("the game quits", Run ("press yes"));
		Assert.True (Engine.quit);
	}

	[Fact]
	public void SoundAndMusicButtonsSaveTheChoiceAndTheMenuFollowsAtOnce ()
	{
		Load (1);
		Run ("press setting", "press musicoff", "press soundoff");
		// Off is saved as 2 and on as 0.
		Assert.Equal (2, PlayerPrefs.GetInt ("playmusic"));
		Assert.Equal (2, PlayerPrefs.GetInt ("playsound"));
		Assert.False (Engine.Find ("music").GetComponent<AudioSource> ().enabled);
		Assert.True (Shown ("musicoffbutton") && Shown ("soundoffbutton"));
		Assert.False (Shown ("musiconbutton") || Shown ("soundonbutton"));
		Run ("press musicon", "press soundon");
		Assert.Equal (0, PlayerPrefs.GetInt ("playmusic") + PlayerPrefs.GetInt ("playsound"));
		Assert.True (Engine.Find ("music").GetComponent<AudioSource> ().enabled);
		Assert.True (Shown ("musiconbutton") && Shown ("soundonbutton"));
		Assert.False (Shown ("musicoffbutton") || Shown ("soundoffbutton"));
	}

	[Fact]
	public void ALevelPlaysMusicAndSoundsAsSavedInTheMenu ()
	{
		Load (1);
		// The click throws a ball, so ball(Clone) exists for the trigger below.
		Run ("press musicoff", "press soundoff", "press level1", "click 400 300");
		Assert.False (Engine.Find ("music").GetComponent<AudioSource> ().enabled);
		Assert.DoesNotContain ("sound:", Run ("enter ball(Clone) red1"));
		// Boot without Load keeps the saved choices and reloads the menu.
		Game.Boot (1);
		Run ("press musicon", "press soundon", "press level1", "click 400 300");
		Assert.True (Engine.Find ("music").GetComponent<AudioSource> ().enabled);
		Assert.Contains ("sound: point", Run ("enter ball(Clone) red1"));
	}

	[Fact]
	public void PageButtonOpensTheGamesPage ()
	{
		Load (1);
		Assert.StartsWith ("open https://", Run ("press fb_page"));
	}

	[Fact]
	public void LocksHideUpToTheSavedProgressAndLevelButtonsLoadTheirLevel ()
	{
		Load (1);
		Run ("press play");
		// Range (2, 9) is 2 to 10, every level with a lock.
		Assert.All (Enumerable.Range (2, 9), n => Assert.True (Shown ("lock" + n)));
		PlayerPrefs.SetInt ("unlock", 4);
		Game.Boot (1);
		Run ("press play");
		// With unlock at 4, locks 2 to 4 are hidden and 5 to 10 remain.
		Assert.All (Enumerable.Range (2, 9), n => Assert.Equal (n > 4, Shown ("lock" + n)));
		Run ("press level3");
		Assert.Equal ("level3", Application.loadedLevelName);
		Assert.Equal (4, Application.loadedLevel);
	}

	[Fact]
	public void AClickSpendsABallAndThrowsItFromThePlayerTowardThePoint ()
	{
		Level (1);
		Assert.Equal ("25", Text ("balls"));
		var from = Engine.Find ("player").transform.position;
		Run ("click 600 200");
		Assert.Equal ("24", Text ("balls"));
		// The ball's velocity should be twice the vector from the player to the point 20 units
		// deep under the click.
		var toward = Camera.main.ScreenToWorldPoint (new Vector3 (600, 200, 20)) - from;
		var velocity = Body ("ball(Clone)").velocity;
		Assert.Equal (toward.x * 2, velocity.x, 3);
		Assert.Equal (toward.y * 2, velocity.y, 3);
		Assert.Equal (toward.z * 2, velocity.z, 3);
		// Levels 4, 6 and 8 start with more balls than level 1.
		foreach (var (level, balls) in new[] { (4, "35"), (6, "40"), (8, "45") }) {
			Level (level);
			Assert.Equal (balls, Text ("balls"));
		}
	}

	[Fact]
	public void ABallFreesTheGlassUpToThePieceItHitsAndGoes ()
	{
		Level (1);
		// Hitting enemy3, the third child of the glass group, frees enemy1 to enemy3 but not
		// friend1 after it; the ball is still there after 3 frames and gone after a 4th.
		Run ("click 400 300", "hit ball(Clone) enemy3", "frames 3");
		Assert.All (new[] { "enemy1", "enemy2", "enemy3" }, piece => {
			Assert.True (Body (piece).useGravity);
			Assert.Equal (RigidbodyConstraints.None, Body (piece).constraints);
		});
		Assert.False (Body ("friend1").useGravity);
		Assert.True (Shown ("ball(Clone)"));
		Run ("frames 1");
		Assert.False (Shown ("ball(Clone)"));
		Run ("click 400 300", "hit ball(Clone) fglass");
		Assert.True (Body ("fglass").useGravity);
		Assert.Equal (RigidbodyConstraints.None, Body ("fglass").constraints);
		// After a hit on the destroyer the ball lasts 8 frames and is gone on the 9th.
		Run ("frames 5", "click 400 300", "hit ball(Clone) destroyer", "frames 8");
		Assert.True (Shown ("ball(Clone)"));
		Run ("frames 1");
		Assert.False (Shown ("ball(Clone)"));
	}

	[Fact]
	public void ScorersCountOnceAndBreakingGlassPlaysItsSound ()
	{
		Level (1);
		Run ("click 400 300");
		Assert.Contains ("sound: point", Run ("enter ball(Clone) red1"));
		Assert.Equal ("5", Text ("score"));
		// A second trigger on the same scorer adds nothing; a blue adds 10, and the baller takes
		// the count from 24 to 27.
		Run ("enter ball(Clone) red1");
		Assert.Equal ("5", Text ("score"));
		Run ("enter ball(Clone) blue1");
		Assert.Equal ("15", Text ("score"));
		Run ("enter ball(Clone) baller");
		Assert.Equal ("27", Text ("balls"));
		Assert.Contains ("sound: glass", Run ("hit ball(Clone) enemy1"));
	}

	[Fact]
	public void ThePlayerRunsFasterAndFasterUntilTimeFreezes ()
	{
		Level (10);
		Assert.Equal ("350", Text ("target"));
		Level (1);
		Assert.Equal (new[] { "25", "0", "80" }, new[] { "balls", "score", "target" }.Select (Text));
		float z = PlayerZ (), step = 0;
		for (int frame = 0; frame < 100; frame++) {
			Run ("frames 1");
			float now = PlayerZ ();
			// The step must grow on every frame, not just stay positive.
			Assert.True (now - z > step);
			(step, z) = (now - z, now);
		}
		// After a blocker hit, time stops within 25 frames, and the player then stays at the same
		// z.
		Run ("hit player blocker", "frames 25");
		Assert.Equal (0, Time.timeScale);
		z = PlayerZ ();
		Run ("frames 10");
		Assert.Equal (z, PlayerZ ());
	}

	[Fact]
	public void ReachingTheTargetCompletesTheLevelAndUnlocksTheNext ()
	{
		Level (1);
		Run ("click 400 300");
		// Eight blues at 10 each make 80, the level 1 target.
		Run (Enumerable.Range (1, 8).Select (n => "enter ball(Clone) blue" + n).ToArray ());
		Run ("frames 3");
		Assert.True (Shown ("levelcomplete"));
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (2, PlayerPrefs.GetInt ("unlock"));
		Run ("press next1");
		Assert.Equal ("level2", Application.loadedLevelName);
		Game.Boot (1);
		Run ("press play");
		Assert.False (Shown ("lock2"));
		Assert.True (Shown ("lock3"));
	}

	[Fact]
	public void ADoorButtonOpensTheDoorsAndButton2SpawnsOneAd ()
	{
		Level (3);
		Run ("click 400 300", "hit ball(Clone) button");
		Assert.True (Engine.Find ("leftdoor").GetComponent<Animator> ().enabled);
		Assert.True (Engine.Find ("rightdoor").GetComponent<Animator> ().enabled);
		// With the doors open, the blocker no longer crashes the player.
		Assert.DoesNotContain ("crash", Run ("hit player blocker"));
		// button2 is hit twice with a throw between, yet only one admob copy is listed.
		Run ("hit ball(Clone) button2", "click 400 300", "hit ball(Clone) button2");
		Assert.True (Engine.Find ("leftdoor2").GetComponent<Animator> ().enabled);
		Assert.False (Shown ("blocker2"));
		Assert.Single (Regex.Matches (Run ("show"), @"^admob\(Clone\)", RegexOptions.Multiline));
	}

	[Fact]
	public void CrashesEndTheRunOrCostBalls ()
	{
		Level (1);
		// The crash sound prints at once; the game over panel appears on the 24th frame.
		Assert.Contains ("sound: crash", Run ("hit player blocker", "frames 23"));
		Assert.False (Shown ("gameover"));
		Run ("frames 1");
		Assert.True (Shown ("gameover"));
		Assert.Equal (0, Time.timeScale);

		Level (1);
		// Touching friend1 costs 5 balls; the ball panel shows for 31 frames and is gone on the
		// 32nd.
		Run ("enter player friend1", "frames 31");
		Assert.Equal ("20", Text ("balls"));
		Assert.True (Shown ("ballpanel"));
		Run ("frames 1");
		Assert.False (Shown ("ballpanel"));
		Run ("exit player friend1");
		Assert.False (Shown ("friend1"));
		// friend2, already hit by the ball, costs the player nothing more: 20 less the throw is
		// 19.
		Run ("click 400 300", "enter ball(Clone) friend2", "enter player friend2", "exit player friend2");
		Assert.Equal ("19", Text ("balls"));
		Run ("hit player enemy1");
		Assert.True (Body ("enemy1").useGravity);
	}

	[Fact]
	public void RunningOutOfBallsEndsTheRunAndTheCountStopsAtZero ()
	{
		Level (1);
		// The static count is set directly so one throw empties it.
		control1.ballleft = 1;
		Run ("click 400 300", "frames 10");
		Assert.Equal ("0", Text ("balls"));
		Assert.False (Shown ("gameover"));
		Run ("frames 10");
		Assert.True (Shown ("gameover"));
		Level (1);
		control1.ballleft = 3;
		// 3 less the 5 that friend1 costs stops at 0.
		Run ("enter player friend1");
		Assert.Equal ("0", Text ("balls"));
	}

	[Fact]
	public void PauseStopsTimeAndThrowingUntilResumed ()
	{
		Level (1);
		// While paused, a click neither spends nor throws a ball.
		Run ("press pause", "click 400 300");
		Assert.Equal (0, Time.timeScale);
		Assert.True (Shown ("pausepanel"));
		Assert.Equal ("25", Text ("balls"));
		Assert.False (Shown ("ball(Clone)"));
		Run ("press resume");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Shown ("pausepanel"));
		Run ("key escape");
		Assert.True (Shown ("pausepanel"));
		Run ("key escape");
		Assert.False (Shown ("pausepanel"));
	}

	[Fact]
	public void RestartReloadsTheLevelAndMainMenuGoesThroughLoading ()
	{
		Level (2);
		Run ("click 400 300", "enter ball(Clone) red1", "press restart", "frames 1");
		Assert.Equal ("level2", Application.loadedLevelName);
		Assert.Equal ("0", Text ("score"));
		Assert.Equal ("25", Text ("balls"));
		Run ("press mainmenu");
		Assert.Equal ("loading", Application.loadedLevelName);
		Run ("frames 150");
		Assert.Equal ("menu", Application.loadedLevelName);
	}

	[Fact]
	public void EveryThirdEndOnEarlyLevelsAndEveryEndLaterShowsOneInterstitial ()
	{
		Level (1);
		for (int end = 1; end <= 3; end++) {
			// On level 1 the first two ends show the ad panel and no interstitial; the third shows
			// one interstitial instead.
			var printed = Run ("press pause", "frames 2");
			Assert.Equal (end < 3, Shown ("adpanel"));
			Assert.Equal (end < 3 ? 0 : 1, Regex.Matches (printed, "interstitial shown").Count);
			Run ("press restart");
		}
		Level (4);
		// From level 4, every end, by crash or pause, prints exactly one interstitial.
		Assert.Single (Regex.Matches (Run ("hit player blocker", "frames 30"), "interstitial shown"));
		Run ("press restart");
		Assert.Single (Regex.Matches (Run ("press pause", "frames 2"), "interstitial shown"));
	}

	[Fact]
	public void SceneEffectsMoveOverFramesAndALevelStartsWithTimeRunning ()
	{
		Level (1);
		var colour = Engine.Find ("background").GetComponent<Image> ().color;
		var push = Body ("Main Camera").velocity.z;
		float spinner = Angle ("spinner"), tire = Angle ("tire");
		Run ("frames 10");
		Assert.NotEqual (colour, Engine.Find ("background").GetComponent<Image> ().color);
		Assert.True (Body ("Main Camera").velocity.z > push);
		// Over 10 frames the spinner turns 3 degrees on level 1 and 63 on level 6, and the tire
		// turns 30.
		Assert.Equal (3, Angle ("spinner") - spinner, 3);
		Assert.Equal (30, Angle ("tire") - tire, 3);
		Level (6);
		spinner = Angle ("spinner");
		Run ("frames 10");
		Assert.Equal (63, Angle ("spinner") - spinner, 3);
		// next6 from a paused level loads level 7 with time running again.
		Run ("press pause", "press next6");
		Assert.Equal ("level7", Application.loadedLevelName);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void AnUnknownCommandOrNamePrintsOneLineAndRunsNoFrame ()
	{
		Level (1);
		var z = PlayerZ ();
		// Exactly one line each; the player's z unchanged shows no frame ran.
		Assert.Equal ("unknown command: jump" + Environment.NewLine, Run ("jump"));
		Assert.Equal ("no active object named nobody" + Environment.NewLine, Run ("hit player nobody"));
		Assert.Equal (z, PlayerZ ());
	}
}
