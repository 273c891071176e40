/*
 * Puts a name marker for each friend above the map platform of the level they reached, destroying
 * the previous markers first, so each call redraws them all. Friends on the same platform stack
 * upward.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows each logged-in friend above the map platform of the level they reached.
/// </summary>
public class FacebookFriendProgress : MonoBehaviour {
	public static FacebookFriendProgress instance;

	private List<GameObject> friendMarkers = new List<GameObject>();

	void Awake() {
		instance = this;
	}

	public void SetFriendProgress() {
		ShowFriends();
		FacebookDriver.instance.friendProgressAdded = true;
	}

	public void ShowFriends() {
		foreach(GameObject marker in friendMarkers)
			Destroy(marker);
		friendMarkers.Clear();
		Transform platforms = MapScript.instance.platformsArray.transform;
		Dictionary<Transform, int> onPlatform = new Dictionary<Transform, int>();
		foreach(FacebookUser friend in FacebookDriver.instance.friends) {
			// A level past the number of challenge levels maps to the last platform; a platform
			// not found by name skips the friend.
			Transform platform = platforms.Find("Cube" + Mathf.Min(friend.levelReached, Levels.instance.challengeLevels.Count));
			if(platform == null)
				continue;
			// The first friend on a platform gets 0 and the next 1, so their markers sit 1.5 and 2
			// units above it.
			onPlatform[platform] = onPlatform.ContainsKey(platform) ? onPlatform[platform] + 1 : 0;
			GameObject marker = new GameObject("Friend" + friend.id);
			marker.AddComponent<TextMesh>().text = friend.firstName;
			marker.AddComponent<MeshRenderer>().material.mainTexture = friend.profilePictureTexture;
			marker.transform.position = platform.position + Vector3.up * (1.5f + 0.5f * onPlatform[platform]);
			// Parented to the platforms group after its world position is set, so a marker moves
			// with the platforms.
			marker.transform.parent = platforms;
			friendMarkers.Add(marker);
		}
	}
}
