/*
 * Keeps the player's challenge-level progress in step with a remote score server through HTTP GET
 * requests and loads friends' scores. GetUser starts the chain, and the server's reply decides
 * whether stored scores are pulled (GetUserScores) or local ones pushed (PostUserScores).
 * GetUserScores merges server rows into local Level objects and PlayerPrefs through
 * UpdateUserScoresLocal, sends back local times that beat the server's, then posts levels the
 * server lacks. userId and levelReachedInDatabase are shared state, so GetUser must run first.
 * Completion is signalled through flags on FacebookDriver.instance.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class DatabaseConnection : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened component.
	/// </summary>
	public static DatabaseConnection instance;

	/// <summary>
	/// Level number from the last row the server returned. CompletedLevels starts its scan at this
	/// index, so with server levels 1 to 3 stored (value 3) the scan starts at index 3, which is
	/// level 4.
	/// </summary>
	private int levelReachedInDatabase;

	private string addUserURL = "http://game-scores.example/sql/create_user.php?"; //be sure to add a ? to your url
	private string addUserScoresURL = "http://game-scores.example/sql/create_user_scores.php?"; //be sure to add a ? to your url
	private string updateUserScoresURL = "http://game-scores.example/sql/update_user_scores.php?"; //be sure to add a ? to your url
	private string getUserScoresURL = "http://game-scores.example/sql/get_user_scores.php?"; //be sure to add a ? to your url
	private string getFriendsScoresURL = "http://game-scores.example/sql/get_friends_scores.php?"; //be sure to add a ? to your url
	private string updateCurrentLevelURL = "http://game-scores.example/sql/update_current_level.php?"; //be sure to add a ? to your url

	/// <summary>
	/// Filled only by GetUser; requests made before that send an empty userId.
	/// </summary>
	private string userId = string.Empty;

	void Awake () {
		instance = this;
		// Keeps this object, and the coroutines it runs, alive across scene loads.
		DontDestroyOnLoad(this);
	}
	public IEnumerator GetUser(){
		userId = FacebookDriver.instance.user.userInfo.id;
		string post_url = addUserURL;
		post_url += "userId=" + WWW.EscapeURL(userId);
		//post the URL to the site and create a download object to get the result
		WWW hs_post = new WWW(post_url); 
		yield return hs_post; // Wait until finished
		
		// The reply text tells an existing user ("Selected") from a new one ("Inserted"). Any
		// other text is handled like a network error.
		if (hs_post.error != null)
		{
			Debug.LogError("There was an error adding the user: " + hs_post.error);
			FacebookDriver.instance.LogInFailed();
		}
		else if(hs_post.text == "Selected")
		{
			Debug.Log("User Selected from Database");
			StartCoroutine(GetUserScores());
		}
		else if(hs_post.text == "Inserted")
		{
			Debug.Log("User created in Database");
			StartCoroutine(PostUserScores());
		}
		else
		{
			Debug.LogError ("There was an UNKNOWN error adding the user: ");
			FacebookDriver.instance.LogInFailed();
		}

		// Runs whatever the outcome, as soon as the score coroutine has been started rather than
		// after it finishes.
		FacebookDriver.instance.GetFriends();
	}

	//post all local level data in database
	private IEnumerator PostUserScores(){
		string levelNumbers = string.Empty;
		string bestTimes = string.Empty;
		string medalsEarned = string.Empty;
		// Collects the run of solved levels from levelReachedInDatabase onward, stopping at the
		// first unsolved one.
		CompletedLevels(levelReachedInDatabase, out levelNumbers, out bestTimes, out medalsEarned);

		// Nothing new to send, but the user's data still counts as fetched.
		if(levelNumbers == string.Empty)
		{
			FacebookDriver.instance.userDataFetched = true;
			yield break;
		}

		string post_url = addUserScoresURL;
		post_url += "userId=" + WWW.EscapeURL(userId);
		post_url += "&levelNumber=" + WWW.EscapeURL(levelNumbers);
		post_url += "&timeSpent=" + WWW.EscapeURL(bestTimes);
		post_url += "&starsEarned=" + WWW.EscapeURL(medalsEarned);

		//post the URL to the site and create a download object to get the result
		WWW hs_post = new WWW(post_url); 
		yield return hs_post; // Wait until finished
		
		if (hs_post.error != null)
		{
			Debug.LogError("There was an error posting the scores: " + hs_post.error);
			FacebookDriver.instance.LogInFailed();
		}
		else
		{
			Debug.Log (hs_post.text);
			FacebookDriver.instance.userDataFetched = true;
		}			
	}

	//post all local level data in database
	private IEnumerator UpdateUserScores(string urlParameters){
		// urlParameters already starts with "userId=" and is escaped, so it is appended straight
		// after the base URL.
		Debug.Log("Updating user scores: " + urlParameters);

		string post_url = updateUserScoresURL;
		post_url += urlParameters;
		
		//post the URL to the site and create a download object to get the result
		WWW hs_post = new WWW(post_url); 
		yield return hs_post; // Wait until finished
		
		if (hs_post.error != null)
		{
			Debug.LogError("There was an error updating the scores: " + hs_post.error);
		}
		else
		{
			Debug.Log (hs_post.text);
		}			
	}
	
	private IEnumerator GetUserScores(){
		Debug.Log("Getting user scores for: " + userId);

		string get_url = getUserScoresURL;
		get_url += "userId=" + WWW.EscapeURL(userId);
		
		//post the URL to the site and create a download object to get the result
		WWW hs_get = new WWW(get_url); 
		yield return hs_get; // Wait until finished
		
		if (hs_get.error != null)
		{
			Debug.LogError("There was an error getting the scores: " + hs_get.error);
			FacebookDriver.instance.LogInFailed();
		}
		else
		{
			Debug.Log (hs_get.text);
			// An empty reply means the server holds no rows for this user.
			if(hs_get.text != string.Empty)
			{
				string urlParameters = UpdateUserScoresLocal(hs_get.text);
				if(urlParameters != string.Empty)
				{
					// Both coroutines run side by side. UpdateUserScores sends levels whose local
					// time beat the server's. PostUserScores relies on levelReachedInDatabase, set
					// during UpdateUserScoresLocal, so it only posts levels after the server's
					// last row.
					StartCoroutine(UpdateUserScores(urlParameters));
				}
				StartCoroutine(PostUserScores());
			}
			else
			{
				// With no server rows, posting starts from level 1 (index 0).
				levelReachedInDatabase = 0;
				StartCoroutine(PostUserScores());
			}
		}					
	}

	public IEnumerator GetFriendsScores(){
		string friendIds = GetFriendIds();

		// With no friends, the request is skipped. SetFriendProgress is called only if the count
		// of added images already matches the number of friends.
		if(friendIds == string.Empty)
		{
			FacebookDriver.instance.allDataFetched = true;

			if(FacebookDriver.instance.imagesAdded == FacebookDriver.instance.friends.Count)
			{
				FacebookFriendProgress.instance.SetFriendProgress();	
			}
			yield break;
		}

		Debug.Log("Getting friend scores: " + friendIds);

		string get_url = getFriendsScoresURL;
		get_url += "userIds=" + WWW.EscapeURL(friendIds);
		
		//post the URL to the site and create a download object to get the result
		WWW hs_get = new WWW(get_url); 
		yield return hs_get; // Wait until finished
		
		if (hs_get.error != null)
		{
			Debug.LogError("There was an error getting the scores: " + hs_get.error);
		}
		else if(hs_get.text != string.Empty)
		{
			string queryResult = hs_get.text;
			Debug.Log ("Returned userscores: " + hs_get.text);
			// Rows are "id,level,time,stars" joined by ';'. The trailing ';' is dropped so Split
			// yields no empty last row.
			if(queryResult.Substring(queryResult.Length - 1) == ";")
				queryResult = queryResult.Remove(queryResult.Length - 1);

			string[] friendLevelArray = queryResult.Split(';');

			for(int i = 0; i < friendLevelArray.Length; i++)
			{
				// Stops applying rows once the login has been cancelled.
				if(FacebookDriver.instance.cancelledLogin)
					break;

				string[] levelData = friendLevelArray[i].Split(',');

				if(FacebookDriver.instance.friends.Exists(user => user.id == levelData[0]))
				{
					FacebookUser friend = FacebookDriver.instance.friends.Find(user => user.id == levelData[0]);
					Debug.Log("User found: " + friend.id);
					Debug.Log ("Adding level data: LevelNumber: " + levelData[1] + " ; BestTime: " + levelData[2] + " ; StarsEarned: " + levelData[3]);
					// The invariant culture is used so '.' parses as the decimal point, matching
					// how times are sent.
					friend.AddLevelData(int.Parse(levelData[1]), float.Parse(levelData[2], CultureInfo.InvariantCulture), int.Parse(levelData[3]));
					Debug.Log ("ADDED");
				}
				else
				{
					Debug.Log ("USER NOT FOUND");
				}
			}
		}
		else
		{
			Debug.Log ("Nothing returned");
		}			
		FacebookDriver.instance.allDataFetched = true;
		if(FacebookDriver.instance.imagesAdded == FacebookDriver.instance.friends.Count)
		{
			FacebookFriendProgress.instance.SetFriendProgress();	
		}
	}

	/// <summary>
	/// Builds three parallel ';'-joined lists. For example, with indices 2 and 3 solved, index 4
	/// unsolved and checkFromLevel 2, it gives levelNumbers "3;4" plus matching times and medals,
	/// with no trailing ';'.
	/// </summary>
	private void CompletedLevels(int checkFromLevel, out string levelNumbers, out string bestTimes, out string medalsEarned){
		levelNumbers = string.Empty;
		bestTimes = string.Empty;
		medalsEarned = string.Empty;

		for(int i = checkFromLevel; i < Levels.instance.challengeLevels.Count; i++)
		{
			Level level = Levels.instance.challengeLevels[i] as Level;
			if(level.solved)
			{
				levelNumbers = levelNumbers + (i + 1) + ";";
				bestTimes = bestTimes + level.bestTime.ToString(CultureInfo.InvariantCulture) + ";";
				medalsEarned = medalsEarned + (int)level.medalEarned + ";";
			}
			else
				break;
		}

		if(levelNumbers == string.Empty)
			return;

		levelNumbers = levelNumbers.Remove(levelNumbers.Length - 1);
		bestTimes = bestTimes.Remove(bestTimes.Length - 1);
		medalsEarned = medalsEarned.Remove(medalsEarned.Length - 1);
	}

	//get friend ids in usable format for query
	private string GetFriendIds(){
		string friendIds = string.Empty;
		for(int i = 0; i < FacebookDriver.instance.friends.Count; i++)
		{
			// The ids are joined by ';' to form a single userIds parameter.
			friendIds = friendIds + FacebookDriver.instance.friends[i].id + ";";
		}
		if(friendIds != string.Empty)
			friendIds = friendIds.Remove(friendIds.Length - 1);
		return friendIds;
	}

	//update local data with user data if local data is lower or non existant, then remove data from query. Return the remaining query if any
	private string UpdateUserScoresLocal(string queryResult){
		// Rows are "level,time,medal". GetUserScores only calls this with non-empty text, so
		// Substring has at least one character to read.
		if(queryResult.Substring(queryResult.Length - 1) == ";")
			queryResult = queryResult.Remove(queryResult.Length - 1);
		string urlParameters = string.Empty;
		string levelNumbers = string.Empty;
		string bestTimes = string.Empty;
		string medalsEarned = string.Empty;

		string[] levelArray = queryResult.Split(';');

		for(int i = 0; i < levelArray.Length; i++)
		{
			string[] levelData = levelArray[i].Split(',');

			int levelNumber = int.Parse(levelData[0]);
			float bestTime = float.Parse(levelData[1], CultureInfo.InvariantCulture);
			int medalEarned = int.Parse(levelData[2]);

			// Levels are looked up by levelNumber, but PlayerPrefs keys and queued uploads use the
			// row position i+1. The two agree only when the rows run 1, 2, 3 and so on in order.
			Level level = Levels.instance.GetLevel(GameMode.Challenge, levelNumber);

			// The last row is taken as the highest level stored, which assumes the rows come in
			// ascending order.
			if(i == levelArray.Length - 1)
			{
				levelReachedInDatabase = levelNumber;
			}

			//level already solved, compare with local data
			if(level.solved)
			{
				//best time
				if((int)(level.bestTime * 1000f) >= (int)(bestTime * 1000f))
				{
					// Times are compared in whole milliseconds after truncation, and lower is
					// better. Local 12.3456 becomes 12345 and server 12.3451 becomes 12345, so
					// they are equal and the server value is kept locally. Otherwise the local
					// time is queued for upload.
					level.bestTime = bestTime;
					PlayerPrefs.SetFloat("ChallengeLevel" + (i + 1) + "_BestTime", level.bestTime);
				}
				else //save local level score to database
				{
					levelNumbers = levelNumbers + (i + 1) + ";";
					bestTimes = bestTimes + level.bestTime.ToString(CultureInfo.InvariantCulture) + ";";
					medalsEarned = medalsEarned + (int)level.medalEarned + ";";
				}
				//medal
				if((int)level.medalEarned < medalEarned)
				{
					// Medals are only ever raised from server data, never lowered.
					level.medalEarned = (Medal)medalEarned;
					PlayerPrefs.SetString("ChallengeLevel" + (i + 1) + "_MedalEarned", level.medalEarned.ToString());
				}
			}
			//level unsolved, add database info locally
			else
			{
				// A level unsolved locally takes the server row in full and is persisted.
				level.solved = true;
				level.bestTime = bestTime;
				level.medalEarned = (Medal)medalEarned;

				PlayerPrefs.SetInt("ChallengeLevel" + (i + 1) + "_Solved", 1);
				PlayerPrefs.SetFloat("ChallengeLevel" + (i + 1) + "_BestTime", level.bestTime);
				PlayerPrefs.SetString("ChallengeLevel" + (i + 1) + "_MedalEarned", level.medalEarned.ToString());

			}
		}

		//add own level data
		for(int i = 0; i < Levels.instance.challengeLevels.Count; i++)
		{
			// Mirrors the run of solved levels from level 1 into the user's own level data.
			Level level = Levels.instance.challengeLevels[i] as Level;
			if(level.solved)
				FacebookDriver.instance.user.AddLevelData((i+1), level.bestTime, (int)level.medalEarned);
			else
				break;
		}

		// If the server's last row is level 5 and the local levelReached is lower than 6, it
		// becomes 6 and is saved.
		if(levelReachedInDatabase > 0 && levelReachedInDatabase + 1 > GlobalVars.instance.levelReached)
		{
			PlayerPrefs.SetInt("levelReached", levelReachedInDatabase + 1);
			GlobalVars.instance.levelReached = levelReachedInDatabase + 1;
			GlobalVars.instance.CheckLevelReached();
		}
		//return local parameters to post
		if(levelNumbers != string.Empty)
		{
			levelNumbers = levelNumbers.Remove(levelNumbers.Length - 1);
			bestTimes = bestTimes.Remove(bestTimes.Length - 1);
			medalsEarned = medalsEarned.Remove(medalsEarned.Length - 1);

			// Uses the same parameter layout as PostUserScores, so UpdateUserScores can append it
			// directly.
			urlParameters = "userId=" + WWW.EscapeURL(userId);
			urlParameters += "&levelNumber=" + WWW.EscapeURL(levelNumbers);
			urlParameters += "&timeSpent=" + WWW.EscapeURL(bestTimes);
			urlParameters += "&starsEarned=" + WWW.EscapeURL(medalsEarned);
		}
		return urlParameters;
	}


	/// <summary>
	/// Waits one frame before activating the object and calling MapScript's OnEnable.
	/// </summary>
	private IEnumerator ActivateObject(GameObject objectToActivate){
		yield return null;
		objectToActivate.SetActive(true);
		MapScript.instance.OnEnable();

	}

	/// <summary>
	/// Starts the request without waiting for it. Failures are only logged.
	/// </summary>
	public void UpdateCurrentLevel(int levelNumber, float bestTime, int starsEarned){
		StartCoroutine(UpdateCurrentLevelCoroutine(levelNumber, bestTime, starsEarned));
	}

	private IEnumerator UpdateCurrentLevelCoroutine(int levelNumber, float bestTime, int starsEarned){
		string post_url = updateCurrentLevelURL;
		post_url += "userId=" + WWW.EscapeURL(userId);
		post_url += "&levelNumber=" + WWW.EscapeURL(levelNumber.ToString());
		// The invariant culture makes the decimal separator '.', matching the invariant parse used
		// when times are read back.
		post_url += "&timeSpent=" + WWW.EscapeURL(bestTime.ToString(CultureInfo.InvariantCulture));
		post_url += "&starsEarned=" + WWW.EscapeURL(starsEarned.ToString());
		
		//post the URL to the site and create a download object to get the result
		WWW hs_post = new WWW(post_url); 
		yield return hs_post; // Wait until finished
		
		if (hs_post.error != null)
		{
			Debug.LogError("There was an error posting the scores: " + hs_post.error);
		}
		else
		{
			Debug.Log(hs_post.text);
		}						
	}
	
}
