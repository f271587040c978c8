// Stand-in for the Cylarix hub in-app billing SDK (Google Play billing on Android, StoreKit on iOS).
// Nothing is ever paid: every purchase answers as cancelled by the player. Only a test may make a
// purchase go through, by setting TestPurchasePaid; such a purchase is owned until it is consumed and
// shows in the inventory meanwhile. The store knows no product details. Answers are sent, in a later
// frame on the main thread, as messages to the on* methods of the game object named "IABManager",
// as the SDK does. EngineHost.Reset forgets what was owned
// and ends TestPurchasePaid.
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public static class CylarixHubIABHelper
{
	const long StatusOk = 1000;
	const long StatusUserCancelled = -205;
	const long StatusItemNotOwned = 8;

	// Set only by a test's own call: while true, purchases go through.
	public static bool TestPurchasePaid;

	static bool logging;
	static int orders;
	static readonly List<Dictionary<string, object>> owned = new List<Dictionary<string, object>>();

	static CylarixHubIABHelper()
	{
		EngineHost.OnReset += () => { owned.Clear(); TestPurchasePaid = false; };
	}

	static void Send(string method, long status, object result)
	{
		var message = new Dictionary<string, object>();
		message["statusCode"] = status;
		if (result != null)
			message["result"] = result;
		string json = Json.Serialize(message);
		if (logging)
			Debug.Log("IAB " + method + " " + json);
		PluginCallbacks.Post(() => GameObject.Find("IABManager").SendMessage(method, json, SendMessageOptions.DontRequireReceiver));
	}

	static bool Consume(string productId)
	{
		int i = owned.FindIndex(p => (string)p["productId"] == productId);
		if (i < 0)
			return false;
		owned.RemoveAt(i);
		return true;
	}

	public static class android
	{
		public static void IABEnableLogging(bool on)
		{
			logging = on;
		}

		public static void IABInit(string publicKey, bool debug)
		{
			Send("onIABInit", StatusOk, null);
		}

		public static void queryInventory(IEnumerable<string> productIds)
		{
			var result = new Dictionary<string, object>();
			result["skuinfo"] = new List<object>();
			result["purchase"] = new List<object>(owned);
			Send("onQueryInventory", StatusOk, result);
		}

		public static void purchaseProduct(string productId)
		{
			if (!TestPurchasePaid)
			{
				Send("onFailedToPurchaseProduct", StatusUserCancelled, null);
				return;
			}
			orders++;
			var order = new Dictionary<string, object>();
			order["orderId"] = "TEST." + orders;
			order["productId"] = productId;
			order["purchaseTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			order["purchaseState"] = 0;
			order["purchaseToken"] = "test-token-" + orders;
			var purchase = new Dictionary<string, object>();
			purchase["itemType"] = "inapp";
			purchase["productId"] = productId;
			purchase["signature"] = "test";
			purchase["originalJson"] = Json.Serialize(order);
			owned.Add(purchase);
			var result = new Dictionary<string, object>();
			result["purchase"] = purchase;
			Send("onPurchaseProduct", StatusOk, result);
		}

		public static void consumeProduct(string productId, bool isPaidItem)
		{
			if (Consume(productId))
				Send("onConsumeProduct", StatusOk, null);
			else
				Send("onFailedToConsumeProduct", StatusItemNotOwned, null);
		}

		public static void consumeProducts(List<GoogleProductItem> items)
		{
			var consumed = new List<object>();
			foreach (GoogleProductItem item in items)
				if (Consume(item.productId))
					consumed.Add(item.productId);
			Send("onConsumeProducts", StatusOk, consumed);
		}
	}

	public static class iOS
	{
		public static void finishPendingTransactionsEx()
		{
			var result = new Dictionary<string, object>();
			result["pendingList"] = new List<object>();
			Send("onFinishPendingTransactionsEx", StatusOk, result);
		}

		public static void finishTransaction(string transactionId, bool consumed)
		{
			Debug.Log("IAB: transaction " + transactionId + " finished");
		}
	}
}
