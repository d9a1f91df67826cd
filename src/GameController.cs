/*
 * Runs one round of the game. Go starts the run, and a repeating MoveCamera call plus the
 * MakeCameraChild coroutine bring the camera along with the stache. Update then waits for the
 * static isGameOver flag, set by StacheController.Die, to show the results and store a new high
 * score once. Score, isGameOver and hasStarted are static so other scripts can reach them, which
 * is why Awake and Start reset them on every scene load. Replay fades to black and reloads the
 * "Game" scene, and OnLevelWasLoaded fades the new scene back in.
 */
using System.Collections;
using UnityEngine;

public class GameController : MonoBehaviour
{
	public static UILabel scoreGUI;
	public static bool isGameOver;
	public static bool hasStarted;

	public StacheController stache;
	public AudioClip sound_start;

	public UILabel highScore;
	public UILabel endScore;

	public GameObject touchStartCollider;
	public GameObject touchAreaCollider;

	public Transform cam;
	public Transform stacheTransform;

	public TweenPosition results;
	public TweenPosition buttons;
	public TweenPosition tapToStart;
	public TweenPosition scoreHolder;
	public TweenPosition titleHolder;

	public TweenAlpha black;
	public TweenScale best;

	/// <summary>
	/// Static, so it keeps its value across scene reloads until Awake sets it back to zero.
	/// </summary>
	public static int score = 0;

	private bool hasTakenScreenShot;
	private bool hasEnded;
	private bool hasScored;

	void Awake()
	{
		Application.targetFrameRate = 60;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Needs an active object named scoreGUI in the scene; UpdateScore writes to this label.
		scoreGUI = GameObject.Find ("scoreGUI").GetComponent<UILabel> ();
		score = 0;
		hasScored = false;
	}

	void Start()
	{
		hasTakenScreenShot = false;
		highScore.text = "highscore:" + CryptoPlayerPrefs.GetInt ("highscore");
		hasStarted = false;
		isGameOver = false;
		ChartboostController.CacheAds ("gameover");
	}

	void Update()
	{
		// hasEnded limits this block to a single run per game over, since isGameOver stays true
		// until the scene reloads.
		if (isGameOver && !hasEnded) {
			scoreHolder.Play(false);

			results.Play (true);
			buttons.Play (true);

			// Compared against the stored best before it is overwritten. For example, with 12
			// stored and a score of 15, the best badge plays and 15 is reported and saved.
			if(score > CryptoPlayerPrefs.GetInt("highscore") && !hasScored)
			{
				best.Play (true);
				GooglePlayLeaderBoards.ReportScore (score);
				CryptoPlayerPrefs.SetInt("highscore", score);
				highScore.text = "highscore:" + score;
				hasScored = true;
			}
			endScore.text = "score:" + score;
			hasEnded = true;
		}	
	}

	void Go()
	{
		// Guards against repeated start taps, so only the first one starts the run.
		if (!hasStarted) {
			hasStarted = true;

			stache.anim.SetTrigger ("fall");

			Sounds.Play (sound_start);

			titleHolder.Play(true);
			tapToStart.Play (true);
			scoreHolder.Play(true);
			touchStartCollider.SetActive (false);
			touchAreaCollider.SetActive (true);

			// Begins 0.4 s after the tap and repeats every 0.01 s for the rest of the scene.
			InvokeRepeating("MoveCamera",0.4f,0.01f);
			StartCoroutine(MakeCameraChild());
		}
	}

	IEnumerator MakeCameraChild()
	{
		yield return new WaitForSeconds(0.7f);

		stache.anim.SetTrigger ("run");

		// Setting parent keeps the world position, so from here on the camera moves with the
		// stache.
		cam.parent = stacheTransform;
	}

	void MoveCamera()
	{
		// Until MakeCameraChild runs this is relative to the camera's original parent, and
		// afterwards it is relative to the stache. Each step is 1/15 unit, so going from 0 to 2
		// takes 30 steps.
		if (cam.localPosition.x < 2f)
			cam.Translate (Vector3.right / 15);
		else
			return;
	}

	public void GetScreenShot()
	{
		// Allows one capture per scene, since only Start clears the flag.
		if (!hasTakenScreenShot) {
			Application.CaptureScreenshot ("Screenshot.png");
			hasTakenScreenShot = true;
			print ("ScreenShot!");
		}
	}

	public static void UpdateScore()
	{
		score++;
		scoreGUI.text = score.ToString ();
	}

	IEnumerator Replay()
	{
		// Zero delay so the fade starts at once, ahead of the reload 0.4 s later.
		black.delay = 0f;
		black.Play (true);

		yield return new WaitForSeconds (0.4f);

		Application.LoadLevel ("Game");
	}

	public static void ShowAd()
	{
		// Shows an ad on every fourth call. A stored counter of 0, 1 or 2 only advances, and at 3
		// it resets to 0 and shows the gameover ad.
		int adCounter = PlayerPrefs.GetInt ("adCounter", 0);

		if (adCounter < 3) {
			PlayerPrefs.SetInt ("adCounter", adCounter + 1);
		} else {
			PlayerPrefs.SetInt ("adCounter", 0);
			ChartboostController.ShowAds ("gameover");
		}
	}

	void OnLevelWasLoaded()
	{
		FadeOut ();
	}

	void FadeOut()
	{
		// Plays the black overlay backwards after 0.4 s, undoing the fade that Replay started.
		black.delay = 0.4F;
		black.Play (false);
	}

	void ShowLeaderBoards()
	{
		GooglePlayLeaderBoards.ShowSpecificLeaderBoard ();
	}

	void RateApp()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.happystacherun");
	}

	void MoreGames()
	{	
		print ("More Games!");
		ChartboostController.ShowMoreGames ();
	}

	public void FB()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			// startTime is read just before the check, so the difference is about zero and the web
			// page branch is the one taken.
			float startTime = Time.timeSinceLevelLoad;
			if ((Time.timeSinceLevelLoad - startTime) <= 1) {
				Application.OpenURL ("https://www.facebook.com/examplestudio");
			} else {
				Application.OpenURL ("fb://profile/000000000000000");
			}

		}
	}
}
