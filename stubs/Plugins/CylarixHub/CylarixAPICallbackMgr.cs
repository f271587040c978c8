// Stand-in for the Cylarix hub SDK's callback manager: it holds the pushed listeners and hands each
// callback of the hub, in a later frame on the main thread, to the listener pushed last.
using System;
using System.Collections.Generic;
using MiniJSON;

public class CylarixAPICallbackMgr
{
	internal const long StatusOk = 1000;
	internal const long StatusFailed = -1;

	static readonly CylarixAPICallbackMgr instance = new CylarixAPICallbackMgr();
	readonly List<CylarixAPIInterface> listeners = new List<CylarixAPIInterface>();

	static CylarixAPICallbackMgr()
	{
		UnityEngine.EngineHost.OnReset += () => instance.listeners.Clear();
	}

	public static CylarixAPICallbackMgr Instance
	{
		get { return instance; }
	}

	public void PushListener(CylarixAPIInterface listener)
	{
		listeners.Add(listener);
	}

	// Queues callback(listener, message) with the message {"statusCode":status[,"result":result]}.
	internal void Send(Action<CylarixAPIInterface, string> callback, long status, object result = null)
	{
		var message = new Dictionary<string, object>();
		message["statusCode"] = status;
		if (result != null)
			message["result"] = result;
		string json = Json.Serialize(message);
		PluginCallbacks.Post(() =>
		{
			if (listeners.Count > 0)
				callback(listeners[listeners.Count - 1], json);
		});
	}
}
