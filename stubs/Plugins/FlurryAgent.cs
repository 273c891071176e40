// Stand-in for the analytics plugin: prints what it is asked.
using UnityEngine;

public class FlurryAgent {
	public void onStartSession(string apiKey) {
		Debug.Log("[analytics] session started: " + apiKey);
	}

	public void logEvent(string eventName) {
		Debug.Log("[analytics] event: " + eventName);
	}

	public void onPageView() {
		Debug.Log("[analytics] page view");
	}

	public void onEndSession() {
		Debug.Log("[analytics] session ended");
	}
}
