// Stand-ins for the Chartboost and AdMob plug-ins: no ad network here; each call prints what it would show.
using UnityEngine;

public static class ChartboostController
{
	public static void CacheAds (string location)
	{
		Debug.Log ("ad cached at " + location);
	}

	public static void ShowAds (string location)
	{
		Debug.Log ("ad shown at " + location);
	}

	public static void ShowMoreGames ()
	{
		Debug.Log ("more games shown");
	}
}

public static class AdMobUnityPlugin
{
	public static void ShowAds ()
	{
		Debug.Log ("AdMob ad shown");
	}
}
