// Stand-in for UnityEngine's device-facing classes: Screen, SystemInfo, Input (no keys are pressed
// headless), QualitySettings, iPhoneSettings, Gizmos (nothing is drawn).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public struct Resolution
	{
		public int width, height, refreshRate;
	}

	public static class Screen
	{
		/// <summary>
		/// Always 1280 by 720 here, where Unity gives the real screen size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static float dpi { get { return 320f; } }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
	}

	public static class SystemInfo
	{
		// made once per data folder and kept there
		public static string deviceUniqueIdentifier
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "device-id.txt");
				if (!File.Exists(file)) File.WriteAllText(file, Guid.NewGuid().ToString("N"));
				return File.ReadAllText(file).Trim();
			}
		}
		public static string deviceModel { get { return "Headless"; } }
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
	}

	public enum KeyCode { Space = 32, Escape = 27, B = 98, P = 112, S = 115, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }

	// there is no keyboard here: no key is ever down
	public static class Input
	{
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
	}

	public static class QualitySettings
	{
		public static string[] names { get; } = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		public static int antiAliasing { get; set; }
		/// <summary>
		/// Fixed here, where Unity returns the current level.
		/// </summary>
		public static int GetQualityLevel() { return 3; }
	}

	public enum iPhoneGeneration { Unknown, iPhone4, iPodTouch1Gen, iPodTouch4Gen, iPad1Gen, iPad2Gen, iPhone4S }

	public static class iPhoneSettings
	{
		public static iPhoneGeneration generation { get { return iPhoneGeneration.Unknown; } }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
