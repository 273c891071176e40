using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Facebook login, the scores server and the events endpoint. Each test signs in as a user of its
// own (the stand-in's data file with fresh ids), so that the shared scores server holds nothing
// of it beforehand; GAME_FACEBOOK_DATA is put back afterwards.
public class OnlineTests : IDisposable {
	readonly string oldData = Environment.GetEnvironmentVariable("GAME_FACEBOOK_DATA");
	readonly string data = Path.Combine(Path.GetTempPath(), "facebook-" + Guid.NewGuid() + ".json");
	readonly string user, sam, jordan, robin;
	readonly int eventsBefore = Session.Server.Events.Count;

	public OnlineTests() {
		string prefix = "2" + new System.Random().NextInt64(1000000000000, 9999999999999);
		user = prefix + "1"; sam = prefix + "2"; jordan = prefix + "3"; robin = prefix + "4";
		File.WriteAllText(data, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "facebook-user.json")).Replace("10000000000000", prefix));
		Environment.SetEnvironmentVariable("GAME_FACEBOOK_DATA", data);
	}

	public void Dispose() {
		Environment.SetEnvironmentVariable("GAME_FACEBOOK_DATA", oldData);
		File.Delete(data);
	}

	static string[] Texts(string[] lines) { return Array.ConvertAll(lines, l => l.Split('"')[1]); }

	// A request to the scores server's own endpoints, as the game makes them.
	static string Ask(string query) { return new System.Net.Http.HttpClient().GetStringAsync("http://game-scores.example/sql/" + query).Result; }

	static void SetScore(string userId, int level, float time, int stars) {
		Ask(string.Format(CultureInfo.InvariantCulture, "update_current_level.php?userId={0}&levelNumber={1}&timeSpent={2}&starsEarned={3}", userId, level, time, stars));
	}

	[Fact]
	public void LoginCancelledFailedThenFromTheLevelPopUpSyncsScoresShowsFriendsAndLogsOut() {
		SetScore(user, 1, 20f, 1);
		SetScore(user, 2, 30f, 1);
		SetScore(sam, 2, 40f, 1);
		for (int level = 1; level <= 30; level++) SetScore(jordan, level, 25f, 2);
		SetScore(robin, 2, 5f, 3);
		Session game = new Session(new Dictionary<string, object> { { "levelReached", 2 }, { "ChallengeLevel1_Solved", 1 }, { "ChallengeLevel1_BestTime", 15f }, { "ChallengeLevel1_MedalEarned", "Silver" } });
		game.Tap("facebookIconGui");
		Assert.True(game.Shows("Connecting"), game.Screen());
		game.Tap("Cancel");
		game.Run("wait 2");
		Assert.False(game.Shows("Connecting|Success|Failed"), game.Screen());
		Assert.Null(FacebookDriver.instance.user);

		Environment.SetEnvironmentVariable("GAME_FACEBOOK_DATA", data + ".missing");
		game.Tap("facebookIconGui");
		game.Run("wait 1");
		Assert.True(game.Shows("Failed"), game.Screen());
		game.Tap("OK");
		Environment.SetEnvironmentVariable("GAME_FACEBOOK_DATA", data);

		game.Tap("Play");
		game.Run("wait 12");
		game.Tap("facebookButtonStyle");
		game.Run("wait 3");
		Assert.True(game.Shows("Success"), game.Screen());
		game.Tap("OK");
		// Local level 1 (faster) went up, server level 2 came down.
		Assert.Equal("1,15,2;2,30,1;", Ask("get_user_scores.php?userId=" + user));
		Assert.Equal(new object[] { 3, 1, 30f }, new object[] { PlayerPrefs.GetInt("levelReached"), PlayerPrefs.GetInt("ChallengeLevel2_Solved"), PlayerPrefs.GetFloat("ChallengeLevel2_BestTime") });
		Assert.Equal(new[] { "Jordan", "25.00 sec", "Alex", "30.00 sec", "Sam", "40.00 sec" }, Texts(game.Find("Label", "[A-Z][a-z]+|[0-9.]+ sec")));
		Assert.Single(game.Find("Text", "Sam"));
		Assert.Empty(game.Find("Text", "Robin"));
		// Jordan, the second friend, stands at the last level's platform, out of the camera's view.
		Assert.Contains("Jordan", Array.ConvertAll((TextMesh[])UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)), m => m.text));

		game.Tap("closeButtonStyle");
		game.Run("wait 1");
		game.Tap("Menu");
		game.Run("wait 1");
		game.Tap("optionsGui");
		game.Run("wait 1");
		game.Tap("facebookLogout");
		game.Run("wait 1");
		Assert.Null(FacebookDriver.instance.user);
		Assert.Single(game.Find("Button", "facebookLogin"));
		Assert.Empty(game.Find("Text", "Sam"));
	}

	// On a device whose decimal separator is a comma, times still go to and come from the server
	// with a point: the sync at login (own, friend's), then a new best time.
	[Fact]
	public void TimesTravelWithAPointOnACommaDecimalDevice() {
		SetScore(user, 1, 20f, 1);
		SetScore(user, 2, 30.5f, 1);
		SetScore(sam, 2, 40.25f, 1);
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("da-DK");
		try {
			Session game = new Session(new Dictionary<string, object> { { "levelReached", 2 }, { "ChallengeLevel1_Solved", 1 }, { "ChallengeLevel1_BestTime", 15.25f }, { "ChallengeLevel1_MedalEarned", "Silver" } });
			game.Tap("facebookIconGui");
			game.Run("wait 3");
			game.Tap("OK");
			Assert.Equal("1,15.25,2;2,30.5,1;", Ask("get_user_scores.php?userId=" + user));
			Assert.Equal(30.5f, PlayerPrefs.GetFloat("ChallengeLevel2_BestTime"));
			Assert.Equal(40.25f, FacebookDriver.instance.friends.Find(f => f.id == sam).GetLevelData(2).GetBestTime());
			game.Tap("Play");
			game.Run("wait 14");
			game.Tap("closeButtonStyle");
			game.Tap("1", "Bubble");
			game.Run("wait 1");
			game.StartAndSolveLevel1();
			Assert.True(game.Shows("Level complete!"), game.Screen());
			Assert.Equal(PlayerPrefs.GetFloat("ChallengeLevel1_BestTime").ToString(CultureInfo.InvariantCulture), Ask("get_user_scores.php?userId=" + user).Split(',', ';')[1]);
		} finally {
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void WonLevelWhileLoggedInIsSharedSentAsBestTimeAndTracked() {
		Session game = new Session(new Dictionary<string, object> { { "levelReached", 1 } });
		game.Tap("facebookIconGui");
		game.Run("wait 3");
		game.Tap("OK");
		game.Tap("Play");
		game.Run("wait 14");
		game.StartAndSolveLevel1();
		// The time posted is the one the popup shows and the game saved.
		string time = PlayerPrefs.GetFloat("ChallengeLevel1_BestTime").ToString("0.00", CultureInfo.InvariantCulture);
		Assert.True(game.Shows(" ?" + time + " seconds"), game.Screen());
		Assert.Contains("[facebook] post: Alex Morgan achieved a time of " + time + " seconds on level 1 ", game.Tap("Share"));
		string[] sent = Ask("get_user_scores.php?userId=" + user).Split(',', ';');
		Assert.Equal(new object[] { "1", PlayerPrefs.GetFloat("ChallengeLevel1_BestTime"), "3" }, new object[] { sent[0], float.Parse(sent[1], CultureInfo.InvariantCulture), sent[2] });
		Assert.Contains("Completed Level,1", Session.Server.Events.Skip(eventsBefore));
	}
}
