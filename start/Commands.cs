// The start: typed commands that stand for the touch screen and the screen itself.
//   send PATH METHOD [ARG]  a tap on a button wired to that handler (OnClick goes the NGUI tap way)
//   input PATH [TEXT]       types TEXT (or nothing) into the UIInput at PATH and submits it; on a slider,
//                           drags it to the value TEXT (0 to 1)
//   screen                  the active objects that show something (label texts, sprite names, toggles,
//                           inputs with a value, bars and sliders with their value, buttons with a click
//                           handler), with their paths
//   wait SECONDS            runs frames for that long
//   quit
// A line starting with # is a comment (printed as it is). PATH is an active object's path as screen prints it; a leading '/' is a full path, else its end.
// A same-named sibling after the first has its order after its name (Item#2).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

namespace GameStart
{
	public static class Commands
	{
		public static bool quit;

		/// <summary>One frame, then a short pause (the game runs at about 60 frames a second).</summary>
		public static void Frame()
		{
			EngineHost.RunFrame();
			Thread.Sleep(15);
		}

		/// <summary>Runs one command line; returns what it prints.</summary>
		public static string Run(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) return line;
			switch (words[0])
			{
			case "quit":
				quit = true;
				return "bye";
			case "screen":
				return Screen();
			case "wait":
				float seconds;
				if (words.Length < 2 || !float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
					return "error: wait SECONDS";
				Stopwatch clock = Stopwatch.StartNew();
				while (clock.Elapsed.TotalSeconds < seconds && !EngineHost.quitRequested) Frame();
				return "waited " + words[1] + " s";
			case "send":
			case "input":
				if (words.Length < (words[0] == "send" ? 3 : 2)) return "error: " + words[0] + " PATH " + (words[0] == "send" ? "METHOD [ARG]" : "[TEXT]");
				GameObject go = Find(words[1]);
				if (go == null) return "error: no active object at " + words[1];
				return words[0] == "send" ? Send(go, words[2]) : Input(go, words.Length > 2 ? words[2] : "");
			}
			return "error: unknown command " + words[0];
		}

		static string Send(GameObject go, string call)
		{
			string[] parts = call.Split(new[] { ' ' }, 2);
			object arg = parts.Length > 1 ? parts[1] : null;
			if (parts[0] == "OnClick")
				return UICamera.Notify(go, "OnClick", arg) ? "tapped " + Path(go.transform) : "error: the tap did not reach " + Path(go.transform);
			go.SendMessage(parts[0], arg);
			return "sent " + parts[0] + " to " + Path(go.transform);
		}

		static string Input(GameObject go, string text)
		{
			UIInput input = go.GetComponents<UIInput>().FirstOrDefault();
			UISlider slider = go.GetComponents<UISlider>().FirstOrDefault();
			float at;
			if (input == null && slider != null && float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out at))
			{
				slider.value = at;
				return "slid " + Path(go.transform) + " to " + slider.value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
			}
			if (input == null) return "error: no input at " + Path(go.transform);
			input.value = "";
			input.Insert(text);
			input.Submit();
			return "typed \"" + input.value + "\" into " + Path(go.transform);
		}

		// the active object whose path is PATH (from a root when it starts with '/') or ends with it
		static GameObject Find(string path)
		{
			foreach (Transform t in Active())
			{
				string p = Path(t);
				if (path.StartsWith("/") ? p == path : p == "/" + path || p.EndsWith("/" + path)) return t.gameObject;
			}
			return null;
		}

		// every active object, a root then its children, depth first
		static IEnumerable<Transform> Active()
		{
			foreach (Transform root in ((Transform[])UnityEngine.Object.FindObjectsOfType(typeof(Transform))).Where(t => t.parent == null).ToArray())
				foreach (Transform t in Below(root)) yield return t;
		}

		static IEnumerable<Transform> Below(Transform t)
		{
			yield return t;
			foreach (Transform c in t)
				if (c.gameObject.activeSelf)
					foreach (Transform d in Below(c)) yield return d;
		}

		// a same-named sibling after the first is told apart by its order among them: NAME#2, NAME#3 …
		static string Path(Transform t)
		{
			if (t.parent == null) return "/" + t.name;
			int order = 1;
			foreach (Transform s in t.parent)
			{
				if (s == t) break;
				if (s.name == t.name) order++;
			}
			return Path(t.parent) + "/" + t.name + (order > 1 ? "#" + order : "");
		}

		/// <summary>What the screen shows: one line per active object with a label (its text), sprite (its name), toggle, input, bar (its value) or button.</summary>
		public static string Screen()
		{
			StringBuilder s = new StringBuilder();
			foreach (Transform t in Active())
			{
				List<string> shown = new List<string>();
				foreach (Component c in t.GetComponents<Component>())
				{
					if (c is Behaviour b && !b.enabled) continue;
					if (c is UILabel l && l.text.Trim().Length > 0) shown.Add("\"" + l.text.Replace("\n", "\\n") + "\"");
					else if (c is UISprite sp && !string.IsNullOrEmpty(sp.spriteName)) shown.Add("[" + sp.spriteName + "]");
					else if (c is UIToggle tg) shown.Add(tg.value ? "(x)" : "( )");
					else if (c is UIInput i && i.value.Length > 0) shown.Add("<" + i.value + ">");
					else if (c is UIProgressBar bar) shown.Add("{" + bar.value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + "}");
					else if (c is UIButton bt && bt.onClick.Count > 0) shown.Add("(button)");
				}
				if (shown.Count > 0) s.AppendLine(Path(t) + "  " + string.Join(" ", shown));
			}
			return s.Length > 0 ? s.ToString().TrimEnd() : "(nothing shown)";
		}
	}
}
