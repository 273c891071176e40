/*
 * Drives the level flow through Session from the map: each case saves chosen values and taps Play,
 * so the cart drives to a level bubble and opens its popup, then starts, plays, fails or leaves
 * the level. Checks read both what the session reports on screen and shared state in PlayerPrefs
 * and static instances such as Board.instance and Controller.instance, so each check has to follow
 * a wait long enough for the step before it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests {
	// Starts at the map with these saved values, taps Play and waits for the cart's popup.
	static Session PlayFromMap(Dictionary<string, object> prefs) {
		Session game = new Session(prefs);
		game.Tap("Play");
		game.Run("wait 14");
		return game;
	}

	static Dictionary<string, object> Reached(int level) { return new Dictionary<string, object> { { "levelReached", level } }; }

	/// <summary>
	/// Find gives one line per match with the text between double quotes, as in the Bubble check
	/// below, so a line such as Label "6" gives "6"; the last label of digits is read as the moves
	/// counter.
	/// </summary>
	static string Moves(Session game) { return game.Find("Label", "[0-9]+").Last().Split('"')[1]; }

	[Fact]
	public void PlayDrivesTheCartToTheLevelReachedAndOpensItsPopup() {
		Session game = PlayFromMap(Reached(0));
		Assert.True(game.Shows("How to play"), game.Screen());
		Assert.Single(game.Find("Button", "Start"));

		game = PlayFromMap(Reached(3));
		Assert.True(game.Shows("Level 3"), game.Screen());
		// The last value is the saved best time: 0.00 with none saved, and 5.50 seconds for the
		// saved 5.5 in the next test.
		Assert.True(game.Shows("8\n 8 seconds\n 0.00 seconds"), game.Screen());
		Assert.True(Vector3.Distance(MapScript.instance.platformsArray.transform.Find("Cube3").position, MapScript.instance.cartWagon.transform.position) < 0.05f);
		Assert.StartsWith("Bubble \"3\" 24", game.Find("Bubble", "3")[0]);
	}

	[Fact]
	public void TapALevelBubbleShowsItsPopupCloseAndBegin() {
		Session game = PlayFromMap(new Dictionary<string, object> { { "levelReached", 2 }, { "ChallengeLevel1_Solved", 1 }, { "ChallengeLevel1_BestTime", 5.5f }, { "ChallengeLevel1_MedalEarned", "Gold" } });
		// On arrival the reached level's popup, here level 2, is open and has to be closed before
		// level 1's bubble is tapped.
		game.Tap("closeButtonStyle");
		game.Run("wait 1");
		Assert.False(game.Shows("Level 2"), game.Screen());
		game.Tap("1", "Bubble");
		game.Run("wait 1");
		Assert.True(game.Shows("Level 1"), game.Screen());
		Assert.True(game.Shows("6\n 6 seconds\n 5.50 seconds"), game.Screen());
		// Gold shows three unlocked stars; the star count equals the medal's number, as the
		// end-of-level test also checks.
		Assert.Equal(3, game.Find("Label", "starUnlocked").Length);
		game.Tap("closeButtonStyle");
		game.Run("wait 1");
		Assert.False(game.Shows("Level 1"), game.Screen());
		game.Tap("1", "Bubble");
		game.Run("wait 1");
		game.Tap("Start");
		game.Run("wait 5");
		Assert.True(game.Shows("Level:"), game.Screen());
		// The board holds the tapped level 1, not the reached level 2.
		Assert.Equal(1, Board.instance.levelNumber);
	}

	[Fact]
	public void StartALevelChecksLivesSetsUpTheBoardAndFadesTheBallsIn() {
		Dictionary<string, object> prefs = Reached(1);
		prefs["livesLeft"] = 0;
		Session game = PlayFromMap(prefs);
		game.Tap("Start");
		game.Run("wait 3");
		Assert.True(game.Shows("You are out of lives.*"), game.Screen());
		Assert.Null(GameObject.Find("GameSceneRootObject"));

		game = PlayFromMap(Reached(1));
		game.Tap("Start");
		game.Run("wait 1.5");
		// At 1.5 s the board is set up but still paused while the balls fade in below full alpha;
		// three seconds later play is on and every ball is opaque.
		Assert.True(Vector3.Distance(new Vector3(7, 0.1f, 8), Board.instance.collider.bounds.size) < 0.001f);
		Assert.Equal(3, game.Find("Ball", "").Length);
		Assert.True(Board.instance.paused);
		Assert.All(Board.instance.balls.Cast<GameObject>(), b => Assert.True(b.GetComponent<Ball>().ballMesh.renderer.material.color.a < 1));
		game.Run("wait 3");
		Assert.False(Board.instance.paused);
		Assert.All(Board.instance.balls.Cast<GameObject>(), b => Assert.Equal(1, b.GetComponent<Ball>().ballMesh.renderer.material.color.a));
	}

	[Fact]
	public void PlayAChallengeLevelToTheEnd() {
		Session game = PlayFromMap(Reached(1));
		game.Tap("Start");
		game.Run("wait 5");
		// From balls at tiles 1, 4 and 5 of row 6, the right swipe meets the touching ball at tile
		// 5 and the down swipe has nothing in its way; both are refused without costing a move.
		game.SwipeBall(4, 6, 1, 0);
		Assert.True(game.Shows("Balls right next to each other can't be moved into each other."), game.Screen());
		game.Run("wait 1");
		game.SwipeBall(1, 6, 0, -1);
		Assert.True(game.Shows("A ball can only roll if another ball is in its way."), game.Screen());
		game.Run("wait 2");
		Assert.Equal("6", Moves(game));
		// The ball from tile 4 ends at tile 2, as the last swipe shows, and one ball leaves the
		// board for one move.
		game.SwipeBall(4, 6, -1, 0);
		game.Run("wait 2");
		Assert.Equal(2, game.Find("Ball", "").Length);
		Assert.Equal("5", Moves(game));
		game.SwipeBall(2, 6, 1, 0);
		game.Run("wait 2");
		Assert.True(game.Shows("Level complete!"), game.Screen());
		Assert.True(game.Shows("Your time:"), game.Screen());
		// A first solve has no previous best to show.
		Assert.False(game.Shows("Your time:\nPrevious best:"), game.Screen());
		Assert.Single(game.Find("Ball", ""));
		float best = PlayerPrefs.GetFloat("ChallengeLevel1_BestTime");
		Assert.True(game.Shows(best.ToString("0.00") + " seconds"), game.Screen());
		Assert.Equal(1, PlayerPrefs.GetInt("ChallengeLevel1_Solved"));
		Medal medal = (Medal)System.Enum.Parse(typeof(Medal), PlayerPrefs.GetString("ChallengeLevel1_MedalEarned"));
		Assert.NotEqual(Medal.None, medal);
		Assert.Equal((int)medal, game.Find("Label", "starUnlocked").Length);
		Assert.Equal(2, PlayerPrefs.GetInt("levelReached"));

		game.Tap("Continue");
		game.Run("wait 4");
		Assert.Single(game.Find("Bubble", "2"));
		// The level 1 bubble, found as the parent of the TextMesh reading "1", carries one star
		// object per medal rank.
		Transform bubble = GameObject.Find("busStops").GetComponentsInChildren<TextMesh>().First(t => t.text == "1").transform.parent;
		Assert.Equal((int)medal, bubble.GetComponentsInChildren<Transform>().Count(t => t.name == "Star(Clone)"));
	}

	[Fact]
	public void ReplayShowsThePreviousBestAndKeepsTheFasterTime() {
		// With a saved best of 30 s and Bronze, a faster replay lowers the best time and raises
		// the medal to Gold, while levelReached stays 2.
		Session game = PlayFromMap(new Dictionary<string, object> { { "levelReached", 2 }, { "ChallengeLevel1_Solved", 1 }, { "ChallengeLevel1_BestTime", 30f }, { "ChallengeLevel1_MedalEarned", "Bronze" } });
		game.Tap("closeButtonStyle");
		game.Run("wait 1");
		game.Tap("1", "Bubble");
		game.Run("wait 1");
		game.StartAndSolveLevel1();
		Assert.True(game.Shows("Your time:\nPrevious best:"), game.Screen());
		Assert.True(game.Shows("[0-9.]+ seconds\n 30.00 seconds"), game.Screen());
		Assert.True(PlayerPrefs.GetFloat("ChallengeLevel1_BestTime") < 30);
		Assert.Equal("Gold", PlayerPrefs.GetString("ChallengeLevel1_MedalEarned"));
		Assert.Equal(2, PlayerPrefs.GetInt("levelReached"));
	}

	[Fact]
	public void OutOfMovesBuyMovesUnpaidRetryOrMenuEachCostALife() {
		Session game = PlayFromMap(new Dictionary<string, object> { { "levelReached", 1 }, { "livesLeft", 2 } });
		game.Tap("Start");
		game.Run("wait 5");
		game.RunOutOfMoves();
		Assert.True(game.Shows("Out of moves"), game.Screen());
		// The purchase is asked but never answered, so the out-of-moves popup stays and no moves
		// are added.
		string asked = game.Tap("Get [0-9]+ more moves");
		Assert.Matches("purchase asked: moves(3|5|10)", asked);
		game.Run("wait 1");
		Assert.True(game.Shows("Out of moves"), game.Screen());
		Assert.Equal(0, Controller.instance.movesLeft);

		// Makes this return to the map the third, so the offer screen opens; closeBtn closes it
		// below.
		OffersScript.instance.gamesPlayed = 2;
		game.Tap("Menu");
		game.Run("wait 4");
		Assert.Null(GameObject.Find("GameSceneRootObject"));
		Assert.NotEmpty(game.Find("Bubble", "1"));
		// Leaving by Menu cost one of the two lives.
		Assert.Equal(1, PlayerPrefs.GetInt("livesLeft"));

		game.Tap("closeBtn");
		game.Run("wait 1");
		game.Tap("1", "Bubble");
		game.Run("wait 1");
		game.Tap("Start");
		game.Run("wait 5");
		game.RunOutOfMoves();
		game.Tap("Retry");
		game.Run("wait 5");
		Assert.False(game.Shows("Out of moves"), game.Screen());
		Assert.Equal("6", Moves(game));
		// Retry cost the last life and put back the level's six moves.
		Assert.Equal(0, PlayerPrefs.GetInt("livesLeft"));

		// No life left: Retry brings the out-of-lives popup, and the Menu button next to it reads no missing text.
		game.RunOutOfMoves();
		Assert.DoesNotContain("Exception", game.Tap("Retry") + game.Run("wait 1"));
		Assert.True(game.Shows("You are out of lives.*"), game.Screen());
		Assert.False(game.Shows("Out of moves"), game.Screen());
	}
}
