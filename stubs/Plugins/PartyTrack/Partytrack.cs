// Stand-in for the PartyTrack attribution SDK's Unity class (Partytrack): it records nothing beyond
// one log line per call.
using UnityEngine;

public static class Partytrack
{
	public const string ClientID = "client_id";

	public static void start(int appId, string appKey)
	{
		Debug.Log("Partytrack.start " + appId);
	}

	public static void setConfigure(string name, string value)
	{
		Debug.Log("Partytrack.setConfigure " + name + "=" + value);
	}

	public static void sendPayment(string itemName, int itemNum, string currency, double price)
	{
		Debug.Log("Partytrack.sendPayment " + itemName + " x" + itemNum + " " + price + " " + currency);
	}

	public static void sendEvent(string eventName)
	{
		Debug.Log("Partytrack.sendEvent " + eventName);
	}
}
