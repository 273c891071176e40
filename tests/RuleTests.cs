/*
 * Tests rule code directly on components added to bare GameObjects: the stats and medals a solved
 * level saves, lives refilled for time away, direction and wrap helpers, friends' best times and
 * the text table's keys.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Rules that need no scene: each test starts a fresh engine with its own prefs file and puts the
// previous GAME_PREFS back afterwards.
public class RuleTests : IDisposable {
	readonly string oldPrefs = Environment.GetEnvironmentVariable("GAME_PREFS");
	/// <summary>
	/// A new Guid per test instance keeps each case's file apart.
	/// </summary>
	readonly string prefs = Path.Combine(Path.GetTempPath(), "rule-prefs-" + Guid.NewGuid() + ".txt");

	public RuleTests() {
		Environment.SetEnvironmentVariable("GAME_PREFS", prefs);
		Host.Reset();
	}

	public void Dispose() {
		Environment.SetEnvironmentVariable("GAME_PREFS", oldPrefs);
		Host.Reset();
		File.Delete(prefs);
	}

	[Fact]
	public void SolvedLevelKeepsBestTimeWithItsMedalLowestCountsAndGivesTheBonusHintOnce() {
		GlobalVars vars = new GameObject().AddComponent<GlobalVars>();
		new GameObject().AddComponent<FacebookDriver>();
		Controller controller = new GameObject().AddComponent<Controller>();
		GameObject boardObject = new GameObject();
		boardObject.SetActive(false);
		Board board = Board.instance = boardObject.AddComponent<Board>();
		// For this level the medal follows the time: 10 s earns Gold, 20 s Silver and 20.5 s
		// Bronze, as the checks below show.
		Level level = new Level(5, 10, 1, 0, 10f);
		board.levelNumber = 5;
		Action<float, int, int> solve = (time, hints, moves) => {
			board.timeSpent = time; controller.hintsUsed = hints; controller.movesUsed = moves;
			level.SetLevelStats();
		};
		solve(20f, 2, 9);
		Assert.Equal(Medal.Silver, level.medalEarned);
		// The first solve of the level grants one hint, saved as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("hintsLeft"));
		solve(10f, 3, 7);
		solve(30f, 0, 12);
		// Later solves grant no more hints, and each stat keeps its best of the three: time 10 of
		// 20, 10 and 30, hints 0, moves 7 of 9, 7 and 12, with the medal still Gold after the
		// slower run.
		Assert.Equal(1, vars.hintsLeft);
		Assert.Equal(new object[] { 1, 10f, "Gold", 0, 7 }, new object[] { PlayerPrefs.GetInt("ChallengeLevel5_Solved"), PlayerPrefs.GetFloat("ChallengeLevel5_BestTime"),
			PlayerPrefs.GetString("ChallengeLevel5_MedalEarned"), PlayerPrefs.GetInt("ChallengeLevel5_HintsUsed"), PlayerPrefs.GetInt("ChallengeLevel5_MovesUsed") });

		board.levelNumber = 4;
		level = new Level(5, 10, 1, 0, 10f);
		solve(20.5f, 0, 5);
		Assert.Equal("Bronze", PlayerPrefs.GetString("ChallengeLevel4_MedalEarned"));
		board.levelNumber = 0;
		// Level 0 built this way saves under TutorialLevel0 keys: solved is set, but no best time
		// is stored and no hint granted.
		level = new Level(2, 3, 1, 0, new ArrayList(), new ArrayList(), new ArrayList());
		solve(40f, 0, 3);
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialLevel0_Solved"));
		Assert.Equal(-1f, PlayerPrefs.GetFloat("TutorialLevel0_BestTime", -1f));
		Assert.Equal(1, vars.hintsLeft);
	}

	[Fact]
	public void TimeAwayRefillsLivesOnceAndUpToTheCap() {
		PlayerPrefs.SetInt("livesLeft", 1);
		PlayerPrefs.SetFloat("lifeCounter", 100f);
		PlayerPrefs.SetString("quitTime", DateTime.Now.AddSeconds(-1500).ToString());
		GlobalVars vars = new GameObject().AddComponent<GlobalVars>();
		// From 1 life, 100 s on the counter and 1500 s away: the 100 s bring a life and the other
		// 1400 s two full 600 s, giving 4; a second resume with the same quitTime adds nothing.
		vars.OnApplicationPause(false);
		Assert.Equal(4, vars.livesLeft);
		vars.OnApplicationPause(false);
		Assert.Equal(4, PlayerPrefs.GetInt("livesLeft"));

		vars.lifeCounter = 100f;
		// Paused with 100 s on the counter and resumed 50 s later: no life, and about 50 s left,
		// with room for the test's own run time.
		vars.OnApplicationPause(true);
		PlayerPrefs.SetString("quitTime", DateTime.Now.AddSeconds(-50).ToString());
		vars.OnApplicationPause(false);
		Assert.Equal(4, vars.livesLeft);
		Assert.InRange(vars.lifeCounter, 48f, 50.5f);

		// Two days away fills lives only up to the cap of 5.
		PlayerPrefs.SetString("quitTime", DateTime.Now.AddDays(-2).ToString());
		vars.OnApplicationPause(false);
		Assert.Equal(5, PlayerPrefs.GetInt("livesLeft"));
	}

	[Fact]
	public void DirectionsFlipToTheirOppositeAndValuesWrapIntoRange() {
		Vector3 p = new Vector3(2, 1, 3);
		foreach (Direction d in Enum.GetValues(typeof(Direction))) {
			Direction flipped = (Direction)Helper.FlipDirection(d);
			Assert.Equal(-Helper.DirectionToVector(d), Helper.DirectionToVector(flipped));
			Assert.Equal(Helper.DirectionToVector(d), Helper.HintToDirection(new Move(p, d)));
			Assert.True(new Move(p, d).IsDirectionOpposite(new Move(p, flipped)), d.ToString());
			Assert.Equal(Helper.DirectionToVector(d).z != 0, new Move(p, d).IsDirectionVertical());
		}
		Assert.Equal(Vector3.forward, Helper.DirectionToVector(Direction.Up));
		Assert.Equal(LastDirection.Vertical, Helper.FlipDirection(LastDirection.Horizontal));
		Assert.Equal(LastDirection.Horizontal, Helper.FlipDirection(LastDirection.Vertical));
		Assert.Contains(Helper.FlipDirection(LastDirection.None), new[] { LastDirection.Horizontal, LastDirection.Vertical });
		// WrapValue folds values into 1 to 4 inclusive: 5 gives 1, 10 gives 2, 3 stays 3 and 0
		// gives 4.
		Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { Helper.WrapValue(5, 1, 4), Helper.WrapValue(10, 1, 4), Helper.WrapValue(3, 1, 4), Helper.WrapValue(0, 1, 4) });
	}

	[Fact]
	public void FriendsKeepTheirBestOfEachAndTheTopFiveAreTheFastest() {
		FacebookDriver driver = new GameObject().AddComponent<FacebookDriver>();
		FacebookUser me = driver.user = new FacebookUser("0", "Me", "Me");
		// Updates keep the lowest time and the most stars: 15 s after 12 s keeps 12 and takes 3
		// stars, 9 s with 1 star takes 9 and keeps 3; data for level 7 raises levelReached to 8.
		me.AddLevelData(3, 12f, 2);
		me.UpdateLevelData(3, 15f, 3);
		Assert.Equal(new[] { 12f, 3f }, new[] { me.GetLevelData(3).GetBestTime(), me.GetLevelData(3).GetStarsEarned() });
		me.UpdateLevelData(3, 9f, 1);
		me.UpdateLevelData(7, 30f, 1);
		Assert.Equal(new[] { 9f, 3f, 8f }, new[] { me.GetLevelData(3).GetBestTime(), me.GetLevelData(3).GetStarsEarned(), me.levelReached });

		// With my 9 s, the five fastest on level 3 are 5, 8, 9, 11 and 20 s; 30 and 40 drop out,
		// and the friend with only level 2 data is not listed.
		float[] times = { 20f, 5f, 11f, 30f, 8f, 40f };
		for (int i = 0; i < times.Length; i++) {
			FacebookUser friend = new FacebookUser("" + (i + 1), "F" + times[i], "F" + times[i]);
			friend.AddLevelData(3, times[i], 1);
			driver.friends.Add(friend);
		}
		FacebookUser other = new FacebookUser("9", "Other", "Other");
		other.AddLevelData(2, 1f, 3);
		driver.friends.Add(other);
		Assert.Equal(new[] { "F5", "F8", "Me", "F11", "F20" }, driver.GetTopFiveScores(3).Select(u => u.firstName).ToArray());
		Assert.Empty(driver.GetTopFiveScores(9));
	}

	[Fact]
	public void EveryTextTheScriptsAskForIsThereAlsoOnOtherLanguages() {
		string root = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(root, "Game.slnx"))) root = Path.GetDirectoryName(root);
		string code = string.Join("\n", Directory.GetFiles(Path.Combine(root, "src"), "*.cs").Select(File.ReadAllText));
		Func<string, bool, bool> found = (key, array) => {
			try { return array ? TextManager.GetTextArray(key).Count > 0 : TextManager.GetText(key) != ""; } catch (NullReferenceException) { return false; }
		};
		// Only keys written as a string literal straight into GetText or GetTextArray are found,
		// with group 1 marking the array form; every Direction name needs a text too, and a
		// NullReferenceException counts as missing.
		string[] missing = Regex.Matches(code, "TextManager\\.GetText(Array)?\\(\"([^\"]+)\"\\)").Where(m => !found(m.Groups[2].Value, m.Groups[1].Success)).Select(m => m.Groups[2].Value)
			.Concat(Enum.GetNames(typeof(Direction)).Where(d => !found(d, false))).ToArray();
		Assert.Empty(missing);
		string language = Environment.GetEnvironmentVariable("GAME_LANGUAGE");
		// GAME_LANGUAGE is the setting Application.systemLanguage parses; finally restores it for
		// later tests.
		Environment.SetEnvironmentVariable("GAME_LANGUAGE", "Danish");
		try {
			Assert.Equal("Play", TextManager.GetText("play"));
		} finally {
			Environment.SetEnvironmentVariable("GAME_LANGUAGE", language);
		}
	}
}
