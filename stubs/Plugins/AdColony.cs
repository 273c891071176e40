// Stand-in for the video ads plugin: a video is always available and ends at once with OnVideoFinished.
using UnityEngine;

public static class AdColony {
	public delegate void VideoFinishedDelegate();

	public static VideoFinishedDelegate OnVideoFinished;

	public static void Configure(string appVersion, string appId, params string[] zoneIds) {
		Debug.Log("[ads] video configured: " + appVersion + " " + appId + " " + string.Join(",", zoneIds));
	}

	public static bool IsVideoAvailable(string zoneId) {
		return true;
	}

	public static void ShowVideoAd(string zoneId) {
		Debug.Log("[ads] video shown " + zoneId);
		if (OnVideoFinished != null) OnVideoFinished();
	}
}
