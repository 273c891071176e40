// Stand-in for the in-app billing plugin: every purchase is answered unpaid unless a test asks otherwise.
using System;
using System.Text.Json;
using UnityEngine;

public class PurchaseInfo {
	public string orderId;
	public string productId;
	public string purchaseTime;
	public string purchaseState;
	public string developerPayload;
}

public static class AndroidPurchases {
	const string Receiver = "UnityGameObjectReceiver";
	const float AnswerDelay = 0.1f;
	static string answerState = "CANCELED";
	static int orders;

	// Only a test calls this: the state that the next purchase answers carry ("PURCHASED", "CANCELED", ...).
	public static void AnswerForTest(string purchaseState) {
		answerState = purchaseState;
	}

	public static void Load() {
		Debug.Log("[billing] billing started");
	}

	public static void StopInAppBilling() {
		Debug.Log("[billing] billing stopped");
	}

	public static void PurchaseItem(string productId) {
		Debug.Log("[billing] purchase asked: " + productId);
		PurchaseInfo info = new PurchaseInfo { orderId = "order-" + ++orders, productId = productId, purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString(), purchaseState = answerState, developerPayload = "" };
		string json = JsonSerializer.Serialize(info, new JsonSerializerOptions { IncludeFields = true });
		PluginAnswers.Send(AnswerDelay, Receiver, "OnPurchaseResponse", json);
	}

	public static void RestoreTransactions() {
		Debug.Log("[billing] restore asked");
		PluginAnswers.Send(AnswerDelay, Receiver, "OnRestoreTransactionsResponse", "[]");
	}

	public static void UpdatePurchase(PurchaseInfo info) {
		Debug.Log("[billing] purchase updated: " + info.productId + " " + info.purchaseState);
	}
}
