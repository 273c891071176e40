// Test helper: one run of the game through the player's own commands, with its own saved
// preferences and the scores server stand-in on a free loopback port.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Session {
	public static readonly ScoresServer.Server Server = StartServer();
	public readonly StringWriter Log = new StringWriter();
	public readonly Player Player;

	// A static constructor makes Server (and the proxy) start before the first session runs, even
	// when no test touches Server first: the game's HTTP client keeps the proxy of its first request.
	static Session() { }

	static ScoresServer.Server StartServer() {
		ScoresServer.Server server = new ScoresServer.Server();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + server.Start(0));
		return server;
	}

	// Starts the game from the splash with these saved preferences (int, float or string values).
	public Session(Dictionary<string, object> prefs = null, bool toMap = true) {
		string path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		Environment.SetEnvironmentVariable("GAME_PREFS", path);
		FacebookSNS.Instance().Logout();
		AndroidPurchases.AnswerForTest("CANCELED");
		Player = new Player(Log);
		foreach (KeyValuePair<string, object> pref in prefs ?? new Dictionary<string, object>()) {
			if (pref.Value is int i) PlayerPrefs.SetInt(pref.Key, i);
			else if (pref.Value is float f) PlayerPrefs.SetFloat(pref.Key, f);
			else PlayerPrefs.SetString(pref.Key, (string)pref.Value);
		}
		if (toMap) Run("wait 5");
	}

	// Runs commands; returns what they printed.
	public string Run(params string[] commands) {
		int start = Log.GetStringBuilder().Length;
		foreach (string command in commands) Player.Run(command);
		return Log.GetStringBuilder().ToString(start, Log.GetStringBuilder().Length - start);
	}

	public string Screen() { return Player.Screen(); }

	// The screen lines of that kind whose text is this (or matches this pattern).
	public string[] Find(string kind, string text) {
		return Items().Where(l => l.StartsWith(kind + " \"") && Regex.IsMatch(Text(l), "^(" + text + ")$", RegexOptions.Singleline)).ToArray();
	}

	public bool Shows(string text) { return Items().Any(l => l.Contains("\"") && Regex.IsMatch(Text(l), "^(" + text + ")$", RegexOptions.Singleline)); }

	// The screen's items, one each; a text of several lines stays whole.
	string[] Items() { return Regex.Split(Screen(), "\n(?=[A-Z][A-Za-z]* \")"); }

	static string Text(string line) {
		int first = line.IndexOf('"'), last = line.LastIndexOf('"');
		return line.Substring(first + 1, last - first - 1).Trim();
	}

	static float[] Numbers(string line) {
		return line.Substring(line.LastIndexOf('"') + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
	}

	// Taps the middle of the button (or other screen item) that shows this text.
	public string Tap(string text, string kind = "Button") {
		string[] lines = Find(kind, text);
		Assert.True(lines.Length > 0, "no " + kind + " \"" + text + "\" on the screen:\n" + Screen());
		float[] n = Numbers(lines.Last());
		float x = n.Length == 4 ? n[0] + n[2] / 2 : n[0], y = n.Length == 4 ? n[1] + n[3] / 2 : n[1];
		return Run(string.Format(CultureInfo.InvariantCulture, "tap {0:0} {1:0}", x, y));
	}

	// Swipes from the ball at the board's tile (x, z) by one tile's worth of pixels in a direction.
	public string SwipeBall(int x, int z, int dx, int dz) {
		Vector3 p = Camera.main.WorldToScreenPoint(new Vector3(x, 1, z));
		return Run(string.Format(CultureInfo.InvariantCulture, "swipe {0:0} {1:0} {2} {3}", p.x, UnityEngine.Screen.height - p.y, dx * 40, -dz * 40));
	}

	// From the level 1 popup: Start, then level 1's two solving swipes, to the won popup.
	public void StartAndSolveLevel1() {
		Tap("Start");
		Run("wait 5");
		SwipeBall(4, 6, -1, 0);
		Run("wait 2");
		SwipeBall(2, 6, 1, 0);
		Run("wait 3");
	}

	// Runs out of moves on level 1: a knock-off and its undo, six times, then one more swipe.
	public void RunOutOfMoves() {
		for (int i = 0; i < 6; i++) {
			SwipeBall(4, 6, -1, 0);
			Run("wait 2");
			Tap("Undo");
			Run("wait 1");
		}
		SwipeBall(4, 6, -1, 0);
		Run("wait 2");
	}
}
