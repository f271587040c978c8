using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts in the current language, from the language files the title screen downloads
/// ("KEY = value" lines, "//" comments, "\n" for a line break). A key without a text shows as
/// itself; a key the current language has no text for (or a language the server has no file for)
/// shows in English. The chosen language is kept in PlayerPrefs ("Language").
/// </summary>
public class Localization : MonoBehaviour
{
	private static Localization m_instance = null;

	private List<string> languages = new List<string>();
	private Dictionary<string, string> languageFiles = new Dictionary<string, string>();
	private Dictionary<string, string> texts = new Dictionary<string, string>();

	public static Localization instance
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

	public static string Localize(string key)
	{
		string text;
		return m_instance != null && m_instance.texts.TryGetValue(key, out text) ? text : key;
	}

	public string currentLanguage
	{
		get { return PlayerPrefs.GetString("Language", "English"); }
		set
		{
			PlayerPrefs.SetString("Language", value);
			LoadTexts();
		}
	}

	/// <summary>
	/// Position of the current language in the server's language list (-1 before it is known).
	/// </summary>
	public int languageIndex
	{
		get { return languages.IndexOf(currentLanguage); }
	}

	/// <summary>
	/// Takes the downloaded files (language name to text; the order of the names is the server
	/// info's "Language" list), loads the current language, then lets the game log in.
	/// </summary>
	public void InitLoadTextAsset(Dictionary<string, object> languageInfo, Dictionary<string, string> files)
	{
		languages.Clear();
		foreach (Dictionary<string, object> language in (List<object>)languageInfo["Language"])
			languages.Add((string)language["name"]);
		languageFiles = files;
		LoadTexts();
		GameManager.instance.OnLoadAssetTextCompleted();
	}

	// English first, then the current language over it: a key the language lacks shows its English text.
	private void LoadTexts()
	{
		texts.Clear();
		foreach (string language in new[] { "English", currentLanguage })
		{
			string file;
			if (!languageFiles.TryGetValue(language, out file))
				continue;
			foreach (string line in file.Split('\n'))
			{
				int split = line.IndexOf('=');
				if (split < 0 || line.TrimStart().StartsWith("//"))
					continue;
				texts[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim().Replace("\\n", "\n");
			}
		}
	}
}
