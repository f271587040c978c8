// Stand-in for the Google Play games helper of the Cylarix hub SDK: achievements are one log line,
// the account id is the hub's local user id (the setting GAME_USER_ID, default 1001).
using UnityEngine;

public static class GooglePlayServiceHelper
{
	public static void AchieveMentsUnlock(string achievementId)
	{
		Debug.Log("Google Play: achievement " + achievementId + " unlocked");
	}

	public static void ShowAchieveMents()
	{
		Debug.Log("Google Play: achievements page");
	}

	public static string GetGoogleAccountId()
	{
		return CylarixHubPlugin.userId;
	}
}
