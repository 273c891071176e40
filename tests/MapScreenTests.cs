/*
 * Checks the map and its side screens through Session: the lives timer and lives earned while
 * away, the shop cards and their billing asks, options, the offer screen after a won level, the
 * back key on each screen, answered purchases and the end of the trial. Unless
 * AndroidPurchases.AnswerForTest has set an answer, the purchases asked here grant nothing, and
 * AdColony.AvailableForTest switches videos off, so tests that use these switches set them before
 * the taps they affect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapScreenTests {
	/// <summary>
	/// Builds saved values from alternating keys and values: Prefs("livesLeft", 2, "lifeCounter",
	/// 30f) gives livesLeft 2 and lifeCounter 30.
	/// </summary>
	static Dictionary<string, object> Prefs(params object[] pairs) {
		Dictionary<string, object> prefs = new Dictionary<string, object>();
		for (int i = 0; i < pairs.Length; i += 2) prefs[(string)pairs[i]] = pairs[i + 1];
		return prefs;
	}

	// The colour the shop drew this texture with.
	static Color Drawn(string image) { return GUI.drawn.Last(d => d.text == image).color; }

	[Fact]
	public void LivesComeBackWithPlayAndTimeAwayAndTheTimerAsksForFive() {
		// Saved with 30 s left on the life counter.
		Session game = new Session(Prefs("livesLeft", 2, "lifeCounter", 30f, "quitTime", DateTime.Now.ToString()));
		game.Tap("Play");
		game.Run("wait 1");
		Assert.Single(game.Find("Label", "2"));
		// The timer button reads under 0:30 and asks for five lives; the ask goes unanswered, so
		// lives stay at 2.
		Assert.Contains("[billing] purchase asked: lives5", game.Tap("0:[0-2][0-9]"));
		game.Run("wait 1");
		Assert.Equal(2, GlobalVars.instance.livesLeft);

		// After 30 s the counter runs out: a life is added and saved, and the timer restarts just
		// under ten minutes.
		game.Run("wait 30");
		Assert.Equal(3, PlayerPrefs.GetInt("livesLeft"));
		Assert.Single(game.Find("Label", "3"));
		Assert.Single(game.Find("Button", "9:5[0-9]"));

		// Away 900 s with about 598 s left on the counter: one life, and the counter keeps 600 less
		// the 302 s past it.
		game.Run("pause");
		// quitTime is changed while paused, so resuming counts the 900 s as time away.
		PlayerPrefs.SetString("quitTime", DateTime.Now.AddSeconds(-900).ToString());
		game.Run("resume", "wait 1");
		Assert.Equal(4, PlayerPrefs.GetInt("livesLeft"));
		Assert.Single(game.Find("Button", "4:5[0-9]"));

		// Away 1300 s with about 297 s left on the counter: a life for those, one for a full 600 s.
		game.Run("pause");
		PlayerPrefs.SetString("quitTime", DateTime.Now.AddSeconds(-1300).ToString());
		game.Run("resume");
		Assert.Equal(5, PlayerPrefs.GetInt("livesLeft"));
		// Five lives is the cap, so the timer button is gone.
		Assert.Empty(game.Find("Button", "[0-9]+:[0-9]{2}"));
	}

	[Fact]
	public void ShopCardsAskBillingLifeCardsGreyedAndMenuBackToTheMap() {
		Session game = new Session(Prefs("livesLeft", 3));
		game.Tap("Shop");
		game.Run("wait 2");
		// Tapping a card's label asks billing for that card's product.
		Assert.Contains("purchase asked: full_game", game.Tap("Full game, no ads", "Label"));
		Assert.Contains("purchase asked: hints1", game.Tap("Get 1 hint", "Label"));
		// The 0.99 price button (413 527 67 58), below the card's bottom edge (575).
		Assert.Contains("purchase asked: hints1", game.Run("tap 446 580"));
		game.Run("swipe 400 250 -432 0", "wait 1");
		Assert.Contains("purchase asked: lives1", game.Tap("Get 1 life", "Label"));
		Assert.Contains("purchase asked: lives2", game.Tap("Get 2 lives", "Label"));
		game.Run("swipe 400 250 -173 0", "wait 1");
		// 3 lives of 5: the 3-lives and 5-lives cards are greyed and ask for nothing.
		Assert.True(Drawn("shop_Item_3_livesGui").a < 0.5f && Drawn("shop_Item_5_livesGui").a < 0.5f);
		Assert.DoesNotContain("[billing]", game.Tap("Get 3 lives", "Label") + game.Tap("Get 5 lives", "Label"));
		game.Run("wait 1");
		// No purchase was answered, so lives stay at 3.
		Assert.Equal(3, GlobalVars.instance.livesLeft);
		game.Tap("Menu");
		game.Run("wait 1");
		Assert.Single(game.Find("Button", "Play"));
		Assert.False(ShopMenuScript.instance.enabled);
	}

	[Fact]
	public void OptionsSwitchSoundAndMusicSavedFacebookButtonAndClose() {
		Session game = new Session();
		game.Tap("optionsGui");
		game.Run("wait 1");
		game.Tap("soundOn");
		game.Tap("musicOn");
		// Switching off sets both sources to volume 0 at once, and the sound button then reads
		// soundOff.
		Assert.Equal(0, GameObject.Find("Sounds").audio.volume);
		Assert.Equal(0, GameObject.Find("SoundMusic").audio.volume);
		Assert.Single(game.Find("Button", "soundOff"));
		Assert.Contains("[facebook] login asked", game.Tap("facebookLogin"));
		game.Run("wait 3");
		Assert.Contains("[facebook] logout asked", game.Tap("facebookLogout"));
		game.Tap("closeBtn");
		game.Run("wait 1");
		Assert.Single(game.Find("Button", "Play"));
		// The switches are saved by the pause at the latest; the fallback of 1 makes a missing key
		// fail the check.
		game.Run("pause");
		Assert.Equal(0, PlayerPrefs.GetInt("soundOn", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("musicOn", 1));
	}

	// Level 1 won and back on the map; the offer screen comes every third return (this the third),
	// and the seed picks its table (2: the free-hints table).
	static Session WinLevel1AndReturn(int seed) {
		Session game = new Session(Prefs("levelReached", 1));
		game.Tap("Play");
		game.Run("wait 14");
		game.StartAndSolveLevel1();
		OffersScript.instance.gamesPlayed = 2;
		UnityEngine.Random.seed = seed;
		game.Tap("Continue");
		game.Run("wait 5");
		return game;
	}

	[Fact]
	public void OfferScreenAfterALevelBuysUnpaidFreeHintVideoAndCartMovesOn() {
		Session game = WinLevel1AndReturn(2);
		Assert.True(game.Shows("Free hints!"), game.Screen());
		Assert.Contains("[billing] purchase asked: ", game.Tap("Full game, no ads"));
		game.Run("wait 1");
		// The purchase was asked but not answered, so the full game stays unpaid.
		Assert.False(GlobalVars.instance.paidForFull);
		// The video's hint is granted and saved at once; two seconds later the free-hint popup has
		// replaced the offer screen, and OK lets the cart drive on to level 2.
		Assert.Contains("[ads] video shown", game.Tap("Watch a video.*"));
		Assert.Equal(1, PlayerPrefs.GetInt("hintsLeft"));
		game.Run("wait 2");
		Assert.True(game.Shows("You got a free hint!"), game.Screen());
		Assert.False(game.Shows("Free hints!"), game.Screen());
		game.Tap("OK");
		game.Run("wait 14");
		Assert.True(game.Shows("Level 2"), game.Screen());
	}

	[Fact]
	public void OfferScreenInterstitialWhenNoVideoGivesAHintThroughItsListener() {
		Session game = WinLevel1AndReturn(2);
		// With no video, the same button shows an interstitial whose listener still grants the
		// hint; finally sets the static switch back even when the check fails, so later tests keep
		// videos.
		AdColony.AvailableForTest(false);
		try {
			Assert.Contains("[ads] interstitial shown", game.Tap("Watch a video.*"));
		} finally {
			AdColony.AvailableForTest(true);
		}
		Assert.Equal(1, PlayerPrefs.GetInt("hintsLeft"));
		game.Run("wait 2");
		Assert.True(game.Shows("You got a free hint!"), game.Screen());
		Assert.False(OffersScript.instance.enabled);
	}

	[Fact]
	public void BackKeyClosesPopupsPausesALevelLeavesShopAndOptionsAndAsksToExit() {
		Session game = new Session(Prefs("levelReached", 1));
		// Back on the bare map asks to quit; the exit popup also carries four buttons to other
		// games.
		game.Run("back", "wait 1");
		Assert.True(game.Shows("Do you really want to quit\\?"), game.Screen());
		string opened = "";
		foreach (string other in new[] { "buttonStylePangyGui", "buttonStyleDub", "buttonStyleTrafficGui", "buttonStyleimpossible" }) opened += game.Tap(other);
		// Each tap prints one OpenURL line; splitting on its start gives one more part than there
		// are lines, so four lines give five parts.
		Assert.Equal(4, opened.Split("[OpenURL] https://").Length - 1);
		game.Tap("No");
		game.Run("wait 1");
		Assert.False(game.Shows("Exit game"), game.Screen());
		Assert.True(MapScript.instance.enabled);

		// Back leaves the shop and the options alike, back to the map with both screens off.
		foreach (string screen in new[] { "Shop", "optionsGui" }) {
			game.Tap(screen);
			game.Run("wait 1", "back", "wait 1");
			Assert.Single(game.Find("Button", "Play"));
			Assert.False(ShopMenuScript.instance.enabled || optionsScript.instance.enabled);
		}

		game.Tap("Play");
		game.Run("wait 14");
		Assert.True(game.Shows("Level 1"), game.Screen());
		game.Run("back", "wait 1");
		Assert.False(game.Shows("Level 1"), game.Screen());
		game.Tap("1", "Bubble");
		game.Run("wait 1");
		game.Tap("Start");
		// In play, back opens the pause menu, back again closes it, and a third back opens it for
		// Give up; Yes leaves the level, and gamesPlayed makes this return open the offer screen,
		// which back then closes.
		game.Run("wait 5", "back", "wait 1");
		Assert.True(game.Shows("Paused"), game.Screen());
		game.Run("back", "wait 1");
		Assert.False(game.Shows("Paused"), game.Screen());
		game.Run("back", "wait 1");
		game.Tap("Give up");
		game.Run("wait 1");
		OffersScript.instance.gamesPlayed = 2;
		game.Tap("Yes");
		game.Run("wait 6");
		Assert.True(OffersScript.instance.enabled, game.Screen());
		game.Run("back", "wait 1");
		Assert.False(OffersScript.instance.enabled);
		Assert.False(game.Shows("Free hints!|Buy now and save!|The best offer!"), game.Screen());

		game = new Session();
		game.Run("back", "wait 1");
		// On a fresh session's map, Yes in the exit popup quits the program.
		Assert.Contains("[Quit]", game.Tap("Yes"));
	}

	[Fact]
	public void APurchasedAnswerGrantsWhatTheProductNames() {
		Session game = new Session(Prefs("levelReached", 1, "livesLeft", 3));
		// From here every purchase asked is answered as bought, so each tap below grants its
		// product.
		AndroidPurchases.AnswerForTest("PURCHASED");
		game.Tap("Shop");
		game.Run("wait 2");
		game.Tap("Get 1 hint", "Label");
		game.Tap("Full game, no ads", "Label");
		game.Run("wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("hintsLeft"));
		Assert.Equal(1, PlayerPrefs.GetInt("paidForFull"));
		game.Tap("Menu");
		game.Tap("Play");
		game.Run("wait 1");
		// Five lives at three: clamped to the cap of five.
		Assert.Contains("purchase asked: lives5", game.Tap("[0-9]+:[0-9]{2}"));
		game.Run("wait 1");
		Assert.Equal(5, PlayerPrefs.GetInt("livesLeft"));
		// Finishes the 14 s wait for the cart.
		game.Run("wait 13");

		game.Tap("Start");
		game.Run("wait 5");
		game.RunOutOfMoves();
		// The button reads Get N more moves; its third word N is the number bought, which becomes
		// movesLeft and lets the board run again.
		int moves = int.Parse(game.Find("Button", "Get [0-9]+ more moves")[0].Split(' ')[2]);
		game.Tap("Get [0-9]+ more moves");
		game.Run("wait 1");
		Assert.False(game.Shows("Out of moves"), game.Screen());
		Assert.Equal(moves, Controller.instance.movesLeft);
		Assert.False(Board.instance.paused);
	}

	[Fact]
	public void EveryProductIdGrantsItsLivesMaxLivesHintsOrFullGame() {
		// Each starts at 1 life of 5, no hints, unpaid: lives, max lives, hints, paid afterwards.
		Dictionary<string, string> grants = new Dictionary<string, string> {
			{ "lives1", "2 5 0 False" }, { "lives2", "3 5 0 False" }, { "lives3", "4 5 0 False" }, { "lives5", "5 5 0 False" },
			{ "max_life", "1 6 0 False" }, { "one_permanent", "1 6 0 False" }, { "two_permanent", "1 7 0 False" }, { "two_permanent_hint", "1 7 1 False" },
			{ "hints1", "1 5 1 False" }, { "hints3", "1 5 3 False" }, { "hints5", "1 5 5 False" }, { "hints10", "1 5 10 False" },
			{ "buy_two_hints099", "1 5 2 False" }, { "buy_three_hints199", "1 5 3 False" }, { "buy_five_hints199", "1 5 5 False" }, { "buy_ten_hints299", "1 5 10 False" },
			{ "five_hints_one_live", "2 5 5 False" }, { "full_game", "1 5 0 True" }, { "full_game_hint", "1 5 1 True" }, { "full_game_hint399", "1 5 1 True" },
			{ "buy_full_game_two_hint399", "1 5 2 True" }, { "remove_ads_plus_five_hints399", "1 5 5 True" },
		};
		Session game = new Session();
		AndroidPurchases.AnswerForTest("PURCHASED");
		GlobalVars vars = GlobalVars.instance;
		foreach (KeyValuePair<string, string> grant in grants) {
			// Both the live fields and the saved values go back to 1 life of 5, no hints, unpaid
			// before each product, so grants never add up across products.
			vars.livesLeft = 1; vars.maxLives = 5; vars.hintsLeft = 0; vars.paidForFull = false;
			foreach (KeyValuePair<string, int> saved in new Dictionary<string, int> { { "livesLeft", 1 }, { "maxLives", 5 }, { "hintsLeft", 0 }, { "paidForFull", 0 } }) PlayerPrefs.SetInt(saved.Key, saved.Value);
			AndroidPurchases.PurchaseItem(grant.Key);
			game.Run("wait 0.2");
			// The product id leads both sides so a failure names the product; the next line checks
			// the same grant in the saved values, with paidForFull saved as 1.
			Assert.Equal(grant.Key + " " + grant.Value, grant.Key + " " + vars.livesLeft + " " + vars.maxLives + " " + vars.hintsLeft + " " + vars.paidForFull);
			Assert.Equal(grant.Value, PlayerPrefs.GetInt("livesLeft") + " " + PlayerPrefs.GetInt("maxLives") + " " + PlayerPrefs.GetInt("hintsLeft") + " " + (PlayerPrefs.GetInt("paidForFull") == 1));
		}
	}

	[Fact]
	public void TrialEndsAfterAnHourOfPlayThenPlayAndBubblesAskToPay() {
		// 3590 s of saved play time plus the 10 s wait passes the hour, so the trial ends during
		// the wait.
		Session game = new Session(Prefs("levelReached", 1, "totalPlayTime", 3590f));
		Assert.False(GlobalVars.instance.trialPeriodEnded);
		game.Run("wait 10");
		Assert.True(GlobalVars.instance.trialPeriodEnded);
		game.Tap("Play");
		game.Run("wait 14");
		// After the trial, Play and the level bubbles show Trial over instead of the level popup;
		// Buy asks for full_game without an answer, and inviting friends opens the picker without
		// paying.
		Assert.True(game.Shows("Trial over"), game.Screen());
		Assert.False(game.Shows("Level 1"), game.Screen());
		Assert.Contains("purchase asked: full_game", game.Tap("Buy"));
		game.Run("wait 1");
		Assert.False(GlobalVars.instance.paidForFull);
		game.Tap("1", "Bubble");
		game.Run("wait 1");
		Assert.True(game.Shows("Trial over"), game.Screen());
		Assert.Contains("[facebook] friend picker shown", game.Tap("Invite friends"));
		game.Run("wait 1");
		Assert.False(GlobalVars.instance.paidForFull);
		game.Run("pause");
		// The pause saves the play time, now past 3600 s.
		Assert.True(PlayerPrefs.GetFloat("totalPlayTime") > 3600);
	}
}
