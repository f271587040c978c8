// Stand-in for the connector of the SpringCat.NET.Wave runtime (the network half), which is not in
// the repo. Written from its callers (the connectors): a TCP connection opened by a coroutine,
// frames read by a background thread (see Link.cs), and each frame handed on the main thread, in
// Update, to the dispatch function registered for its type id.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace SpringCat.NET.Wave
{
	public class Connector : MonoBehaviour
	{
		// The codes of Common.ErrorCode, which this library cannot see: SUCCESS and CLOSED_SOCKET.
		const short SUCCESS = 1;
		const short CLOSED_SOCKET = 10001;

		readonly Dictionary<uint, DispatchFunction> dispatchers = new Dictionary<uint, DispatchFunction>();
		readonly ConcurrentQueue<Frame> frames = new ConcurrentQueue<Frame>();
		TcpClient client;
		Link link;
		volatile bool open;

		public bool Connected { get { return open; } }

		public Link Link { get { return link; } }

		/// <summary>
		/// Opens the connection, waiting at most timeOut milliseconds, then calls onComplete once:
		/// (true, SUCCESS) when the link is up, (false, CLOSED_SOCKET) otherwise.
		/// </summary>
		public IEnumerator Connect(string ip, int port, int timeOut, Action<bool, short> onComplete)
		{
			Close();
			TcpClient c = new TcpClient();
			Task task;
			try { task = c.ConnectAsync(ip, port); }
			catch (Exception) { task = null; }
			Stopwatch watch = Stopwatch.StartNew();
			while (task != null && !task.IsCompleted && watch.ElapsedMilliseconds < timeOut) yield return null;
			if (task == null || task.Status != TaskStatus.RanToCompletion)
			{
				c.Close();
				onComplete(false, CLOSED_SOCKET);
				yield break;
			}
			c.NoDelay = true;
			client = c;
			link = new Link(c.GetStream());
			open = true;
			Link reading = link;
			new Thread(() => Read(reading)) { IsBackground = true }.Start();
			onComplete(true, SUCCESS);
		}

		void Read(Link reading)
		{
			uint typeId;
			byte[] body;
			while (reading.Receive(out typeId, out body)) frames.Enqueue(new Frame { link = reading, typeId = typeId, body = body });
			if (reading == link) open = false;
		}

		/// <summary>
		/// Replies that arrive after this are dropped.
		/// </summary>
		public void Close()
		{
			open = false;
			link = null;
			if (client != null) client.Close();
			client = null;
			Frame dropped;
			while (frames.TryDequeue(out dropped)) { }
		}

		/// <summary>
		/// Replaces the function for that type id.
		/// </summary>
		public void AddDispatcher(uint typeId, DispatchFunction function)
		{
			dispatchers[typeId] = function;
		}

		public void RemoveDispatcher(uint typeId)
		{
			dispatchers.Remove(typeId);
		}

		void Update()
		{
			Frame frame;
			while (frames.TryDequeue(out frame))
			{
				DispatchFunction function;
				if (frame.link == link && dispatchers.TryGetValue(frame.typeId, out function)) function(frame.link, new System.IO.MemoryStream(frame.body));
			}
		}

		void OnDestroy()
		{
			Close();
		}

		struct Frame
		{
			public Link link;
			public uint typeId;
			public byte[] body;
		}
	}
}
