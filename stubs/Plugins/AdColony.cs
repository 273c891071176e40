// Stand-in for the video ads plugin: a video is available (unless a test says otherwise) and ends at once with OnVideoFinished.
using UnityEngine;

public static class AdColony {
	public static System.Action OnVideoFinished;

	static bool videos = true;

	// Only a test calls this: whether a video is available (without one the game shows an interstitial).
	public static void AvailableForTest(bool available) {
		videos = available;
	}

	public static void Configure(string appVersion, string appId, params string[] zoneIds) {
		Debug.Log("[ads] video configured: " + appVersion + " " + appId + " " + string.Join(",", zoneIds));
	}

	public static bool IsVideoAvailable(string zoneId) {
		return videos;
	}

	public static void ShowVideoAd(string zoneId) {
		Debug.Log("[ads] video shown " + zoneId);
		OnVideoFinished?.Invoke();
	}
}
