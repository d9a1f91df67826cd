// Stand-in for the Google Play Games plug-in: no sign-in service here; a local player is signed in
// and each leaderboard's best score is kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		Dictionary<string, long> best = new Dictionary<string, long> ();

		public static void Activate ()
		{
			Social.Active = new PlayGamesPlatform ();
		}

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get; private set; }

		public void Authenticate (Action<bool> callback)
		{
			authenticated = true;
			callback (true);
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			Debug.Log ("report " + score + " to " + board);
			if (!best.ContainsKey (board) || score > best[board])
				best[board] = score;
			callback (authenticated);
		}

		public void ShowLeaderboardUI ()
		{
			foreach (string board in best.Keys)
				ShowLeaderboardUI (board);
		}

		public void ShowLeaderboardUI (string board)
		{
			long score;
			best.TryGetValue (board, out score);
			Debug.Log ("leaderboard " + board + ": " + score);
		}
	}
}
