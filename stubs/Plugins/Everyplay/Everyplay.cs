// Stand-in for the Everyplay video capture SDK's Unity class: this machine cannot record, so
// IsRecordingSupported is false, nothing is ever recorded, and each call is one log line. The events
// are declared for the game's handlers; nothing raises them, as no recording ever starts.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Everyplay
{
	public static event Action RecordingStarted;
	public static event Action RecordingStopped;
	public static event Action<bool> ReadyForRecording;
	public static event Action WasClosed;

	public static bool IsRecordingSupported()
	{
		return false;
	}

	public static bool IsRecording()
	{
		return false;
	}

	public static void StartRecording()
	{
		Debug.Log("Everyplay: recording is not supported here");
	}

	public static void StopRecording()
	{
		Debug.Log("Everyplay: not recording");
	}

	public static void SetMetadata(Dictionary<string, object> data)
	{
		Debug.Log("Everyplay.SetMetadata " + data.Count + " values");
	}

	public static void ShowSharingModal()
	{
		Debug.Log("Everyplay: nothing recorded to share");
	}

	public static void Show()
	{
		Debug.Log("Everyplay.Show");
	}
}
