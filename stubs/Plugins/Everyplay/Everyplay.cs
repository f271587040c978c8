// Stand-in for the Everyplay video capture SDK's Unity class: recording is supported, and a
// recording is a state with a log line (no video is kept): StartRecording and StopRecording raise
// RecordingStarted and RecordingStopped in a later frame, the sharing modal and the video page are a
// log line each, and the sharing modal closes at once (WasClosed). ReadyForRecording is declared for
// the game's handler; the device is always ready, so nothing raises it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Everyplay
{
	public static event Action RecordingStarted;
	public static event Action RecordingStopped;
	public static event Action<bool> ReadyForRecording;
	public static event Action WasClosed;

	static bool recording;

	static Everyplay()
	{
		EngineHost.OnReset += () => recording = false;
	}

	public static bool IsRecordingSupported()
	{
		return true;
	}

	public static bool IsRecording()
	{
		return recording;
	}

	public static void StartRecording()
	{
		if (recording) return;
		recording = true;
		Debug.Log("Everyplay: recording");
		PluginCallbacks.Post(() => RecordingStarted?.Invoke());
	}

	public static void StopRecording()
	{
		if (!recording) return;
		recording = false;
		Debug.Log("Everyplay: recording stopped");
		PluginCallbacks.Post(() => RecordingStopped?.Invoke());
	}

	public static void SetMetadata(Dictionary<string, object> data)
	{
		Debug.Log("Everyplay: metadata " + string.Join(", ", data.Keys));
	}

	public static void ShowSharingModal()
	{
		Debug.Log("Everyplay: sharing the last recording");
		PluginCallbacks.Post(() => WasClosed?.Invoke());
	}

	public static void Show()
	{
		Debug.Log("Everyplay: the video page");
	}
}
