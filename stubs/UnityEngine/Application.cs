// Stand-in for UnityEngine's Time (a real clock), Application (levels, data folder, quit, URLs) and
// PlayerPrefs (kept in a file in Application.persistentDataPath).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static double last;
		static float delta, fixedTime;
		static bool inFixed;

		public static float time { get; private set; }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : delta; } }
		public static float smoothDeltaTime { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }

		static Time() { EngineHost.OnReset += () => { time = delta = fixedTime = smoothDeltaTime = 0f; frameCount = 0; timeScale = 1f; last = clock.Elapsed.TotalSeconds; }; }

		internal static void BeginFrame()
		{
			double now = clock.Elapsed.TotalSeconds;
			delta = (frameCount == 0 ? fixedDeltaTime : (float)(now - last)) * timeScale;
			last = now;
			time += delta;
			frameCount++;
			smoothDeltaTime = smoothDeltaTime * 0.8f + delta * 0.2f;
			if (time - fixedTime > 0.34f) fixedTime = time - 0.34f;
		}

		internal static bool NextFixedStep()
		{
			inFixed = fixedTime + fixedDeltaTime <= time;
			if (inFixed) fixedTime += fixedDeltaTime;
			return inFixed;
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }
		public static int targetFrameRate { get; set; } = -1;
		internal static LogCallback logCallback;
		static Application() { EngineHost.OnReset += () => { loadedLevelName = ""; loadedLevel = 0; logCallback = null; }; }

		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }

		/// <summary>
		/// Always reports a local network here, whereas Unity reports the device's actual
		/// connection, NotReachable included.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		public static void LoadLevel(string name) { EngineHost.RequestLoad(name, false, null); }
		public static void LoadLevel(int index) { LoadLevel(EngineHost.LevelName(index)); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			EngineHost.RequestLoad(name, false, op);
			return op;
		}

		/// <summary>The folder named by GAME_DATA_DIR, or one under the user's local application data.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-client");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		/// <summary>
		/// Only prints the address here; Unity opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit() { EngineHost.quitRequested = true; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		public bool isDone { get { return done; } }
		/// <summary>
		/// Jumps straight from 0 to 1 here; Unity reports in-between progress while an operation
		/// runs.
		/// </summary>
		public float progress { get { return done ? 1f : 0f; } }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;

		static PlayerPrefs() { EngineHost.OnReset += () => prefs = null; }

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		// one "type<TAB>key<TAB>value" line per key, tabs and line breaks escaped
		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string v = Unescape(p[2]);
						prefs[Unescape(p[1])] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
							: p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return prefs;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			System.Text.StringBuilder b = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}

		/// <summary>
		/// Rewrites the whole file on every set here; Unity keeps changes in memory until Save or
		/// quit.
		/// </summary>
		static void Set(string key, object value) { Prefs[key] = value; Save(); }
		static T Get<T>(string key, T defaultValue) { return Prefs.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }
		public static void DeleteAll() { Prefs.Clear(); Save(); }

		public static void Save()
		{
			File.WriteAllLines(FilePath, Prefs.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Escape(p.Key) + "\t"
				+ Escape(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}
	}
}
