// Stand-in for UnityEngine's Debug: log lines go to standard error and to the callback that
// Application.RegisterLogCallback set (exceptions caught by the engine arrive there as LogType.Exception).
using System;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		public static void Log(object message) { Write(message, LogType.Log, ""); }
		public static void LogWarning(object message) { Write(message, LogType.Warning, ""); }
		public static void LogError(object message) { Write(message, LogType.Error, ""); }
		internal static void LogException(Exception e) { Write(e.GetType().Name + ": " + e.Message, LogType.Exception, e.StackTrace ?? ""); }

		static void Write(object message, LogType type, string stackTrace)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.Error.WriteLine((type == LogType.Log ? "" : type.ToString().ToLowerInvariant() + ": ") + text
				+ (stackTrace.Length > 0 ? "\n" + stackTrace : ""));
			try { Application.logCallback?.Invoke(text, stackTrace, type); }
			catch (Exception e) { Console.Error.WriteLine("error: log callback: " + e); }
		}
	}
}
