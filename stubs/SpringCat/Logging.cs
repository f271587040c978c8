// Stand-in for SpringCat.NET.Logging.Log, the runtime's log: each line goes to the callbacks the
// program subscribed (debugCallback_, errorCallback_, infoCallback_).
namespace SpringCat.NET.Logging
{
	public delegate void LogCallback(string message, params object[] args);

	public static class Log
	{
		public static event LogCallback debugCallback_;
		public static event LogCallback errorCallback_;
		public static event LogCallback infoCallback_;

		public static void Error(string message, params object[] args)
		{
			if (errorCallback_ != null)
				errorCallback_(message, args);
		}
	}
}
