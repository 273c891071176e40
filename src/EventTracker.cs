using UnityEngine;
using System.Collections;

public class EventTracker : MonoBehaviour {
	public static EventTracker instance;
	
	private string eventTrackerURL = "http://events.example/sql/track_event.php?";

	void Awake() {
		instance = this;
	}
	
	public void TrackEvent(string eventId, int levelNumber) {
		// A negative level number is sent as an empty levelNumber parameter.
		string level = levelNumber >= 0 ? levelNumber.ToString() : string.Empty;
		StartCoroutine(SaveEvent(eventId, level));
	}
	
	public void TrackEvent(string eventId) {
		TrackEvent(eventId, -1);
	}
	
	IEnumerator SaveEvent(string eventId, string levelNumber) {
		// Both values are URL-escaped and sent as a GET query; the response is awaited but never
		// read.
		string post_url = eventTrackerURL + "eventId=" + WWW.EscapeURL(eventId) + "&levelNumber=" + WWW.EscapeURL(levelNumber);

		// Post the URL to the site and create a download object to get the result.
		WWW hs_post = new WWW(post_url);
		yield return hs_post; // Wait until the download is done
	}
}
