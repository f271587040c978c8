using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Engine")]
	public class LocalizationTests
	{
		static Dictionary<string, object> LanguageInfo(params string[] names)
		{
			List<object> list = new List<object>();
			foreach (string name in names)
				list.Add(new Dictionary<string, object> { { "name", name }, { "url", "http://localhost/language/" + name + ".txt" } });
			return new Dictionary<string, object> { { "Language", list } };
		}

		[Fact]
		public void TextsComeFromTheCurrentLanguageWithEnglishAndTheKeyAsFallbacks()
		{
			// A fresh data directory means no language or setting saved by another test is read.
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
			EngineHost.Reset();
			new GameObject("GameManager").AddComponent<GameManager>();
			new GameObject("Localization").AddComponent<Localization>();
			Dictionary<string, string> files = new Dictionary<string, string>
			{
				{ "English", "// comment\nOK = OK\nERROR_TIMEOUT = No answer.\\nPlease retry.\n" },
				{ "Japanese", "OK = はい\n" },
			};

			Localization.instance.currentLanguage = "Japanese";
			// Japanese is second in the list, so languageIndex is 1.
			Localization.instance.InitLoadTextAsset(LanguageInfo("English", "Japanese"), files);
			Assert.Equal("はい", Localization.Localize("OK"));
			// Japanese has no ERROR_TIMEOUT, so the English text is used, and its escaped \n
			// becomes a real line break.
			Assert.Equal("No answer.\nPlease retry.", Localization.Localize("ERROR_TIMEOUT"));
			Assert.Equal(1, Localization.instance.languageIndex);
			// An unknown key comes back as the key itself.
			Assert.Equal("NO_SUCH_KEY", Localization.Localize("NO_SUCH_KEY"));

			// A language that is not in the list also falls back to English.
			Localization.instance.currentLanguage = "French";
			Assert.Equal("No answer.\nPlease retry.", Localization.Localize("ERROR_TIMEOUT"));
		}
	}
}
