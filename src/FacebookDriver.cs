/*
 * Runs the Facebook connection for the game: login, logout, invites, page likes, feed posts and a
 * friends graph request all go through FacebookSNS. While a login runs or a result waits, OnGUI
 * draws its own modal popups. LogIn pauses the map and shows a connecting popup. Success comes
 * only after all three data flags are true; then, as on failure, a status popup appears whose OK
 * button clears it and unpauses the map. User and friend records hold per-level best times and
 * stars, which GetTopFiveScores ranks into a leaderboard.
 */
using UnityEngine;
using System.Collections.Generic;

public class FacebookDriver : MonoBehaviour
{
	public static FacebookDriver instance;
	public bool cancelledLogin = false;
	public bool isLoggingIn = false;
	public int imagesAdded = 0;
	//All data fetched
	private bool _userDataFetched = false;
	private bool _allDataFetched = false;
	private bool _friendProgressAdded = false;
	/// <summary>
	/// When this is non-empty the result popup is shown; OnGUI and the OK button treat the empty
	/// string as no popup.
	/// </summary>
	private string loginStatusText = string.Empty;
	public GUIStyle titleStyle;
	public GUIStyle contentStyle;
	public GUIStyle loadingStyle;
	public GUIStyle buttonStyle;
	public Texture2D popupBackgroundTexture;
	public Texture2D backgroundFadeTexture;
	/// <summary>
	/// Start fixes the popup's position, size and spinner size from the screen size. statusWidth
	/// and the button size are recomputed from text each time a popup is prepared.
	/// </summary>
	private float leftPosition;
	private float topPosition;
	private float width;
	private float height;
	private float statusWidth;
	private float loadingTextureSize;
	private float buttonWidth;
	private float buttonHeight;
	//Facebook page id and url
	public string facebookPageId = "YOUR_FACEBOOK_PAGE_ID";
	//Info for me/feed post
	public string facebookPostPictureURL = "https://cdn.example/piggy-roll-post-picture.png";
	public string facebookPostLinkURL = "https://www.facebook.com/pages/Piggy-Roll-Puzzle/YOUR_FACEBOOK_PAGE_ID";
	private string titleText = string.Empty;
	private string contentText = string.Empty;
	private string okayText = string.Empty;
	private string cancelText = string.Empty;

	//User and friend info
	public FacebookUser user;
	public List<FacebookUser> friends = new List<FacebookUser>();
	//List of friends the user invited
	private int _totalFriendsInvited = 0;
	public int friendsInvited = 0;
	public List<string> friendsInvitedIds = new List<string>();

	/// <summary>
	/// Progress of the backdrop fade, from 0 to 1. The starting value of 1 means no fade is
	/// running, and LogIn resets it to 0.
	/// </summary>
	private float currentTime = 1f;

	/// <summary>
	/// Each setter calls LogInSucces whenever all three flags are true afterwards, so the flags can
	/// arrive in any order. Setting any flag true again after that shows the success popup again.
	/// </summary>
	public bool userDataFetched
	{
		get
		{
			return _userDataFetched;
		}
		set
		{
			_userDataFetched = value;
			//User and friends have been loaded
			if(_userDataFetched && _allDataFetched && _friendProgressAdded)
			{
				LogInSucces();
			}
		}
	}

	public bool allDataFetched
	{
		get
		{
			return _allDataFetched;
		}
		set
		{
			_allDataFetched = value;
			//User and friends have been loaded
			if(_userDataFetched && _allDataFetched  && _friendProgressAdded)
			{
				LogInSucces();
			}
		}
	}

	public bool friendProgressAdded
	{
		get
		{
			return _friendProgressAdded;
		}
		set
		{
			_friendProgressAdded = value;
			//User and friends have been loaded
			if(_userDataFetched && _allDataFetched  && _friendProgressAdded)
			{
				LogInSucces();
			}
		}
	}

	/// <summary>
	/// Setting a count of 3 or more unlocks the full game, saves paidForFull and tracks an event.
	/// This repeats on every such set, for example going from 3 to 4.
	/// </summary>
	public int totalFriendsInvited
	{
		get
		{
			return _totalFriendsInvited;
		}
		set
		{
			_totalFriendsInvited = value;
			if(_totalFriendsInvited >= 3)
			{
				GlobalVars.instance.paidForFull = true;
				PlayerPrefs.SetInt("paidForFull", 1);
				EventTracker.instance.TrackEvent("Invited Friends");
			}
		}
	}

	void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		// The login popup is a centred square 80% of the screen width. On an 800 by 1280 screen,
		// leftPosition is 80, width and height are 640, topPosition is 320 and the spinner is 160.
		leftPosition = Screen.width * 0.1f;
		width = Screen.width - (leftPosition * 2);
		height = width;
		topPosition = (Screen.height / 2) - (height / 2);
		loadingTextureSize = width / 4;
	}

	void Update()
	{
		// Raises currentTime from 0 to 1 in about half a second, which OnGUI turns into backdrop
		// alpha 0 to 0.95. If FadeScene is fully covering the screen meanwhile, the fade ends at
		// once and FadeScene's cover is cleared.
		if(currentTime < 1f)
		{
			if(FadeScene.instance.fadedIn)
			{
				currentTime = 1f;
				FadeScene.instance.NotFadedIn();
			}
			currentTime += Time.deltaTime * 2;
		}
	}

	/// <summary>
	/// Must run before LogIn, which sizes the cancel button from cancelText; until then all four
	/// texts are empty.
	/// </summary>
	public void SetTexts()
	{
		titleText = TextManager.GetText("connecting");
		contentText = TextManager.GetText("connectingToFacebook");
		cancelText = TextManager.GetText("cancel");
		okayText = TextManager.GetText("okay");
	}

	/// <summary>
	/// Buttons are 2.5 times the text width and twice its height. Both popups use whatever size was
	/// last set.
	/// </summary>
	public void SetButtonSize(string buttonTxt)
	{
		buttonWidth = buttonStyle.CalcSize(new GUIContent(buttonTxt)).x * 2.5f;
		buttonHeight = buttonStyle.CalcSize(new GUIContent(buttonTxt)).y * 2;
	}

	void OnGUI()
	{
		if(isLoggingIn || loginStatusText != string.Empty)
		{
			GUI.color = new Color(1f, 1f, 1f, Mathf.Lerp(0f, 0.95f, currentTime));
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundFadeTexture);
			GUI.color = new Color(1f, 1f, 1f, 1f);
		}

		// Login popup with title, spinner, message and cancel button. Cancelling goes through
		// CancelLogin, so no result popup follows.
		if(isLoggingIn)
		{
			GUILayout.BeginArea(new Rect(leftPosition, topPosition, width, height));
			GUI.DrawTexture(new Rect(0, 0, width, height), popupBackgroundTexture);
			GUILayout.BeginVertical();
			GUILayout.Space(height / 10f);
			GUILayout.Label(titleText, titleStyle);
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.Label(string.Empty, loadingStyle, GUILayout.Height(loadingTextureSize), GUILayout.Width(loadingTextureSize));
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.Label(contentText, contentStyle);
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			if(GUILayout.Button(cancelText, buttonStyle, GUILayout.Height(buttonHeight), GUILayout.Width(buttonWidth)))
			{
				CancelLogin();
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.Space(height / 10f);
			GUILayout.EndVertical();
			GUILayout.EndArea();
		}
		else if(loginStatusText != string.Empty)
		{
			// Result popup: half the login popup's height, statusWidth wide and centred
			// horizontally. OK clears loginStatusText, which hides both the popup and the
			// backdrop.
			GUILayout.BeginArea(new Rect((Screen.width - statusWidth) / 2, topPosition, statusWidth, height / 2f));
			GUI.DrawTexture(new Rect(0, 0, statusWidth, height / 2f), popupBackgroundTexture);
			GUILayout.BeginVertical();
			GUILayout.Space(height / 20f);
			GUILayout.Label(titleText, titleStyle);
			GUILayout.FlexibleSpace();
			GUILayout.Label(loginStatusText, contentStyle);
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			if(GUILayout.Button(okayText, buttonStyle, GUILayout.Height(buttonHeight), GUILayout.Width(buttonWidth)))
			{
				loginStatusText = string.Empty;
				MapScript.instance.UnPauseMap();
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.Space(height / 20f);
			GUILayout.EndVertical();
			GUILayout.EndArea();
		}
	}

	public void InviteFriends()
	{
		FacebookSNS.Instance().ShowFriendPicker(true);
	}

	public void LikePage()
	{
		FacebookSNS.Instance().LikePage(facebookPageId);
	}

	public void LogIn()
	{
		isLoggingIn = true;
		cancelledLogin = false;
		currentTime = 0f;
		titleText = TextManager.GetText("connecting");
		SetButtonSize(cancelText);
		MapScript.instance.PauseMap();
		FacebookSNS.Instance().Login();
	}

	public void LogOut()
	{
		FacebookSNS.Instance().Logout();
	}

	/// <summary>
	/// Reached through the data-flag setters. It opens MessageBox's Facebook popup when its
	/// level-started popup is up, and always starts the map by calling its OnEnable directly.
	/// </summary>
	public void LogInSucces()
	{
		isLoggingIn = false;
		titleText = TextManager.GetText("success");
		SetButtonSize(okayText);
		loginStatusText = TextManager.GetText("facebookConnectSuccess");
		SetStatusWidth(loginStatusText);
		//Show message to invite friends here if user is on the level complete screen
		if(MessageBox.instance.showLevelStartedPopUp)
		{
			MessageBox.instance.ShowFacebookGUI();
		}
		MapScript.instance.gameStarted = true;
		MapScript.instance.OnEnable();
	}

	/// <summary>
	/// Drops the loaded user and friends. Unlike the success path, it starts the map only if the
	/// map has not started yet.
	/// </summary>
	public void LogInFailed()
	{
		isLoggingIn = false;
		titleText = TextManager.GetText("failed");
		SetButtonSize(okayText);
		loginStatusText = TextManager.GetText("facebookConnectFailed");
		SetStatusWidth(loginStatusText);
		user = null;
		friends.Clear();
		if(!MapScript.instance.gameStarted)
		{
			MapScript.instance.gameStarted = true;
			MapScript.instance.OnEnable();
		}
	}

	/// <summary>
	/// Clearing loginStatusText means neither popup nor backdrop is drawn afterwards.
	/// </summary>
	public void CancelLogin()
	{
		isLoggingIn = false;
		cancelledLogin = true;
		loginStatusText = string.Empty;
		LogOut();
		MapScript.instance.UnPauseMap();
	}

	/// <summary>
	/// Text width plus a tenth of the screen, kept at least as wide as the login popup; only if
	/// wider than the screen is it cut to 90% of the screen. With width 640 on an 800-wide screen,
	/// text 300 gives 640, while text 750 gives 830 and then 720.
	/// </summary>
	public void SetStatusWidth(string statusText)
	{
		statusWidth = contentStyle.CalcSize(new GUIContent(statusText)).x + (Screen.width / 10);
		if(statusWidth < width)
		{
			statusWidth = width;
		}
		else if(statusWidth > Screen.width)
		{
			statusWidth = Screen.width * 0.9f;
		}
	}

	/// <summary>
	/// The time is formatted to two decimals, so 12.5 becomes 12.50, and the text goes in as the
	/// caption while the message and picture path stay empty. user must be built with the
	/// FacebookUserInfo constructor, since the other one leaves userInfo null.
	/// </summary>
	public void ShareLevelTime(int levelNum, float timeTaken)
	{
		string timeString = timeTaken.ToString("0.00");
		string message = user.userInfo.name + " achieved a time of " + timeString + " seconds on level " + levelNum + " in Piggy Roll";
		string caption = message;
		string picturePath = string.Empty;
		message = string.Empty;
		FacebookSNS.Instance().PostMessage(message, facebookPostLinkURL, caption, facebookPostPictureURL, picturePath);
	}

	public void ShareTutorialLevel()
	{
		string message = user.userInfo.name + " completed the tutorial in Piggy Roll";
		string caption = message;
		string picturePath = string.Empty;
		message = string.Empty;
		FacebookSNS.Instance().PostMessage(message, facebookPostLinkURL, caption, facebookPostPictureURL, picturePath);
	}

	/// <summary>
	/// Asks the Graph API for the user's friends with installed, id, first_name and name, passing
	/// the user access token. The first argument labels the request.
	/// </summary>
	public void GetFriends()
	{
		string userTokenNew = FacebookSNS.Instance().GetUserAccessToken();
		string graphPathNew = "me?";
		Dictionary<string, string> graphParamsNew = new Dictionary<string, string>();
		graphParamsNew.Add("fields", "friends.fields(installed,id,first_name,name)");
		graphParamsNew.Add("access_token", userTokenNew);
		FacebookSNS.Instance().RequestGraph("GetFriends", "GET", graphPathNew, graphParamsNew);
	}

	/// <summary>
	/// Collects the friends with data for the level, plus the user, sorts them fastest first and
	/// keeps at most five; nobody with data gives an empty list. user must not be null. Times 30,
	/// 12, 45, 20, 18, 25 and 40 give 12, 18, 20, 25, 30. List.Sort is unstable, so equal times can
	/// come in either order.
	/// </summary>
	public List<FacebookUser> GetTopFiveScores(int levelNumber)
	{
		Debug.Log("Total friends: " + friends.Count);

		List<FacebookUser> topFriends = new List<FacebookUser>();
		foreach(FacebookUser friend in friends)
		{
			if(friend.LevelDataExists(levelNumber))
			{
				topFriends.Add(friend);
			}
		}

		//Also add the user
		if(user.LevelDataExists(levelNumber))
		{
			topFriends.Add(user);
		}
			
		//Sort the friends by time and only get top 5
		if(topFriends.Count > 0)
		{
			topFriends.Sort(
				delegate(FacebookUser user1, FacebookUser user2)
				{
					return user1.GetLevelData(levelNumber).GetBestTime().CompareTo(user2.GetLevelData(levelNumber).GetBestTime());
				});
			if(topFriends.Count > 5)
			{
				topFriends.RemoveRange(5, topFriends.Count - 5);
			}
			Debug.Log("Total Top 5 friends: " + topFriends.Count);
		}
		return topFriends;
	}
}

public class FacebookUser
{
	public Texture2D profilePictureTexture;
	public FacebookUserInfo userInfo;
	public string id;
	public string firstName;
	public string name;
	public int levelReached;
	private Dictionary<int, UserLevelData> _userLeveldata;

	public FacebookUser(FacebookUserInfo fbUserInfo)
	{
		userInfo = fbUserInfo;
		id = userInfo.id;
		firstName = userInfo.firstName;
		name = userInfo.name;
		levelReached = 1;
		_userLeveldata = new Dictionary<int, UserLevelData>();
	}

	public FacebookUser(string userId, string userFirstName, string userName)
	{
		id = userId;
		firstName = userFirstName;
		name = userName;
		levelReached = 1;
		_userLeveldata = new Dictionary<int, UserLevelData>();
	}

	/// <summary>
	/// Dictionary.Add throws ArgumentException if the level already has data, so use
	/// UpdateLevelData when that can happen. levelReached becomes one past the highest level added:
	/// levels 2 then 5 give 6, and adding 3 afterwards leaves it at 6.
	/// </summary>
	public void AddLevelData(int levelNumber, float bestTime, int starsEarned)
	{
		_userLeveldata.Add(levelNumber, new UserLevelData(bestTime, starsEarned));
		if(levelReached < levelNumber + 1)
		{
			levelReached = levelNumber + 1;
		}
	}

	/// <summary>
	/// Keeps the lower time and the higher star count separately, so 20 s with 2 stars updated by
	/// 25 s with 3 stars becomes 20 s with 3 stars. UserLevelData is a class, so changing data
	/// changes the stored entry.
	/// </summary>
	public void UpdateLevelData(int levelNumber, float bestTime, int starsEarned)
	{
		if(LevelDataExists(levelNumber))
		{
			UserLevelData data = _userLeveldata[levelNumber];
			if(bestTime < data.GetBestTime())
			{
				data.SetBestTime(bestTime);
			}
			if(starsEarned > data.GetStarsEarned())
			{
				data.SetStarsEarned(starsEarned);
			}
		}
		else
		{
			AddLevelData(levelNumber, bestTime, starsEarned);
		}
	}

	/// <summary>
	/// Throws KeyNotFoundException for a level without data; check LevelDataExists first.
	/// </summary>
	public UserLevelData GetLevelData(int levelNumber)
	{
		return _userLeveldata[levelNumber];
	}

	public bool LevelDataExists(int levelNumber)
	{
		return _userLeveldata.ContainsKey(levelNumber);
	}
}

public class UserLevelData
{
	private float _bestTime;
	private int _starsEarned;

	public UserLevelData(float bestTime, int starsEarned)
	{
		_bestTime = bestTime;
		_starsEarned = starsEarned;
	}

	public float GetBestTime()
	{
		return _bestTime;
	}

	public int GetStarsEarned()
	{
		return _starsEarned;
	}

	public void SetBestTime(float bestTime)
	{
		_bestTime = bestTime;
	}

	public void SetStarsEarned(int starsEarned)
	{
		_starsEarned = starsEarned;
	}
}
