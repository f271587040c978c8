using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using LocalServer;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// A new user's run of the game: the start's own scenes on the frame loop against the game server
	/// stand-in, driven by the start's commands and read from the screen as the start prints it.
	/// </summary>
	public abstract class GameRun : IDisposable
	{
		readonly GameServer server = new GameServer();
		readonly string dataDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		protected Func<string, string> run;

		protected GameRun()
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
			Assembly start = new NewProcess().LoadFromAssemblyName(new AssemblyName("Start"));
			start.GetType("GameStart.Scenes").GetMethod("StartGame").Invoke(null, null);
			run = start.GetType("GameStart.Commands").GetMethod("Run").CreateDelegate<Func<string, string>>();
		}

		protected string Screen { get { return run("screen"); } }

		protected void Shows(string text, float seconds = 20)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (!Screen.Contains(text) && clock.Elapsed.TotalSeconds < seconds) run("wait 0.05");
			Assert.True(Screen.Contains(text), "not shown: " + text + "\n" + Screen);
		}

		protected void Do(string command)
		{
			Assert.DoesNotContain("error", run(command));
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
	}
}
