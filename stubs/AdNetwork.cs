// Stand-in for the ad network: nothing is shown, each ad prints what it would do. An interstitial or a
// rewarded video is ready 3 seconds of game time after it is asked for; a banner shows at once.
using System.Collections.Generic;
using UnityEngine;

public static class AdNetwork
{
	// Set by a test: the player closes the next video before its end.
	public static bool closeEarly;
	static Dictionary<string, float> readyAt = new ();

	public static void ShowBanner () => Debug.Log ("Ad network: banner shown");

	public static void Load (string ad)
	{
		readyAt[ad] = Time.time + 3;
		Debug.Log ("Ad network: loading " + ad);
	}

	public static bool IsReady (string ad) => readyAt.TryGetValue (ad, out float at) && Time.time >= at;

	// Plays a ready ad; true when it was watched to its end.
	public static bool Show (string ad)
	{
		if (!IsReady (ad)) {
			Debug.Log ("Ad network: no " + ad + " ready");
			return false;
		}
		readyAt.Remove (ad);
		Debug.Log ("Ad network: " + ad + " shown");
		return !closeEarly;
	}
}
