using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

/// <summary>
/// Web requests of the title screen: the server info (a blocking GET) and the language files.
/// </summary>
public class WWWDownloader : MonoBehaviour
{
	private static WWWDownloader m_instance = null;

	public static WWWDownloader instance
	{
		get { return m_instance; }
	}

	void Awake()
	{
		if (m_instance == null)
		{
			m_instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Waits for the answer and returns its text; on failure returns null and passes the error to
	/// onError (when given).
	/// </summary>
	public string LoadServerString(string url, Action<string> onError)
	{
		WWW www = new WWW(url);
		while (!www.isDone)
			Thread.Sleep(10);
		if (www.error == null)
			return www.text;
		Debug.LogWarning("LoadServerString " + url + ": " + www.error);
		if (onError != null)
			onError(www.error);
		return null;
	}

	/// <summary>
	/// Downloads every language file of the server info's list (entries {"name", "url"}) into
	/// BundleData.languageFiles (name to file text), retrying a failed one every second, then calls
	/// onComplete with the names, comma-separated.
	/// </summary>
	public void GetLanguage(List<object> languageInfo, Action<string> onComplete)
	{
		StartCoroutine(DownloadLanguages(languageInfo, onComplete));
	}

	IEnumerator DownloadLanguages(List<object> languageInfo, Action<string> onComplete)
	{
		List<string> names = new List<string>();
		foreach (Dictionary<string, object> language in languageInfo)
		{
			string name = (string)language["name"];
			WWW www;
			while (true)
			{
				www = new WWW((string)language["url"]);
				yield return www;
				if (www.error == null)
					break;
				Debug.LogWarning("language " + name + ": " + www.error);
				yield return new WaitForSeconds(1f);
			}
			BundleData.languageFiles[name] = www.text;
			names.Add(name);
		}
		onComplete(string.Join(",", names.ToArray()));
	}
}
