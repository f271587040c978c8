using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using LocalServer;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The game as a player starts it: the game server stand-in in this process, a new data folder,
	/// and the start's own scenes and commands on the frame loop, read from the screen as the start
	/// prints it. Each start is a new process of the game (see NewProcess).
	/// </summary>
	public abstract class StartedGame : IDisposable
	{
		readonly GameServer server = new GameServer();
		readonly string dataDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		AssemblyLoadContext process;
		Func<string, string> run;
		// the games running side by side (see Beside), each under its own settings
		readonly List<(AssemblyLoadContext process, Func<string, string> run)> games = new List<(AssemblyLoadContext, Func<string, string>)>();

		protected StartedGame()
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
			server.Start();
			Environment.SetEnvironmentVariable("GAME_CONTENT_URL", server.ContentUrl);
			StartGame();
		}

		public void Dispose()
		{
			server.Stop();
			Environment.SetEnvironmentVariable("GAME_CONTENT_URL", null);
			Environment.SetEnvironmentVariable("GAME_USER_ID", null);
			if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
		}

		// A start of the game as a new process has it: the game, the stand-ins and the start loaded
		// afresh (the game keeps state in statics), then the start's scenes and its commands.
		sealed class NewProcess : AssemblyLoadContext
		{
			readonly string dir = Path.GetDirectoryName(typeof(NewProcess).Assembly.Location);
			protected override Assembly Load(AssemblyName name)
			{
				string path = Path.Combine(dir, name.Name + ".dll");
				return name.Name == "Start" || name.Name == "Game" || name.Name == "Stubs" ? LoadFromAssemblyPath(path) : null;
			}
		}

		protected void StartGame()
		{
			process = new NewProcess();
			Assembly start = process.LoadFromAssemblyName(new AssemblyName("Start"));
			start.GetType("GameStart.Scenes").GetMethod("StartGame").Invoke(null, null);
			run = start.GetType("GameStart.Commands").GetMethod("Run").CreateDelegate<Func<string, string>>();
		}

		/// <summary>
		/// Another start of the game beside the running one, as a second phone: its own process, player
		/// and data folder, against the same server. Commands go to it until Use names another; waiting
		/// for the screen runs every game's frames. Returns its number for Use (the first game's is 0).
		/// </summary>
		protected int Beside(string user)
		{
			if (games.Count == 0) games.Add((process, Under(run, dataDir, null)));
			string dir = Path.Combine(dataDir, user);
			Settings(dir, user);
			StartGame();
			games.Add((process, run = Under(run, dir, user)));
			return games.Count - 1;
		}

		protected void Use(int game)
		{
			(process, run) = games[game];
		}

		// a game's commands run with its player and data folder set, as each phone has its own
		static Func<string, string> Under(Func<string, string> game, string dir, string user)
		{
			return command =>
			{
				Settings(dir, user);
				return game(command);
			};
		}

		static void Settings(string dir, string user)
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
			Environment.SetEnvironmentVariable("GAME_USER_ID", user);
		}

		// a moment of every game's frames (the one commands go to last)
		void Wait()
		{
			foreach (var game in games)
				if (game.run != run) game.run("wait 0.05");
			run("wait 0.05");
		}

		/// <summary>A type of the game or its stand-ins as the running start has it.</summary>
		protected Type InGame(string name)
		{
			return new[] { "Game", "Stubs" }.Select(a => process.LoadFromAssemblyName(new AssemblyName(a)).GetType(name)).First(t => t != null);
		}

		/// <summary>One typed command of the start; what it prints.</summary>
		protected string Run(string command)
		{
			return run(command);
		}

		protected string Screen { get { return run("screen"); } }

		protected void Shows(string text, float seconds = 20)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (!Screen.Contains(text) && clock.Elapsed.TotalSeconds < seconds) Wait();
			Assert.True(Screen.Contains(text), "not shown: " + text + "\n" + Screen);
		}

		protected void Hides(string text, float seconds = 20)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (Screen.Contains(text) && clock.Elapsed.TotalSeconds < seconds) Wait();
			Assert.False(Screen.Contains(text), "still shown: " + text + "\n" + Screen);
		}

		protected void Do(string command)
		{
			Assert.DoesNotContain("error", run(command));
		}

		/// <summary>Taps until the screen shows the text (a tap while the screen is busy is ignored, as on the device).</summary>
		protected void Until(string command, string text, bool shown = true)
		{
			for (int i = 0; i < 100 && Screen.Contains(text) != shown; i++)
			{
				Do(command);
				Do("wait 0.1");
			}
			if (shown) Shows(text, 1);
			else Hides(text, 1);
		}

		protected void TapStart()
		{
			Shows("Btn-Start  (button)");
			Do("send Btn-Start OnClick");
		}

		protected void Nickname(string name, string shown)
		{
			Shows("labelNickNameWarning");
			Do("input inputNickName " + name);
			Do("send Panel-PlayerInfo(Clone) SetPlayerNickName");
			Shows(shown);
		}

		/// <summary>The OK of the one-button popup (it tells its listeners a moment later).</summary>
		protected void ClosePopup()
		{
			Do("send Panel-Popup ClickSingleBtn");
			Run("wait 0.3");
		}

		float fast = 1;

		// the race sped up (the engine's time scale), as a test need not wait the race's real time
		protected void FastForward(float scale)
		{
			fast = scale;
			InGame("UnityEngine.Time").GetProperty("timeScale").SetValue(null, scale);
		}

		// The player's eyes and hands until the screen shows the text: the car's place and heading (as the
		// race's view shows them), and the HUD's Left or Right held while the road ahead lies that way. The
		// road circles the infield's centre the way the car starts out facing. A look and a move each frame,
		// and each frame a twentieth of a second of the race however long the machine takes for it.
		protected void DriveUntil(string text, float seconds = 60)
		{
			dynamic car = null;
			int way = 0;
			string held = null;
			PropertyInfo scale = InGame("UnityEngine.Time").GetProperty("timeScale");
			MethodInfo frame = InGame("UnityEngine.EngineHost").GetMethod("RunFrame");
			frame.Invoke(null, null);
			Stopwatch clock = Stopwatch.StartNew(), since = Stopwatch.StartNew();
			while (!Screen.Contains(text) && clock.Elapsed.TotalSeconds < seconds)
			{
				scale.SetValue(null, 0.05f / (float)since.Elapsed.TotalSeconds);
				since.Restart();
				frame.Invoke(null, null);
				car = car ?? PlayersCar();
				if (car == null || !car.ready) continue;
				dynamic pos = car.transform.position, nose = car.transform.right;
				float x = pos.x, z = pos.z, nx = nose.x, nz = nose.z;
				if (way == 0) way = x * nz - z * nx > 0 ? 1 : -1;
				// a point on the circle through the lap's gates, a little further round
				double a = Math.Atan2(z, x) + way * 0.5;
				float tx = (float)(50 * Math.Cos(a)) - x, tz = (float)(50 * Math.Sin(a)) - z;
				double side = Math.Atan2(nz * tx - nx * tz, nx * tx + nz * tz) * 180 / Math.PI;
				string hold = side > 8 ? "Right" : side < -8 ? "Left" : null;
				if (hold != held)
				{
					// (the controls go once the car finished)
					if (held != null) Run("send ui_object_Inputs/" + held + " OnPress false");
					if (hold != null) Run("send ui_object_Inputs/" + hold + " OnPress true");
					held = hold;
				}
			}
			scale.SetValue(null, fast);
			if (held != null) Run("send ui_object_Inputs/" + held + " OnPress false");
			Shows(text, 0);
		}

		dynamic PlayersCar()
		{
			Type logic = InGame("CarBaseLogic");
			object[] cars = (object[])InGame("UnityEngine.GameObject").GetMethod("FindGameObjectsWithTag").Invoke(null, new object[] { "Car" });
			return cars.Select(c => (dynamic)c.GetType().GetMethod("GetComponent", new[] { typeof(Type) }).Invoke(c, new object[] { logic })).FirstOrDefault(l => l.isLocalPlayer);
		}

		/// <summary>
		/// A new player's first start up to the main menu, the day's attendance reward taken and the
		/// starter pack offer that follows it declined in the store.
		/// </summary>
		protected void ToMainMenu(string nickname = "RACER")
		{
			TapStart();
			Nickname(nickname, "Main(Clone)/labelPlayerName  \"" + nickname + "\"");
			Shows("m_lbDailyRewardPopupDesc");
			Do("send Main(Clone) OnDailyRewardPopupButton");
			Do("send Main(Clone) OnDailyRewardCloseButtonClicked");
			Shows("Label-Title  \"Purchase cancelled\"");
			ClosePopup();
		}
	}
}
