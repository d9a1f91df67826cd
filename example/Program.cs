// Does the engine's part: builds the "Game" scene in code as the scene would hold it, then runs frames
// and sends the player's touches and button presses, read a line each from standard input.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Runs the opening frame, then passes each line of standard input to Input until the stream ends.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		Start ();
		string line;
		while ((line = Console.ReadLine ()) != null)
			Input (line);
	}

	public static void Start ()
	{
		// Reset first clears objects, saved values and the clock, so each call starts from the
		// same state.
		Engine.Reset ();
		Engine.scenes["Game"] = BuildGame;
		// LoadLevel calls BuildGame and sends OnLevelWasLoaded; the Frame after it runs every
		// behaviour's Start and first Update.
		Application.LoadLevel ("Game");
		Engine.Frame ();
	}

	/// <summary>
	/// A line is either a number of seconds to run, or an object name, a method name and an
	/// optional true or false, as in "TouchArea OnPress true".
	/// </summary>
	public static void Input (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds;
		if (words.Length == 0)
			return;
		if (float.TryParse (words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
			// At 60 frames a second, "1.5" runs 90 frames; zero or a negative number runs none.
			for (int i = 0; i < Math.Round (seconds * 60); i++)
				Engine.Frame ();
			return;
		}
		GameObject target = GameObject.Find (words[0]);
		if (!target)
			Debug.Log ("no object " + words[0]);
		else
			target.SendMessage (words[1], words.Length > 2 ? (object)bool.Parse (words[2]) : null);
	}

	/// <summary>
	/// Fields are set after AddComponent, so each Awake sees only defaults, while Start, run in the
	/// first Frame, sees every link set here.
	/// </summary>
	static void BuildGame ()
	{
		CameraZoom cam = Make ("Camera", 0, 0).AddComponent<CameraZoom> ();

		GameObject stache = Make ("Stache", 0, -1.31f);
		StacheController player = stache.AddComponent<StacheController> ();
		player.walkSpeed = 3;
		player.slowSpeed = 1;
		player.anim = stache.AddComponent<Animator> ();
		// The player's triggers need this: two overlapping boxes raise OnTriggerEnter2D only if
		// one of them has a Rigidbody2D.
		stache.AddComponent<Rigidbody2D> ();
		Box (stache, "Player", 1, 1);
		stache.AddComponent<SpriteRenderer> ();
		player.particles = Particles (stache.transform);
		player.dieSound = Clip ("dieSound");
		player.shaveSound = Clip ("shaveSound");
		player.scoreSound = Clip ("scoreSound");
		player.sound_haha = Clip ("sound_haha");
		player.cam = cam;

		Label ("scoreGUI").text = "0";
		GameController game = Make ("GameController", 0, 0).AddComponent<GameController> ();
		game.stache = player;
		game.sound_start = Clip ("sound_start");
		game.highScore = Label ("HighScore");
		game.endScore = Label ("EndScore");
		game.touchStartCollider = Make ("TouchStart", 0, 0);
		game.touchAreaCollider = Make ("TouchArea", 0, 0);
		game.touchAreaCollider.AddComponent<StopMoveController> ();
		// While inactive, TouchArea is hidden from Find and skipped by frames until the game
		// activates it.
		game.touchAreaCollider.SetActive (false);
		game.cam = cam.transform;
		game.stacheTransform = stache.transform;
		game.results = Slide ("Results", -10, 0);
		game.buttons = Slide ("Buttons", -12, -3);
		game.tapToStart = Slide ("TapToStart", -2, -12);
		game.scoreHolder = Slide ("ScoreHolder", 8, 4);
		game.titleHolder = Slide ("TitleHolder", 3, 12);
		game.black = Make ("Black", 0, 0).AddComponent<TweenAlpha> ();
		// Black starts at its end, fully opaque, so playing it backwards fades it out over 0.4
		// seconds.
		game.black.to = game.black.value = game.black.tweenFactor = 1;
		game.black.duration = 0.4f;
		game.best = Make ("Best", 0, 0).AddComponent<TweenScale> ();
		game.best.to = new Vector3 (1, 1, 1);

		GameObject obstacle = Make ("obstacle", -6, -1.31f);
		Box (Make ("razor", 0, 1.5f, obstacle.transform), "razor", 0.5f, 0.5f).AddComponent<Rotate> ();
		Box (Make ("score", 0, 0, obstacle.transform), "score", 0.2f, 1);
		Particles (obstacle.transform).gameObject.AddComponent<ParticleSort> ();
		Box (Make ("Spawner", 1, -1.31f), "Untagged", 0.2f, 1).AddComponent<ObstacleController> ().obstacle = obstacle;
		// A lone razor at the player's height: boxes 1 and 0.5 wide touch once their centres are
		// less than 0.75 apart.
		Box (Make ("razor", 18, -1.31f), "razor", 0.5f, 0.5f).AddComponent<Rotate> ();

		Make ("Leaderboards", 0, 0).AddComponent<GooglePlayLeaderBoards> ().leaderboardID = "highscores";
	}

	static GameObject Make (string name, float x, float y, Transform parent = null)
	{
		GameObject o = new GameObject (name);
		// The parent is set first, so (x, y) becomes an offset from it; setting it afterwards
		// would keep the world position instead.
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3 (x, y);
		return o;
	}

	static GameObject Box (GameObject o, string tag, float width, float height)
	{
		o.tag = tag;
		BoxCollider2D box = o.AddComponent<BoxCollider2D> ();
		box.isTrigger = true;
		box.size = new Vector2 (width, height);
		return o;
	}

	static ParticleSystem Particles (Transform parent)
	{
		GameObject o = Make ("Particles", 0, 0, parent);
		o.AddComponent<Renderer> ();
		return o.AddComponent<ParticleSystem> ();
	}

	static AudioClip Clip (string name)
	{
		return new AudioClip { name = name };
	}

	static UILabel Label (string name)
	{
		return Make (name, 0, 0).AddComponent<UILabel> ();
	}

	static TweenPosition Slide (string name, float from, float to)
	{
		// The object starts at its from point, so it shows there before the tween plays.
		TweenPosition tween = Make (name, 0, from).AddComponent<TweenPosition> ();
		tween.from = new Vector3 (0, from);
		tween.to = new Vector3 (0, to);
		return tween;
	}
}
