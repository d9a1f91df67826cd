// Stand-in for the CryptoPlayerPrefs plug-in: the same calls, kept in PlayerPrefs as they are.
using UnityEngine;

public static class CryptoPlayerPrefs
{
	public static int GetInt (string key)
	{
		return PlayerPrefs.GetInt (key);
	}

	public static void SetInt (string key, int value)
	{
		PlayerPrefs.SetInt (key, value);
	}
}
