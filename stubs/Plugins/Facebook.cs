// Stand-in for the Facebook plugin: signs in as the user a data file names, answers by SendMessage to the game's listener.
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;

public class FacebookUserInfo {
	public string id;
	public string firstName;
	public string name;

	public FacebookUserInfo(string id, string firstName, string name) {
		this.id = id;
		this.firstName = firstName;
		this.name = name;
	}
}

public class FacebookProfilePicture {
	public string userId;
	public Texture2D texture;
}

public class FacebookSNS {
	const string Listener = "FacebookEventListener";
	const float AnswerDelay = 0.5f;

	static FacebookSNS instance;
	static bool sessionOpen;
	// The data file read at the last login: the user's "id", "first_name", "name", and "friends" ("installed": true on those who have the game, as the Graph API answers).
	static JsonNode data;

	public static FacebookSNS Instance() {
		if (instance == null) instance = new FacebookSNS();
		return instance;
	}

	static void Answer(string method, object arg) {
		PluginAnswers.Send(AnswerDelay, Listener, method, arg);
	}

	public void DetectSSOLoginStatus() {
		Debug.Log("[facebook] login status asked");
		Answer("OnSSOLoginStatus", sessionOpen ? "true" : "false");
	}

	// The data file is GAME_FACEBOOK_DATA, by default facebook-user.json beside the program.
	public void Login() {
		Debug.Log("[facebook] login asked");
		string path = Environment.GetEnvironmentVariable("GAME_FACEBOOK_DATA");
		if (string.IsNullOrEmpty(path)) path = Path.Combine(AppContext.BaseDirectory, "facebook-user.json");
		sessionOpen = File.Exists(path);
		if (!sessionOpen) {
			Answer("OnLoginFailed", "no Facebook account on this device");
			return;
		}
		data = JsonNode.Parse(File.ReadAllText(path));
		JsonObject me = new JsonObject { ["id"] = (string)data["id"], ["first_name"] = (string)data["first_name"], ["name"] = (string)data["name"] };
		Answer("OnLoginSuccess", me.ToJsonString());
	}

	public void Logout() {
		Debug.Log("[facebook] logout asked");
		sessionOpen = false;
		Answer("OnLogout", "");
	}

	public string GetUserAccessToken() {
		return sessionOpen ? "token-" + (string)data["id"] : "";
	}

	/// <summary>
	/// Whatever the method, path and parameters, this stub answers with the signed-in user's id and
	/// the data file's friends, unlike a real Graph API request, whose answer depends on the path
	/// asked.
	/// </summary>
	public void RequestGraph(string callbackName, string method, string graphPath, Dictionary<string, string> parameters) {
		Debug.Log("[facebook] graph request: " + callbackName + " " + method + " " + graphPath);
		if (!sessionOpen) {
			Answer("OnGraphRequestFailed", callbackName + "\n" + "no open session");
			return;
		}
		JsonObject result = new JsonObject { ["friends"] = new JsonObject { ["data"] = data["friends"].DeepClone() }, ["id"] = (string)data["id"] };
		Answer("OnGraphRequestSuccess", callbackName + "\n" + result.ToJsonString());
	}

	/// <summary>
	/// Only logs the caption: nothing is posted to Facebook and no answer is sent back.
	/// </summary>
	public void PostMessage(string message, string link, string caption, string picture, string picturePath) {
		Debug.Log("[facebook] post: " + caption);
	}

	public void LikePage(string pageId) {
		Debug.Log("[facebook] like page: " + pageId);
	}

	public void ShowFriendPicker(bool multiSelect) {
		Debug.Log("[facebook] friend picker shown");
		Answer("OnFriendPickerResult", "");
	}

	public void RequestProfilePicture(string userId) {
		Debug.Log("[facebook] profile picture asked: " + userId);
		Answer("OnProfilePicture", new FacebookProfilePicture { userId = userId, texture = new Texture2D(50, 50) });
	}
}
