using System;
using System.IO;
using Common;
using LocalServer;
using tellalix.protocol;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The connectors and NetSender on the frame loop against the game server stand-in.
	/// </summary>
	[Collection("Engine")]
	public class NetworkTests : IDisposable
	{
		readonly GameServer server = new GameServer();
		readonly GameObject managers;
		readonly string dataDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		/// <summary>
		/// The timeout is kept so that Dispose restores it after tests shorten it.
		/// </summary>
		readonly int timeOut = Def.TIME_OUT;

		public NetworkTests()
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
			EngineHost.Reset();
			server.Start();
			managers = new GameObject("Managers");
			managers.AddComponent<RankData>();
			managers.AddComponent<AuthConnector>();
			managers.AddComponent<LobbyConnector>();
			managers.AddComponent<LobbySender>();
			// The sender sends only while this returns false.
			LobbySender.instance.isDisabled += () => false;
			AuthConnector.instance.AuthIP = GameServer.Host;
			AuthConnector.instance.AuthPort = server.AuthPort;
			AuthConnector.playerID = 777001;
			// One frame lets the components start before a test runs.
			EngineHost.RunFrame();
		}

		public void Dispose()
		{
			// Destroy takes effect at the end of a frame, so a frame is run before Reset.
			UnityEngine.Object.Destroy(managers);
			EngineHost.RunFrame();
			EngineHost.Reset();
			server.Stop();
			Def.SetTimeOut(timeOut);
			if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
		}

		// Runs frames until the step reports its result code.
		static short Await(Action<Action<bool, short>> step)
		{
			short code = 0;
			bool done = false;
			step((ret, c) => { code = c; done = true; });
			// The test fails if the step reports nothing within RunUntil's limit of 15.
			Assert.True(EngineHost.RunUntil(() => done, 15));
			return code;
		}

		static short ConnectLobby()
		{
			return Await(done => LobbyConnector.instance.StartCoroutine(LobbyConnector.instance.Connect(done)));
		}

		// A new player's login, then its nickname and registration, as the nickname panel runs them.
		static short Register(string nickname)
		{
			short code = ConnectLobby();
			// A returning player's result is returned as it is; only a new login goes on to
			// register.
			if (code != tellalix.shared.NetConst.ReasonCode.REASON_NEW_LOGIN) return code;
			code = Await(done => AuthConnector.instance.SetRegisterNickName(nickname, done));
			// The first code that is not SUCCESS is returned, and registration is then skipped.
			return code != ErrorCode.SUCCESS ? code : Await(done => AuthConnector.instance.SetRegisterPlayer(done));
		}

		static TAns Request<TReq, TAns>(Action<TReq> fill = null) where TReq : SpringCat.NET.Wave.IObjectBase, new() where TAns : SpringCat.NET.Wave.IObjectBase, new()
		{
			NetSender<TReq, TAns> sender = new NetSender<TReq, TAns>();
			if (fill != null) fill(sender.GetReq());
			TAns answer = default(TAns);
			sender.Send(a => answer = a);
			// The answer stays null until the callback runs.
			Assert.True(EngineHost.RunUntil(() => answer != null, 15));
			return answer;
		}

		[Fact]
		public void NewPlayerRegistersANicknameAndLogsIn()
		{
			Assert.Equal(ErrorCode.SUCCESS, Register("RACER7"));
			// Once registered, connecting again is a plain login with no error.
			Assert.Equal((short)NetError.NONE, ConnectLobby());
			Assert.True(LobbyConnector.instance.IsConnected());
		}

		[Fact]
		public void ARequestComesBackWithTheServersValues()
		{
			Register("ACE9");
			gc_ls_player_info_ans info = Request<gc_ls_player_info_req, gc_ls_player_info_ans>();
			Assert.Equal(ErrorCode.SUCCESS, info.GetResult());
			Assert.Equal("ACE9", info.GetTextTable((short)PROPERTYTABLE.PLAYER_NICKNAME));
			// The server gives a new player 3000 coins.
			Assert.Equal(3000, info.GetMoneyInfo().GetPropTable((short)pl.coin));
		}

		[Fact]
		public void AnUnansweredRequestTimesOut()
		{
			Register("SLOW1");
			ConnectLobby();
			server.Answering = false;
			// A short timeout keeps the test from waiting out the default.
			Def.SetTimeOut(1000);
			Assert.Equal(ErrorCode.LOBBY_TIMEOUT, Request<gc_ls_player_logout_req, gc_ls_player_logout_ans>().GetResult());
			// A timeout drops the lobby connection.
			Assert.False(LobbyConnector.instance.IsConnected());
		}

		[Fact]
		public void AFailedRequestOffersARetryThatSendsItAgain()
		{
			managers.AddComponent<Localization>();
			managers.AddComponent<GameSettings>();
			managers.AddComponent<WrtSoundEffect.SoundEffectLoader>();
			managers.AddComponent<BackKeyEventHandler>();
			RequestErrorHandler handler = new GameObject("RequestErrorHandler").GetComponent<RequestErrorHandler>();
			Register("AGAIN2");
			ConnectLobby();
			server.Answering = false;
			Def.SetTimeOut(1000);
			gc_ls_player_info_ans info = null;
			new NetSender<gc_ls_player_info_req, gc_ls_player_info_ans>().Send(a => info = a);
			UILabel message = handler.popup.singlePopup.transform.Find("Label-Desc").GetComponent<UILabel>();
			Assert.True(EngineHost.RunUntil(() => message.text == "ERROR_TIMEOUT", 15));
			Assert.True(handler.popup.singlePopup.activeSelf);

			// The server answers again before the retry, so the resent request succeeds.
			server.Answering = true;
			handler.popup.ClickSingleBtn();
			Assert.True(EngineHost.RunUntil(() => info != null, 15));
			Assert.Equal(ErrorCode.SUCCESS, info.GetResult());
			Assert.Equal("AGAIN2", info.GetTextTable((short)PROPERTYTABLE.PLAYER_NICKNAME));
			Assert.False(handler.popup.singlePopup.activeSelf);
			// After the retry the screen blocker is released as well as the popup.
			Assert.False(handler.disableScreen.activeSelf);
		}

		[Fact]
		public void AnAnswerThatDoesNotDecodeIsADeserializeError()
		{
			Register("ODD1");
			// The unregister answer is shorter than a lobby login answer, so it cannot be read as one.
			Assert.Equal(ErrorCode.LOBBY_DESERIALIZE_ERROR, Request<gc_ls_player_unregister_req, gc_ls_player_login_ans>().GetResult());
		}
	}
}
