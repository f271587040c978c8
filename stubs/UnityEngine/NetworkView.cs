// Stand-in for Unity's legacy NetworkView and what travels with it (NetworkViewID, RPCMode, the RPC
// attribute, state synchronization, BitStream). An RPC runs on the method of that name marked [RPC] on
// the components of the view's object, as Unity finds it: here (RPCMode.Server on the server) or on the
// view with the same id in the other game (see Network), with its arguments (string, int, float, bool,
// NetworkViewID). A view id is its owner's (the server 0, the client 1) and a number, so the two games'
// ids stay apart. A view that observes a component and is this peer's own sends that component's
// OnSerializeNetworkView state to the other game, where the view with its id reads it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public enum RPCMode
	{
		Server = 0,
		Others = 1,
	}

	public enum NetworkStateSynchronization
	{
		Off = 0,
		Unreliable = 2,
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RPC : Attribute
	{
	}

	public struct NetworkViewID
	{
		internal readonly int owner;
		internal readonly int id;

		internal NetworkViewID(int owner, int id)
		{
			this.owner = owner;
			this.id = id;
		}

		public override string ToString()
		{
			return "ViewID " + owner + "/" + id;
		}
	}

	public class NetworkView : Behaviour
	{
		public NetworkViewID viewID;
		public Component observed;
		public NetworkStateSynchronization stateSynchronization;

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			if (mode == RPCMode.Server && Network.isServer)
			{
				Call(name, args);
				return;
			}
			if (!Network.connected)
				return;
			BinaryWriter message = Message(Network.Rpc);
			message.Write(name);
			message.Write(args.Length);
			foreach (object arg in args)
				Write(message, arg);
			Send(message);
		}

		void Call(string name, object[] args)
		{
			foreach (MonoBehaviour receiver in GetComponents<MonoBehaviour>())
			{
				MethodInfo method = receiver.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method == null || !method.IsDefined(typeof(RPC), true))
					continue;
				try { method.Invoke(receiver, args); }
				catch (TargetInvocationException e) { EngineHost.Report(e.InnerException); }
			}
		}

		// a message about this view: its kind, then the view's id
		BinaryWriter Message(byte kind)
		{
			BinaryWriter message = new BinaryWriter(new MemoryStream());
			message.Write(kind);
			message.Write(viewID.owner);
			message.Write(viewID.id);
			return message;
		}

		static void Send(BinaryWriter message)
		{
			Network.tunnel(((MemoryStream)message.BaseStream).ToArray());
		}

		// the active view with the id that a message names
		static NetworkView Find(BinaryReader message)
		{
			NetworkViewID id = new NetworkViewID(message.ReadInt32(), message.ReadInt32());
			foreach (NetworkView view in (NetworkView[])FindObjectsOfType(typeof(NetworkView)))
				if (view.viewID.Equals(id))
					return view;
			Debug.LogWarning("Network: no view with " + id);
			return null;
		}

		internal static void ReceiveRpc(BinaryReader message)
		{
			NetworkView view = Find(message);
			string name = message.ReadString();
			object[] args = new object[message.ReadInt32()];
			for (int i = 0; i < args.Length; i++)
				args[i] = Read(message);
			if (view != null)
				view.Call(name, args);
		}

		internal void SendState()
		{
			if (observed == null || stateSynchronization == NetworkStateSynchronization.Off || viewID.owner != Network.playerIndex)
				return;
			BitStream stream = new BitStream(true);
			NetworkMessageInfo info = new NetworkMessageInfo { timestamp = Network.time };
			Serialize(stream, info);
			if (stream.values.Count == 0)
				return;
			BinaryWriter message = Message(Network.State);
			message.Write(info.timestamp);
			message.Write(stream.values.Count);
			foreach (object value in stream.values)
				Write(message, value);
			Send(message);
		}

		internal static void ReceiveState(BinaryReader message)
		{
			NetworkView view = Find(message);
			NetworkMessageInfo info = new NetworkMessageInfo { timestamp = message.ReadDouble() };
			BitStream stream = new BitStream(false);
			for (int i = message.ReadInt32(); i > 0; i--)
				stream.values.Add(Read(message));
			if (view != null && view.observed != null)
				view.Serialize(stream, info);
		}

		void Serialize(BitStream stream, NetworkMessageInfo info)
		{
			MethodInfo method = observed.GetType().GetMethod("OnSerializeNetworkView", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { method?.Invoke(observed, new object[] { stream, info }); }
			catch (TargetInvocationException e) { EngineHost.Report(e.InnerException); }
		}

		// a value that travels: its type's letter, then the value
		static void Write(BinaryWriter w, object value)
		{
			switch (value)
			{
			case string s: w.Write('s'); w.Write(s); break;
			case int i: w.Write('i'); w.Write(i); break;
			case float f: w.Write('f'); w.Write(f); break;
			case bool b: w.Write('b'); w.Write(b); break;
			case NetworkViewID id: w.Write('n'); w.Write(id.owner); w.Write(id.id); break;
			case Vector3 v: w.Write('v'); w.Write(v.x); w.Write(v.y); w.Write(v.z); break;
			case Quaternion q: w.Write('q'); w.Write(q.x); w.Write(q.y); w.Write(q.z); w.Write(q.w); break;
			default: throw new ArgumentException("an RPC cannot send a " + value.GetType().Name);
			}
		}

		static object Read(BinaryReader r)
		{
			switch (r.ReadChar())
			{
			case 's': return r.ReadString();
			case 'i': return r.ReadInt32();
			case 'f': return r.ReadSingle();
			case 'b': return r.ReadBoolean();
			case 'n': return new NetworkViewID(r.ReadInt32(), r.ReadInt32());
			case 'v': return new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
			default: return new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
			}
		}
	}

	// What OnSerializeNetworkView reads or writes: the values in the order they are serialized.
	public class BitStream
	{
		internal readonly List<object> values = new List<object>();
		int next;

		internal BitStream(bool writing)
		{
			isWriting = writing;
		}

		public bool isWriting { get; private set; }

		public void Serialize(ref Vector3 value)
		{
			value = (Vector3)Pass(value);
		}

		public void Serialize(ref Quaternion value)
		{
			value = (Quaternion)Pass(value);
		}

		object Pass(object value)
		{
			if (isWriting)
			{
				values.Add(value);
				return value;
			}
			return values[next++];
		}
	}
}
