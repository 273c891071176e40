/*
 * Handles the social plugin's replies: a sign-in check that starts the map once, login, logout,
 * the friends request, profile pictures and friend-picker results. A successful login fills
 * FacebookDriver.instance.user and starts DatabaseConnection.GetUser. The friends reply rebuilds
 * the friend list, then requests each friend's picture and their scores. Friend markers are shown
 * only once every friend has a picture and allDataFetched holds, and while cancelledLogin is set
 * most replies are dropped.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Receives the Facebook plugin's answers (sent by name to this object) and hands them to
/// FacebookDriver, DatabaseConnection and FacebookFriendProgress.
/// </summary>
public class FacebookEventListener : MonoBehaviour {

	// The first start's sign-in check: the map starts as LogInFailed starts it, with no message.
	public void OnSSOLoginStatus(string loggedIn)
	{
		// gameStarted makes this start the map at most once; later checks do nothing.
		if(!MapScript.instance.gameStarted)
		{
			MapScript.instance.gameStarted = true;
			MapScript.instance.OnEnable();
		}
	}

	public void OnLoginSuccess(string message)
	{
		// A reply that arrives after the user cancelled is dropped, so a late success does not log
		// them in.
		if(FacebookDriver.instance.cancelledLogin)
			return;
		// The reply must hold id, first_name and name as strings; a missing key or another type
		// throws.
		JsonData me = JsonMapper.ToObject(message);
		FacebookDriver.instance.user = new FacebookUser(new FacebookUserInfo((string)me["id"], (string)me["first_name"], (string)me["name"]));
		FacebookSNS.Instance().RequestProfilePicture(FacebookDriver.instance.user.id);
		DatabaseConnection.instance.StartCoroutine(DatabaseConnection.instance.GetUser());
	}

	public void OnLoginFailed(string message)
	{
		if(!FacebookDriver.instance.cancelledLogin)
			FacebookDriver.instance.LogInFailed();
	}

	public void OnLogout(string message)
	{
		// Every fetch flag and count is cleared so the next login starts over, and ShowFriends
		// with the now empty list removes all friend markers.
		FacebookDriver.instance.user = null;
		FacebookDriver.instance.friends.Clear();
		FacebookDriver.instance.imagesAdded = 0;
		FacebookDriver.instance.userDataFetched = false;
		FacebookDriver.instance.allDataFetched = false;
		FacebookDriver.instance.friendProgressAdded = false;
		FacebookFriendProgress.instance.ShowFriends();
	}

	// "callbackName\njson": the friends who have the game installed, then their pictures and scores.
	public void OnGraphRequestSuccess(string message)
	{
		// Only the first newline splits, so the JSON keeps any newlines of its own.
		string[] parts = message.Split(new char[] {'\n'}, 2);
		if(parts[0] != "GetFriends" || FacebookDriver.instance.cancelledLogin || FacebookDriver.instance.user == null)
			return;
		JsonData data = JsonMapper.ToObject(parts[1]);
		List<FacebookUser> friends = FacebookDriver.instance.friends;
		// The list and the picture count start over on each reply, so a repeated request does not
		// add friends twice.
		friends.Clear();
		FacebookDriver.instance.imagesAdded = 0;
		if(data.ContainsKey("friends"))
		{
			foreach(JsonData friend in data["friends"]["data"])
			{
				// Only friends whose installed flag is true are kept; a reply without friends
				// leaves the list empty, yet scores are still requested.
				if(friend.ContainsKey("installed") && (bool)friend["installed"])
					friends.Add(new FacebookUser((string)friend["id"], (string)friend["first_name"], (string)friend["name"]));
			}
		}
		foreach(FacebookUser friend in friends)
			FacebookSNS.Instance().RequestProfilePicture(friend.id);
		DatabaseConnection.instance.StartCoroutine(DatabaseConnection.instance.GetFriendsScores());
	}

	public void OnProfilePicture(FacebookProfilePicture picture)
	{
		FacebookDriver driver = FacebookDriver.instance;
		if(driver.cancelledLogin || driver.user == null)
			return;
		// The user's own picture is stored without being counted.
		if(driver.user.id == picture.userId)
		{
			driver.user.profilePictureTexture = picture.texture;
			return;
		}
		// A picture for someone no longer in the list, for example after a newer friends reply, is
		// ignored.
		FacebookUser friend = driver.friends.Find(user => user.id == picture.userId);
		if(friend == null)
			return;
		friend.profilePictureTexture = picture.texture;
		driver.imagesAdded++;
		// With three friends, the third picture calls SetFriendProgress only if allDataFetched is
		// already true.
		if(driver.imagesAdded == driver.friends.Count && driver.allDataFetched)
			FacebookFriendProgress.instance.SetFriendProgress();
	}

	public void OnFriendPickerResult(string invitedIds)
	{
		// Empty pieces, such as from a trailing ';', and ids already invited are skipped, so
		// "a;b;a;" adds 2 and friendsInvited counts each friend once.
		foreach(string id in invitedIds.Split(';'))
		{
			if(id != string.Empty && !FacebookDriver.instance.friendsInvitedIds.Contains(id))
			{
				FacebookDriver.instance.friendsInvitedIds.Add(id);
				FacebookDriver.instance.friendsInvited++;
			}
		}
		FacebookDriver.instance.totalFriendsInvited = FacebookDriver.instance.friendsInvited;
	}
}
