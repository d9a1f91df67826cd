/*
 * Plays the example through Program.Input and checks what it prints and the state it leaves
 * behind: objects, positions, scores, saved values and audio sources. The constructor points
 * Console at a fresh writer, resets the statics that outlive a test and calls Program.Start, so
 * each test begins at a newly loaded Game scene. Play then clears that writer, so it returns only
 * the output of its own lines. Tests run one at a time because the console, the object list and
 * the clock are shared statics.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the example afresh and plays it with the example's own input lines.
public class GameTests
{
	StringWriter log = new StringWriter ();

	public GameTests ()
	{
		Console.SetOut (log);
		// Statics survive from one test to the next, so the StopMoveController flag and the
		// reachability are reset by hand.
		StopMoveController.isTapped = false;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Program.Start ();
	}

	string Play (params string[] lines)
	{
		log.GetStringBuilder ().Clear ();
		foreach (string line in lines)
			Program.Input (line);
		return log.ToString ();
	}

	static Transform Find (string name)
	{
		return GameObject.Find (name).transform;
	}

	static AudioSource[] Sources ()
	{
		return GameObject.Find ("Sounds").components.OfType<AudioSource> ().ToArray ();
	}

	[Fact]
	public void TapStartsTheRunAndTheCameraFollowsThePlayer ()
	{
		string said = Play ("GameController Go", "GameController Go", "1.5");
		// Splitting on a text gives one more piece than it has occurrences, so 2 means exactly one
		// start sound despite two taps.
		Assert.Equal (2, said.Split ("sound_start").Length);
		Assert.Contains ("sound sound_start\nTitleHolder forward\nTapToStart forward\nScoreHolder forward\n", said);
		Assert.Null (GameObject.Find ("TouchStart"));
		Assert.NotNull (GameObject.Find ("TouchArea"));
		Transform cam = Find ("Camera");
		Assert.Same (Find ("Stache"), cam.parent);
		Assert.InRange (cam.localPosition.x, 2, 2.07f);
	}

	[Fact]
	public void PlayerWalksSlowsWhileHeldAndKeepsToTheGround ()
	{
		Transform stache = Find ("Stache");
		Play ("1");
		Assert.Equal (0, stache.position.x);
		Play ("GameController Go", "1");
		// The last argument is decimal places: x must round to 3.0 after one second, then gain one
		// more unit for the second spent held.
		Assert.Equal (3, stache.position.x, 1);
		Play ("TouchArea OnPress true", "1", "TouchArea OnPress false");
		Assert.Equal (4, stache.position.x, 1);
		stache.position = new Vector3 (4, 0);
		Play ("0.1");
		Assert.Equal (6, stache.rigidbody2D.gravityScale);
		stache.position = new Vector3 (4, -2);
		Play ("0.1");
		Assert.Equal (-1.31f, stache.position.y);
		Assert.Equal (0, stache.rigidbody2D.gravityScale);
	}

	[Fact]
	public void PassingAGapScoresOnce ()
	{
		Assert.Contains ("scoreGUI: 1\nsound scoreSound\n", Play ("GameController Go", "3"));
		Find ("Stache").position = new Vector3 (5, -1.31f);
		// Walking on from x = 5 crosses the score box already passed, yet the score must stay 1.
		Play ("1");
		Assert.Equal (1, GameController.score);
	}

	[Fact]
	public void RazorShavesThePlayerAndEndsTheRunOnce ()
	{
		Transform cam = Find ("Camera"), stache = Find ("Stache");
		Play ("GameController Go", "5.6");
		Vector3 before = cam.localPosition;
		string said = Play ("0.25");
		// The shake moves the camera; once it is over, the camera must return exactly to where it
		// began.
		Assert.NotEqual (before, cam.localPosition);
		said += Play ("0.5", "Stache Die");
		Assert.Equal (before, cam.localPosition);
		Assert.Contains ("Particles emits 15\nsound shaveSound\n", said);
		Assert.Equal (2, said.Split ("AdMob").Length);
		Assert.False (stache.GetComponent<SpriteRenderer> ().enabled);
		Assert.False (stache.collider2D.enabled);
	}

	[Fact]
	public void GameOverShowsResultsAndSavesOnlyANewBest ()
	{
		string said = Play ("GameController Go", "7");
		Assert.Contains ("ScoreHolder back\nResults forward\nButtons forward\nBest forward\nreport 3 to highscores\n"
			+ "HighScore: highscore:3\nEndScore: score:3\n", said);
		// There is one report line; the replay below scores the same 3, which is no new best, so
		// nothing is reported.
		Assert.Equal (2, said.Split ("report").Length);
		Assert.Equal (3, PlayerPrefs.GetInt ("highscore"));
		said = Play ("GameController Replay", "1", "GameController Go", "7");
		Assert.Contains ("EndScore: score:3", said);
		Assert.DoesNotContain ("report", said);
	}

	[Fact]
	public void SpawnerCopiesTheObstacleAheadAndMovesOn ()
	{
		Assert.Contains ("spawn obstacle at (7, -1.31)", Play ("GameController Go", "0.3"));
		Assert.InRange (Find ("Spawner").position.x, 5, 5.5f);
		// The template stays in place, so one spawn makes two objects named obstacle.
		Assert.Equal (2, GameObject.all.Count (o => o.name == "obstacle"));
	}

	[Fact]
	public void ReplayFadesReloadsAndKeepsOneSignedInLeaderboard ()
	{
		Play ("GameController Go", "7");
		string said = Play ("GameController Replay", "1.5");
		Assert.Contains ("Black forward\nload Game\nscoreGUI: 0\nBlack back\nHighScore: highscore:3\n", said);
		Assert.Equal (0, GameController.score);
		Assert.DoesNotContain ("Authentication", said);
		// Replaying must neither add a second Leaderboards object nor sign in again.
		Assert.Single (GameObject.all, o => o.name == "Leaderboards");
	}

	[Fact]
	public void InterstitialAdAtEveryFourthGameOver ()
	{
		for (int i = 1; i <= 4; i++) {
			string said = Play ("GameController Go", "6.5", "GameController Replay", "0.5");
			// Only the fourth game over shows the interstitial, and every round's output ends with
			// an ad cached at gameover.
			Assert.Equal (i == 4, said.Contains ("ad shown at gameover"));
			Assert.EndsWith ("ad cached at gameover\n", said);
		}
	}

	[Fact]
	public void LeaderboardShowsTheReportedBest ()
	{
		Play ("GameController Go", "7");
		Assert.Equal ("leaderboard highscores: 3\n", Play ("GameController ShowLeaderBoards"));
	}

	[Fact]
	public void MenuLinksOpenTheirPages ()
	{
		Assert.StartsWith ("open https://play.google.com/store/apps/details?id=", Play ("GameController RateApp"));
		Assert.EndsWith ("more games shown\n", Play ("GameController MoreGames"));
		Assert.StartsWith ("open https://www.facebook.com/", Play ("GameController FB"));
		Application.internetReachability = NetworkReachability.NotReachable;
		// Without a network, the link opens nothing and prints nothing.
		Assert.Equal ("", Play ("GameController FB"));
	}

	[Fact]
	public void ScreenshotIsTakenOncePerRun ()
	{
		// Two requests print one screenshot line; after a replay, another is taken.
		Assert.Equal ("screenshot Screenshot.png\nScreenShot!\n", Play ("GameController GetScreenShot", "GameController GetScreenShot"));
		Assert.Contains ("screenshot", Play ("GameController Replay", "1", "GameController GetScreenShot"));
	}

	[Fact]
	public void EffectsTakeTurnsOnFiveSourcesAndMutingFadesThemOut ()
	{
		AudioClip clip = new AudioClip { name = "beep" };
		for (int i = 0; i < 5; i++)
			Sounds.Play (clip);
		// Five effects land on five different sources, all playing at once.
		Assert.All (Sources ().Take (5), s => Assert.True (s.isPlaying));
		Sounds.PauseSFX ();
		Assert.All (Sources (), s => Assert.False (s.isPlaying));
		Sounds.ResumeSFX ();
		Assert.True (Sources ()[0].isPlaying);
		Play ("Sounds ToggleSFX", "0.6");
		Assert.All (Sources ().Take (5), s => Assert.False (s.isPlaying));
		// After the fade, the volume is back at 1 while the sources stay silent.
		Assert.Equal (1, Sources ()[0].volume);
		Assert.DoesNotContain ("sound", Play ("GameController Go"));
	}

	[Fact]
	public void MusicLoopsAndMutingKeepsItPlayingSilently ()
	{
		Sounds.BGM (new AudioClip { name = "song" });
		// Music plays on the sixth source, after the five used for effects.
		AudioSource music = Sources ()[5];
		Sounds.ToggleBGM ();
		Play ("5");
		Assert.True (music.isPlaying);
		Assert.Equal (0, music.volume);
		Sounds.ToggleBGM ();
		Sounds.Pitch (0.5f);
		Assert.Equal (1, music.volume);
		Assert.Equal (0.5f, music.pitch);
	}

	[Fact]
	public void RazorsSpinAndParticlesSortTheirLayers ()
	{
		Transform razor = Find ("razor");
		float z = razor.eulerAngles.z;
		Engine.Frame ();
		// At precision 3, the razor must turn 3 degrees in one frame.
		Assert.Equal (3, Math.Abs (razor.eulerAngles.z - z), 3);
		Renderer stache = Find ("Particles").renderer;
		// Find returns the first active match, which is the Stache's particles, built before the
		// obstacle's.
		Assert.Equal ("front", stache.sortingLayerName);
		Assert.Equal (11, stache.sortingOrder);
		// The last Particles built belongs to an obstacle and sorts on that layer.
		Assert.Equal ("obstacles", GameObject.all.Last (o => o.name == "Particles").GetComponent<Renderer> ().sortingLayerName);
	}
}
