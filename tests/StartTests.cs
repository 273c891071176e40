/*
 * Starts from saved progress without skipping to the map, then checks the splash logo, the map
 * bubbles, hints, sound and lives.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests {
	[Fact]
	public void SplashThenMapWithSavedProgressLivesHintsAndSound() {
		Session game = new Session(new Dictionary<string, object> { { "levelReached", 3 }, { "livesLeft", 2 }, { "hintsLeft", 4 }, { "soundOn", 0 } }, toMap: false);
		game.Run("wait 1");
		Assert.True(game.Shows("logo"), game.Screen());
		game.Run("wait 4");
		// With levelReached 3, four bubbles are expected, labelled 0 to 3 and read from between
		// each found line's first quotes.
		Assert.Equal(new[] { "0", "1", "2", "3" }, System.Array.ConvertAll(game.Find("Bubble", ".*"), l => l.Split('"')[1]));
		Assert.Equal(4, GlobalVars.instance.hintsLeft);
		string clicked = game.Tap("Play");
		// soundOn is 0, so tapping Play should report no sound.
		Assert.DoesNotContain("[sound]", clicked);
		game.Run("wait 2");
		// The saved livesLeft of 2 should appear.
		Assert.True(game.Shows("2"), game.Screen());
		Assert.True(game.Shows("[0-9]+:[0-9]{2}"), game.Screen());
	}
}
