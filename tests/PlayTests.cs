/*
 * Plays level 1 and the tutorial through Session, checking undo, hints, the pause menu with its
 * life-costing confirms and the tutorial's scripted steps against the screen, PlayerPrefs and the
 * GlobalVars and Board instances.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests {
	// Starts level 1 (balls at tiles 1, 4 and 5 of row 6; 6 moves) from the map with these hints.
	static Session Level1(int hints) {
		Session game = new Session(new Dictionary<string, object> { { "levelReached", 1 }, { "hintsLeft", hints } });
		game.Tap("Play");
		game.Run("wait 14");
		game.Tap("Start");
		game.Run("wait 5");
		return game;
	}

	static string Moves(Session game) { return game.Find("Label", "[0-9]+").Last().Split('"')[1]; }

	/// <summary>
	/// Sorted, so the arrays compare whatever order Find returns the balls in.
	/// </summary>
	static string[] Balls(Session game) { return game.Find("Ball", "").OrderBy(l => l).ToArray(); }

	[Fact]
	public void UndoPutsTheBallsBackButNotTheMove() {
		Session game = Level1(0);
		string[] start = Balls(game);
		// Undo before any move leaves the balls as they are.
		game.Tap("Undo");
		game.Run("wait 1");
		Assert.Equal(start, Balls(game));
		game.SwipeBall(4, 6, -1, 0);
		game.Run("wait 2");
		Assert.Equal(2, Balls(game).Length);
		Assert.Equal("5", Moves(game));
		// Undo puts the balls back to the start, but the counter stays at 5: the move is not
		// returned.
		game.Tap("Undo");
		game.Run("wait 1");
		Assert.Equal(start, Balls(game));
		Assert.Equal("5", Moves(game));
	}

	[Fact]
	public void HintShowsBubbleAndArrowAndSpendsOneThenNoneLeftAsksToBuyFive() {
		Session game = Level1(2);
		// The hint button's label is the count, a line break and Hint; a tap shows the move and
		// spends one.
		game.Tap("2\nHint");
		game.Run("wait 1");
		Assert.True(game.Shows("Swipe left"), game.Screen());
		Assert.Single(game.Find("Label", "hintArrow"));
		Assert.Equal(1, GlobalVars.instance.hintsLeft);
		Assert.Equal(1, PlayerPrefs.GetInt("hintsLeft"));
		// A second tap while a hint is shown spends nothing.
		game.Tap("1\nHint");
		Assert.Equal(1, GlobalVars.instance.hintsLeft);

		game.SwipeBall(4, 6, -1, 0);
		game.Run("wait 2");
		Assert.False(game.Shows("Swipe left"), game.Screen());
		game.Tap("1\nHint");
		game.Run("wait 1");
		Assert.True(game.Shows("Swipe right"), game.Screen());
		Assert.Equal(0, PlayerPrefs.GetInt("hintsLeft"));
		// With none left, the tap asks to buy five hints; unanswered, the count stays 0 on screen
		// and in PlayerPrefs.
		string asked = game.Tap("0\nHint");
		game.Run("wait 1");
		Assert.Contains("[billing] purchase asked: hints5", asked);
		Assert.Equal(0, GlobalVars.instance.hintsLeft);
		Assert.Equal(0, PlayerPrefs.GetInt("hintsLeft"));
		Assert.True(game.Shows("0\nHint"), game.Screen());
	}

	[Fact]
	public void PauseMenuClosesRestartsAndGivesUpEachAfterAConfirm() {
		Session game = Level1(0);
		game.Tap("Menu");
		game.Run("wait 2");
		Assert.True(game.Shows("Paused") && Board.instance.paused, game.Screen());
		game.Tap("closeBtn");
		game.Run("wait 1");
		// Closing the pause menu also resumes the board.
		Assert.False(game.Shows("Paused") || Board.instance.paused, game.Screen());

		game.SwipeBall(4, 6, -1, 0);
		game.Run("wait 2");
		game.Tap("Menu");
		game.Run("wait 2");
		game.Tap("Restart");
		game.Run("wait 1");
		Assert.True(game.Shows("Restart this level\\? It costs one life."), game.Screen());
		game.Tap("No");
		game.Run("wait 1");
		Assert.False(game.Shows("Restart level"), game.Screen());
		game.Tap("Restart");
		game.Run("wait 1");
		game.Tap("Yes");
		game.Run("wait 6");
		// Yes costs a life, leaving four, and resets the level to its three balls and six moves,
		// unpaused.
		Assert.Equal(4, PlayerPrefs.GetInt("livesLeft"));
		Assert.Equal(3, Balls(game).Length);
		Assert.Equal("6", Moves(game));
		Assert.False(game.Shows("Paused") || Board.instance.paused, game.Screen());

		game.Tap("Menu");
		game.Run("wait 2");
		game.Tap("Give up");
		game.Run("wait 1");
		Assert.True(game.Shows("Leave this level\\? It costs one life."), game.Screen());
		game.Tap("No");
		game.Run("wait 1");
		game.Tap("Give up");
		game.Run("wait 1");
		game.Tap("Yes");
		game.Run("wait 4");
		// Give up costs another life and returns to the map with the level's bubble.
		Assert.Null(GameObject.Find("GameSceneRootObject"));
		Assert.Single(game.Find("Bubble", "1"));
		Assert.Equal(3, GlobalVars.instance.livesLeft);
		Assert.Equal(3, PlayerPrefs.GetInt("livesLeft"));
	}

	[Fact]
	public void TutorialFromItsPopUpToItsEnd() {
		Session game = new Session();
		game.Tap("Play");
		game.Run("wait 6");
		game.Tap("Start");
		game.Run("wait 6");
		// Each step's text must show, and tapping Tap to continue moves to the next.
		foreach (string step in new[] { "Welcome! Let's learn how to play.", "Clear the board until only one ball is left.", "Watch how the balls move.", "Swipe a ball toward another ball.*", "Balls right next to each other can't be swiped.*", "A ball with no ball in its way.*", "Undo takes back your last move.*", "Watch your moves and time.*" }) {
			Assert.True(game.Shows(step), game.Screen());
			game.Tap("Tap to continue", "Label");
			game.Run("wait 3");
		}
		Assert.True(game.Shows("Now swipe it right."), game.Screen());
		// A swipe other than the one asked is flagged, and the tutorial waits until Undo takes it
		// back.
		game.SwipeBall(6, 6, -1, 0);
		game.Run("wait 2");
		Assert.True(game.Shows("That was not the right move. Tap Undo to take it back."), game.Screen());
		game.Tap("Undo");
		game.Run("wait 1");
		Assert.True(game.Shows("Now swipe it right."), game.Screen());
		game.SwipeBall(3, 6, 1, 0);
		game.Run("wait 2");
		Assert.True(game.Shows("Last move: swipe it left."), game.Screen());
		game.SwipeBall(5, 6, -1, 0);
		game.Run("wait 3");
		Assert.True(game.Shows("Level complete!"), game.Screen());
		// Finishing the tutorial sets levelReached to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("levelReached"));
		game.Tap("Continue");
		game.Run("wait 5");
		Assert.Single(game.Find("Bubble", "1"));
	}
}
