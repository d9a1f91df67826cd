/*
 * Keeps a single Google Play Games leaderboard object alive across scenes. The first instance
 * activates the platform and signs the user in, and later copies destroy themselves. The static
 * ReportScore and ShowSpecificLeaderBoard use the leaderboard id copied in Start.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class GooglePlayLeaderBoards : MonoBehaviour 
{
	public static GooglePlayLeaderBoards instance;
	public static string id;
	public string leaderboardID;

	void Awake ()
	{
		if(instance)
		{
			Destroy(gameObject);
			return;
		}
		
		DontDestroyOnLoad( gameObject );
		instance = this;
		
		InitLeaderBoards ();
	}

	void Start()
	{
		// Copied to a static so the static methods can reach it; calls made before this Start see
		// the previous value.
		id = leaderboardID;
	}

	void InitLeaderBoards()
	{
		PlayGamesPlatform.Activate ();

		Social.localUser.Authenticate ((bool success) => 
		{
			if(success)
			{
				Debug.Log ("Authentication Successful!");
			} else
			{
				Debug.Log ("Authentication Failed");
			}
		});
	}
	
	public static void ReportScore(long score)
	{
		Social.ReportScore (score, id,(bool success) => 
		{
		});
	}

	public static void ShowLeaderBoards()
	{
		if (Social.localUser.authenticated) 
		{
			Social.ShowLeaderboardUI ();	
		}
	}

	public static void ShowSpecificLeaderBoard()
	{
		((PlayGamesPlatform) Social.Active).ShowLeaderboardUI (id);
	}
}
