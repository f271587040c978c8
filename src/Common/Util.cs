using System;
using System.IO;
using ICSharpCode.SharpZipLib.BZip2;

namespace Common
{
	/// <summary>
	/// Time, money and text helpers, and the unpacking of server answers. Times are Unix seconds.
	/// The server clock is the local clock plus timeGap, which SetTimeGap sets from a server time,
	/// and every "remaining" count is measured against that server clock.
	/// </summary>
	public static class Util
	{
		public static long timeGap = 0;

		const int JPY_PER_GEM = 10;
		static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public static long GetCurTime()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		public static void SetTimeGap(long serverTime)
		{
			timeGap = serverTime - GetCurTime();
		}

		static long RemainSeconds(long serverTime)
		{
			return serverTime - (GetCurTime() + timeGap);
		}

		// Whole units left until serverTime; zero or negative once it has passed.
		public static int GetCurTimeGapDays(long serverTime) { return (int)(RemainSeconds(serverTime) / 86400); }
		public static int GetCurTimeGapHours(long serverTime) { return (int)(RemainSeconds(serverTime) / 3600); }
		public static int GetCurTimeGapMinutes(long serverTime) { return (int)(RemainSeconds(serverTime) / 60); }
		public static int GetCurTimeGapSeconds(long serverTime) { return (int)RemainSeconds(serverTime); }

		// Whole hours left, and the minutes past the last whole hour.
		public static void GetCurTimeGapHourAndMin(long serverTime, ref int hour, ref int min)
		{
			long remain = RemainSeconds(serverTime);
			hour = (int)(remain / 3600);
			min = (int)(remain / 60 % 60);
		}

		/// <summary>
		/// The server clock as a UTC DateTime, comparable with TimestampToDateTime's results.
		/// </summary>
		public static DateTime GetCompensationTime()
		{
			return TimestampToDateTime(GetCurTime() + timeGap);
		}

		public static DateTime TimestampToDateTime(long timestamp)
		{
			return epoch.AddSeconds(timestamp);
		}

		/// <summary>
		/// Server time of a close that is remainSeconds away, for GetCurTimeGapSeconds to count down.
		/// </summary>
		public static long GetCloseTimeFromRemainTime(int remainSeconds)
		{
			return GetCurTime() + timeGap + remainSeconds;
		}

		/// <summary>
		/// Server time of the next midnight (UTC, as GetCompensationTime's days) after localTime on
		/// the server clock, with the hours and minutes left until then.
		/// </summary>
		public static int RemainTimeToNextDay(long localTime, out int hour, out int min)
		{
			long now = localTime + timeGap;
			long nextDay = (now / 86400 + 1) * 86400;
			long remain = nextDay - now;
			hour = (int)(remain / 3600);
			min = (int)(remain / 60 % 60);
			return (int)nextDay;
		}

		public static string TimeFormatStringDotVer(long timestamp)
		{
			return TimestampToDateTime(timestamp).ToLocalTime().ToString("yyyy.MM.dd");
		}

		public static string TimeFormatStringMonth(long timestamp)
		{
			return TimestampToDateTime(timestamp).ToLocalTime().Month.ToString();
		}

		/// <summary>
		/// A race time in milliseconds as "mm:ss.fff"; 83456 gives "01:23.456".
		/// </summary>
		public static string RaceTimeToString(int raceTime)
		{
			return string.Format("{0:00}:{1:00}.{2:000}", raceTime / 60000, raceTime / 1000 % 60, raceTime % 1000);
		}

		/// <summary>
		/// A race time of 0 (or below) is "no record".
		/// </summary>
		public static bool IsEmptyRaceTime(int raceTime)
		{
			return raceTime <= 0;
		}

		/// <summary>
		/// Players in Japan see gem prices in yen.
		/// </summary>
		public static bool IsUseJPYItem()
		{
			return AuthConnector.countryCode == "JP";
		}

		public static int GetJpyFromGem(int gem)
		{
			return gem * JPY_PER_GEM;
		}

		// Megabytes, rounded up so that a small download does not read 0.
		public static int ByteToMB(long bytes)
		{
			return (int)((bytes + (1 << 20) - 1) >> 20);
		}

		/// <summary>
		/// Unpacks a gc_compressed_ans payload: the answer's length as a 4-byte little-endian int,
		/// then its BZip2 stream. Returns the answer's bytes, or an empty stream (which no answer
		/// deserializes from) when the payload is broken.
		/// </summary>
		public static Stream DecompressServerAnswer(byte[] data)
		{
			try
			{
				MemoryStream source = new MemoryStream(data);
				int length = new BinaryReader(source).ReadInt32();
				byte[] answer = new byte[length];
				int read = 0;
				using (BZip2InputStream bzip = new BZip2InputStream(source))
				{
					int n;
					while (read < length && (n = bzip.Read(answer, read, length - read)) > 0) read += n;
				}
				return new MemoryStream(answer, 0, read);
			}
			catch (Exception)
			{
				return new MemoryStream();
			}
		}
	}
}
