// Stand-in for the Facebook plugin: signs in as the user a data file names, answers by SendMessage to the game's listener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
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
	const string DataFileName = "facebook-user.json";

	static FacebookSNS instance;
	static bool sessionOpen;
	static FacebookUserInfo user;
	static readonly List<FacebookUserInfo> friends = new List<FacebookUserInfo>();
	static readonly List<bool> friendInstalled = new List<bool>();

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

	public void Login() {
		Debug.Log("[facebook] login asked");
		string reason = LoadData();
		if (reason != null) {
			sessionOpen = false;
			Answer("OnLoginFailed", reason);
			return;
		}
		sessionOpen = true;
		JsonObject me = new JsonObject();
		me["id"] = user.id;
		me["first_name"] = user.firstName;
		me["name"] = user.name;
		Answer("OnLoginSuccess", me.ToJsonString());
	}

	public void Logout() {
		Debug.Log("[facebook] logout asked");
		sessionOpen = false;
		Answer("OnLogout", "");
	}

	public string GetUserAccessToken() {
		return sessionOpen ? "token-" + user.id : "";
	}

	public void RequestGraph(string callbackName, string method, string graphPath, Dictionary<string, string> parameters) {
		Debug.Log("[facebook] graph request: " + callbackName + " " + method + " " + graphPath);
		if (!sessionOpen) {
			Answer("OnGraphRequestFailed", callbackName + "\n" + "no open session");
			return;
		}
		JsonArray data = new JsonArray();
		for (int i = 0; i < friends.Count; i++) {
			JsonObject friend = new JsonObject();
			if (friendInstalled[i]) friend["installed"] = true;
			friend["id"] = friends[i].id;
			friend["first_name"] = friends[i].firstName;
			friend["name"] = friends[i].name;
			data.Add(friend);
		}
		JsonObject list = new JsonObject();
		list["data"] = data;
		JsonObject result = new JsonObject();
		result["friends"] = list;
		result["id"] = user.id;
		Answer("OnGraphRequestSuccess", callbackName + "\n" + result.ToJsonString());
	}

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
		FacebookProfilePicture picture = new FacebookProfilePicture();
		picture.userId = userId;
		picture.texture = new Texture2D(50, 50);
		Answer("OnProfilePicture", picture);
	}

	// Reads the user and friends from the data file (GAME_FACEBOOK_DATA, default beside the program); null when read, else why not.
	static string LoadData() {
		string path = Environment.GetEnvironmentVariable("GAME_FACEBOOK_DATA");
		if (string.IsNullOrEmpty(path)) path = Path.Combine(AppContext.BaseDirectory, DataFileName);
		if (!File.Exists(path)) return "no Facebook account on this device";
		try {
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path))) {
				JsonElement root = doc.RootElement;
				FacebookUserInfo me = ReadPerson(root);
				List<FacebookUserInfo> people = new List<FacebookUserInfo>();
				List<bool> installed = new List<bool>();
				if (root.TryGetProperty("friends", out JsonElement list) && list.ValueKind == JsonValueKind.Array) {
					foreach (JsonElement f in list.EnumerateArray()) {
						people.Add(ReadPerson(f));
						installed.Add(f.TryGetProperty("installed", out JsonElement i) && i.ValueKind == JsonValueKind.True);
					}
				}
				user = me;
				friends.Clear();
				friends.AddRange(people);
				friendInstalled.Clear();
				friendInstalled.AddRange(installed);
				return null;
			}
		} catch (Exception e) {
			return "unreadable Facebook data: " + e.Message;
		}
	}

	static FacebookUserInfo ReadPerson(JsonElement e) {
		return new FacebookUserInfo(Text(e, "id"), Text(e, "first_name"), Text(e, "name"));
	}

	static string Text(JsonElement e, string key) {
		if (!e.TryGetProperty(key, out JsonElement v)) return "";
		return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ToString();
	}
}
