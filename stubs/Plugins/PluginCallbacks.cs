// Stand-in for the way a native plugin reaches the game (UnitySendMessage): a callback that a plugin
// stand-in posts is run on Unity's main thread in a later frame, by a small hidden MonoBehaviour,
// never inside the call that posted it. EngineHost.Reset drops what is still pending.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class PluginCallbacks : MonoBehaviour
{
	static readonly Queue<KeyValuePair<int, Action>> pending = new Queue<KeyValuePair<int, Action>>();
	static PluginCallbacks pump;

	static PluginCallbacks()
	{
		EngineHost.OnReset += () => { lock (pending) pending.Clear(); };
	}

	internal static void Post(Action callback)
	{
		lock (pending)
		{
			if (!pump)
			{
				GameObject go = new GameObject("PluginCallbacks");
				DontDestroyOnLoad(go);
				pump = go.AddComponent<PluginCallbacks>();
			}
			pending.Enqueue(new KeyValuePair<int, Action>(Time.frameCount, callback));
		}
	}

	void Update()
	{
		while (true)
		{
			Action callback;
			lock (pending)
			{
				if (pending.Count == 0 || pending.Peek().Key >= Time.frameCount)
					return;
				callback = pending.Dequeue().Value;
			}
			callback();
		}
	}
}
