using Common;
using Xunit;

namespace Game.Tests
{
	// In the engine's collection: the server clock's gap is shared with every screen.
	[Collection("Engine")]
	public class UtilTests
	{
		[Fact]
		public void RaceTimesCountdownsOnTheServerClockAndBrokenAnswers()
		{
			Assert.Equal("01:23.456", Util.RaceTimeToString(83456));
			Assert.Equal("12:05.007", Util.RaceTimeToString(725007));
			Assert.True(Util.IsEmptyRaceTime(0));
			Assert.False(Util.IsEmptyRaceTime(1));

			// The server says it is 22:14:30 (UTC) of a day long ago.
			long day = 19000L * 86400;
			long serverNow = day + 22 * 3600 + 14 * 60 + 30;
			Util.SetTimeGap(serverNow);
			long close = serverNow + 2 * 86400 + 5 * 3600 + 30 * 60 + 30;
			Assert.Equal(2, Util.GetCurTimeGapDays(close));
			Assert.Equal(53, Util.GetCurTimeGapHours(close));
			Assert.Equal(53 * 60 + 30, Util.GetCurTimeGapMinutes(close));
			int hour = 0, min = 0;
			Util.GetCurTimeGapHourAndMin(close, ref hour, ref min);
			Assert.Equal(new[] { 53, 30 }, new[] { hour, min });
			Assert.True(Util.GetCurTimeGapSeconds(serverNow - 60) < 0);
			// The daily reset is the server's next midnight.
			Assert.Equal((int)(day + 86400), Util.RemainTimeToNextDay(Util.GetCurTime(), out hour, out min));
			Assert.Equal(new[] { 1, 45 }, new[] { hour, min });
			Util.timeGap = 0;

			// A broken compressed answer is an empty stream, which no answer deserializes from.
			foreach (byte[] data in new[] { new byte[0], new byte[] { 7, 0 }, new byte[] { 4, 0, 0, 0, 66, 90, 104, 57, 1, 2 } })
				Assert.Equal(0, Util.DecompressServerAnswer(data).Length);
		}
	}
}
