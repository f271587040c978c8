using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiniJSON;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Engine")]
	public class ClanTests
	{
		static Dictionary<string, object> Body(string json)
		{
			return (Dictionary<string, object>)Json.Deserialize(json);
		}

		[Fact]
		public void TimelineAnswersMessagesAndAgesReadAsTheHubWritesThem()
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
			EngineHost.Reset();
			new GameObject("GameManager").AddComponent<GameManager>();
			new GameObject("Localization").AddComponent<Localization>();
			List<object> languages = new List<object> { new Dictionary<string, object> { { "name", "English" }, { "url", "" } } };
			// Only DAY, HOUR and MIN are defined, each as the number plus one letter, which the
			// time checks below expect.
			Localization.instance.InitLoadTextAsset(new Dictionary<string, object> { { "Language", languages } },
				new Dictionary<string, string> { { "English", "DAY = {0}d\nHOUR = {0}h\nMIN = {0}m\n" } });

			// A statusCode of -1 or a body that is not JSON gives null, and 1000 gives one entry
			// per result item.
			Assert.Null(ClanManager.ParseTimeline("{\"statusCode\":-1,\"result\":[]}"));
			Assert.Null(ClanManager.ParseTimeline("<html>"));
			Assert.Equal(2, ClanManager.ParseTimeline("{\"statusCode\":1000,\"result\":[{},{}]}").Count);

			string text;
			// Type 2 and a type 0 without msg are refused, and type 1 gives back its msg.
			Assert.False(ClanManager.CreateMsgFromObject(Body("{\"type\":2,\"msg\":\"x\"}"), out text));
			Assert.False(ClanManager.CreateMsgFromObject(Body("{\"type\":0}"), out text));
			Assert.True(ClanManager.CreateMsgFromObject(Body("{\"type\":1,\"msg\":\"hi\"}"), out text));
			Assert.Equal("hi", text);

			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			// The largest whole unit is shown, rounded down: 2 days 1 hour ago is 2d, 3 hours 1
			// minute ago is 3h, and a future time gives 0m.
			Assert.Equal("2d", ClanManager.CreateTimeToString(now - 2 * 86400 - 3600));
			Assert.Equal("3h", ClanManager.CreateTimeToString((now - 3 * 3600 - 60) * 1000));	// the hub's milliseconds
			Assert.Equal("5m", ClanManager.CreateTimeToString(now - 5 * 60 - 10));
			Assert.Equal("0m", ClanManager.CreateTimeToString(now + 600));
		}

		[Fact]
		public void TheMainScreenPanelKeepsTheClansLast50Messages()
		{
			EngineHost.Reset();
			new GameObject("WRTCylarixHubListener").AddComponent<WRTCylarixHubListener>();
			WRTCylarixHubListener.instance.Init();
			CylarixHubPlugin.InitTimelineSession("7");
			// Starting from an empty list marked initialized means only the messages sent here are
			// counted.
			ClanManager.instance.msgList.Clear();
			ClanManager.instance.timeLineInitialized = true;
			Action<int, int> send = (from, to) =>
			{
				for (int i = from; i < to; i++) CylarixHubPlugin.SendTimelineMessage("{\"type\":0,\"msg\":\"m" + i + "\"}");
			};
			send(0, 30);
			EngineHost.RunFrame();

			UIMainTimeLine panel = new GameObject("MainTimeLine").GetComponent<UIMainTimeLine>();
			panel.clanNo = 7;
			Assert.True(EngineHost.RunUntil(() => ClanManager.instance.msgList.Count == 30, 5));
			panel.OnChatOpen();
			send(30, 55);
			Assert.True(EngineHost.RunUntil(() => ClanManager.instance.msgList.Last().msg == "m54", 5));

			// 55 were sent and 50 are kept, so m0 to m4 are dropped.
			Assert.Equal(Enumerable.Range(5, 50).Select(i => "m" + i), ClanManager.instance.msgList.Select(m => m.msg));
			Assert.Equal(50, panel.trGrid.childCount);
			Assert.Equal("m5", panel.trGrid.GetChild(0).Find("msg").GetComponent<UILabel>().text);
		}

		[Fact]
		public void ClanRankingRowsKeepTheServersNumberOrder()
		{
			EngineHost.Reset();
			UIClanRankingGrid grid = new GameObject("Grid").AddComponent<UIClanRankingGrid>();
			// As text "10" sorts before "2", but the rows must follow the numbers.
			foreach (string name in new[] { "10", "2", "0", "1" })
				new GameObject(name).transform.parent = grid.transform;
			grid.repositionNow = true;
			EngineHost.RunFrame();
			Assert.Equal(new[] { "0", "1", "2", "10" }, grid.transform.Cast<Transform>().OrderBy(t => t.localPosition.x).Select(t => t.name));
		}
	}
}
