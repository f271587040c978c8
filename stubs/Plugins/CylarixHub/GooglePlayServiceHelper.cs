// Stand-in for the Google Play games helper of the Cylarix hub SDK: the achievements unlocked in this
// process are kept (a log line each) and listed when the achievements page is shown; the account id
// is the hub's local user id (the setting GAME_USER_ID, default 1001).
using System.Collections.Generic;
using UnityEngine;

public static class GooglePlayServiceHelper
{
	static readonly SortedSet<string> unlocked = new SortedSet<string>();

	public static void AchieveMentsUnlock(string achievementId)
	{
		if (unlocked.Add(achievementId))
			Debug.Log("Google Play: achievement " + achievementId + " unlocked");
	}

	public static void ShowAchieveMents()
	{
		Debug.Log("Google Play: achievements page: " + (unlocked.Count > 0 ? string.Join(", ", unlocked) : "none unlocked"));
	}

	public static string GetGoogleAccountId()
	{
		return CylarixHubPlugin.userId;
	}
}
