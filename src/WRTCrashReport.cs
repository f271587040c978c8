using System.IO;
using UnityEngine;

/// <summary>
/// Keeps the last unhandled exception in a file under persistentDataPath, so that the next log in
/// can send it to the server once.
/// </summary>
public class WRTCrashReport : MonoBehaviour
{
	private static string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, "LastCrash.txt"); }
	}

	void Awake()
	{
		Application.RegisterLogCallback(OnLog);
	}

	private static void OnLog(string message, string stackTrace, LogType type)
	{
		if (type == LogType.Exception)
			File.WriteAllText(FilePath, message + "\n" + stackTrace);
	}

	/// <summary>
	/// The crash kept since the last call, or an empty string.
	/// </summary>
	public string GetLastCrash()
	{
		if (!File.Exists(FilePath))
			return string.Empty;
		string crash = File.ReadAllText(FilePath);
		File.Delete(FilePath);
		return crash;
	}
}
