/*
 * Starts in-app purchases and applies their rewards. Each Buy method passes a fixed product id to
 * AndroidPurchases.PurchaseItem and does nothing else. The Callback methods grant the reward
 * separately by changing the GlobalVars singleton, or Controller for moves, and most of them write
 * the result to PlayerPrefs at once. Which callback answers which product is not decided here.
 */
using UnityEngine;

public class InAppPurchases : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so other code can reach the callbacks without a reference.
	/// </summary>
	public static InAppPurchases instance;

	public InAppPurchases()
	{
	}

	private void Awake()
	{
		InAppPurchases.instance = this;
	}

	public void BuyFullGame()
	{
		AndroidPurchases.PurchaseItem("full_game");
	}

	public void BuyFullGameHint()
	{
		AndroidPurchases.PurchaseItem("full_game_hint");
	}

	public void BuyFullGameHint399()
	{
		AndroidPurchases.PurchaseItem("full_game_hint399");
	}

	public void Buy1Hints()
	{
		AndroidPurchases.PurchaseItem("hints1");
	}

	public void Buy1Live()
	{
		AndroidPurchases.PurchaseItem("lives1");
	}

	public void Buy2Live()
	{
		AndroidPurchases.PurchaseItem("lives2");
	}

	public void Buy3Hints()
	{
		AndroidPurchases.PurchaseItem("hints3");
	}

	public void Buy3Live()
	{
		AndroidPurchases.PurchaseItem("lives3");
	}

	public void Buy3Moves()
	{
		AndroidPurchases.PurchaseItem("moves3");
	}

	public void Buy5Hints()
	{
		AndroidPurchases.PurchaseItem("hints5");
	}

	public void Buy5Lives()
	{
		AndroidPurchases.PurchaseItem("lives5");
	}

	public void Buy5Moves()
	{
		AndroidPurchases.PurchaseItem("moves5");
	}

	public void Buy_five_hints_one_live()
	{
		AndroidPurchases.PurchaseItem("five_hints_one_live");
	}

	public void Buy10Hints()
	{
		AndroidPurchases.PurchaseItem("hints10");
	}

	public void Buy10Moves()
	{
		AndroidPurchases.PurchaseItem("moves10");
	}

	public void BuyMaxLives()
	{
		AndroidPurchases.PurchaseItem("max_life");
	}

	public void Buyone_permanent()
	{
		AndroidPurchases.PurchaseItem("one_permanent");
	}

	public void buy_five_hints199()
	{
		AndroidPurchases.PurchaseItem("buy_five_hints199");
	}

	public void buy_full_game_two_hint399()
	{
		AndroidPurchases.PurchaseItem("buy_full_game_two_hint399");
	}

	public void buy_ten_hints299()
	{
		AndroidPurchases.PurchaseItem("buy_ten_hints299");
	}

	public void buy_three_hints199()
	{
		AndroidPurchases.PurchaseItem("buy_three_hints199");
	}

	public void buy_two_hints099()
	{
		AndroidPurchases.PurchaseItem("buy_two_hints099");
	}

	public void CallbackBuyFullGame()
	{
		// The flag is saved under the same key GlobalVars.Awake reads, so the purchase survives a
		// restart.
		GlobalVars.instance.paidForFull = true;
		PlayerPrefs.SetInt("paidForFull", 1);
		Debug.Log("Paid to remove ads");
		EventTracker.instance.TrackEvent("Paid for fullgame");
	}

	/// <summary>
	/// Grants one hint unless a count is passed.
	/// </summary>
	public void CallbackBuyHints(int hints = 1)
	{
		GlobalVars.instance.hintsLeft += hints;
		// Saved at once instead of waiting for the next pause or quit save.
		PlayerPrefs.SetInt("hintsLeft", GlobalVars.instance.hintsLeft);
		Debug.Log(string.Concat("Bought ", hints, " hints"));
	}

	public void CallbackBuyLives(int lives = 1)
	{
		GlobalVars.instance.livesLeft += lives;
		// Lives above maxLives are dropped; with 4 of 5 lives, buying 3 leaves 5.
		GlobalVars.instance.livesLeft = Mathf.Clamp(GlobalVars.instance.livesLeft, 0, GlobalVars.instance.maxLives);
		PlayerPrefs.SetInt("livesLeft", GlobalVars.instance.livesLeft);
	}

	public void CallbackBuyMaxLives(int lives = 1)
	{
		// The maximum is not clamped and current lives are unchanged; GlobalVars.Start reads this
		// key, defaulting to 5.
		GlobalVars.instance.maxLives += lives;
		PlayerPrefs.SetInt("maxLives", GlobalVars.instance.maxLives);
	}

	public void CallbackBuyMoves(int moves)
	{
		// Moves go to the Controller singleton and are not saved here; MessageBox is told to show
		// the new moves.
		Controller.instance.movesLeft += moves;
		MessageBox.instance.GotMoreMoves();
		Debug.Log(string.Concat("Bought ", moves, " moves"));
	}

	public void remove_ads_plus_five_hints399()
	{
		AndroidPurchases.PurchaseItem("remove_ads_plus_five_hints399");
	}

	public void Buytwo_permanent()
	{
		AndroidPurchases.PurchaseItem("two_permanent");
	}

	public void Buytwo_permanent_hint()
	{
		AndroidPurchases.PurchaseItem("two_permanent_hint");
	}
}
