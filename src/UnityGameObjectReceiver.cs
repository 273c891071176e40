/*
 * Receives billing callbacks as string messages on a game object that persists across scenes. It
 * keeps a text log of every message and turns successful purchase responses into in-game rewards.
 * OnPurchaseResponse parses the JSON with LitJson into PurchaseInfo and records it with
 * AndroidPurchases. Only when the state is PURCHASED does it map the product ID to one or more
 * InAppPurchases callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class UnityGameObjectReceiver : MonoBehaviour {
	
	private string _log;
	private static Dictionary<string, int> al;
	
	/// <summary>
	/// Returns the whole log built so far, newest message first.
	/// </summary>
	public string logInfo {
		get {
			return _log;
		}
	}

	void Awake() 
	{
	    // never ever destroy this object, since this is how we will
	    // communicate from java to Unity
	    DontDestroyOnLoad(this);
	}

	public void OnBillingSupported(string message) {
	    BillingLog("OnBillingSupported: " + message);
	}

	public void OnPurchaseStateChange(string message) {
	    BillingLog("OnPurchaseStateChange: " + message);
	}

	public void OnRequestPurchaseResponse(string message) {
	    BillingLog ("OnRequestPurchaseResponse: " + message);
	}

	public void OnRestoreTransactionsResponse(string message) {
	    BillingLog ("OnRestoreTransactionsResponse: " + message);
	}
	
	public void OnPurchaseResponse(string message) 
	{
	    BillingLog ("OnPurchaseResponse: " + message);
		// A message that fails to parse throws here, before anything is recorded or granted.
		PurchaseInfo pi = JsonMapper.ToObject<PurchaseInfo>(message);
		
		// Every parsed response is recorded before its state is checked, whatever that state is.
		AndroidPurchases.UpdatePurchase(pi);
		if(pi.purchaseState == "PURCHASED")
		{
			// A product ID that matches no case grants nothing. Bundle IDs call several callbacks
			// in turn. For example, five_hints_one_live adds 5 hints and then calls
			// CallbackBuyLives with no argument.
			switch(pi.productId)
			{
				// Callbacks called without a count rely on that method's default parameter.
				case "lives1":
					InAppPurchases.instance.CallbackBuyLives();
				break;
				case "lives2":
					InAppPurchases.instance.CallbackBuyLives(2);
				break;
				case "lives3":
					InAppPurchases.instance.CallbackBuyLives(3);
				break;
				case "lives5":
					InAppPurchases.instance.CallbackBuyLives(5);
				break;
				// max_life and one_permanent make the same call, while two_permanent passes 2.
				case "max_life":
					InAppPurchases.instance.CallbackBuyMaxLives();
				break;
				case "moves3":
					InAppPurchases.instance.CallbackBuyMoves(3);
				break;
				case "moves5":
					InAppPurchases.instance.CallbackBuyMoves(5);
				break;
				case "moves10":
					InAppPurchases.instance.CallbackBuyMoves(10);
				break;
				case "hints1":
					InAppPurchases.instance.CallbackBuyHints();
				break;
				case "hints3":
					InAppPurchases.instance.CallbackBuyHints(3);
				break;
				case "hints5":
					InAppPurchases.instance.CallbackBuyHints(5);
				break;
				case "hints10":
					InAppPurchases.instance.CallbackBuyHints(10);
				break;
				// Several IDs grant the full game. full_game_hint and full_game_hint399 also call
				// CallbackBuyHints with no count.
				case "full_game":
					InAppPurchases.instance.CallbackBuyFullGame();
				break;
				case "buy_full_game_two_hint399":
					InAppPurchases.instance.CallbackBuyFullGame();
					InAppPurchases.instance.CallbackBuyHints(2);
				break;
				case "five_hints_one_live":
					InAppPurchases.instance.CallbackBuyHints(5);
					InAppPurchases.instance.CallbackBuyLives();
				break;
				case "one_permanent":
					InAppPurchases.instance.CallbackBuyMaxLives();
				break;
				case "two_permanent":
					InAppPurchases.instance.CallbackBuyMaxLives(2);
				break;
				case "two_permanent_hint":
					InAppPurchases.instance.CallbackBuyMaxLives(2);
					InAppPurchases.instance.CallbackBuyHints();
				break;
				case "full_game_hint":
					InAppPurchases.instance.CallbackBuyFullGame();
					InAppPurchases.instance.CallbackBuyHints();
				break;
				case "remove_ads_plus_five_hints399":
					InAppPurchases.instance.CallbackBuyFullGame();
					InAppPurchases.instance.CallbackBuyHints(5);
				break;
				case "buy_ten_hints299":
					InAppPurchases.instance.CallbackBuyHints(10);
				break;
				case "full_game_hint399":
					InAppPurchases.instance.CallbackBuyFullGame();
					InAppPurchases.instance.CallbackBuyHints();
				break;
				case "buy_two_hints099":
					InAppPurchases.instance.CallbackBuyHints(2);
				break;
				case "buy_three_hints199":
					InAppPurchases.instance.CallbackBuyHints(3);
				break;
				case "buy_five_hints199":
					InAppPurchases.instance.CallbackBuyHints(5);
				break;
			}
		}
	}

	public void OnError(string message) 
	{
	    BillingLog("OnError: " + message);
	}

	private void BillingLog(string logInfo) {
		// Each message is added to the front, so the newest comes first and the log keeps growing.
		// The first message joins the null starting value, which C# treats as empty.
		_log = logInfo + System.Environment.NewLine + _log;
	}
}
