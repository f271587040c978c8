using UnityEngine;

/// <summary>
/// The player's local records, kept in PlayerPrefs.
/// </summary>
public class RankData : MonoBehaviour
{
	public static RankData instance;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Counts a network failure by its code. The address and message are only logged.
	/// </summary>
	public void CountNetworkError(int code, string url, string message)
	{
		string key = "network_error_" + code;
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + 1);
		Debug.Log("network error " + code + " " + url + " " + message);
	}
}
