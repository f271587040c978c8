// The start: Unity's part. Loads the first scene and runs frames until the game quits or the input ends;
// each line typed on standard input is a command (see Commands), run between two frames.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

namespace GameStart
{
	static class Program
	{
		static void Main()
		{
			BlockingCollection<string> typed = new BlockingCollection<string>();
			new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null) typed.Add(line);
				typed.Add("quit");
			}) { IsBackground = true }.Start();
			Scenes.StartGame();
			while (!EngineHost.quitRequested && !Commands.quit)
			{
				string line;
				if (typed.TryTake(out line)) Console.WriteLine(Commands.Run(line));
				Commands.Frame();
			}
		}
	}
}
