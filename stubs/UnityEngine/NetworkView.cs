// Stand-in for Unity's legacy NetworkView and what travels with it (NetworkViewID, RPCMode, the RPC
// attribute, state synchronization, BitStream). An RPC is run on the receivers of this process only:
// the method of that name marked [RPC] on the components of the view's object, as Unity finds it.
// This process is its only peer (see Network), so an RPC to the others reaches no one.
using System;
using System.Collections.Generic;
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
		Unreliable = 2,
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RPC : Attribute
	{
	}

	public struct NetworkViewID
	{
		readonly int id;

		internal NetworkViewID(int id)
		{
			this.id = id;
		}

		public override string ToString()
		{
			return "ViewID " + id;
		}
	}

	public class NetworkView : Behaviour
	{
		public NetworkViewID viewID;
		public Component observed;
		public NetworkStateSynchronization stateSynchronization;

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			if (mode != RPCMode.Server || !Network.isServer)
				return;
			foreach (MonoBehaviour receiver in GetComponents<MonoBehaviour>())
			{
				MethodInfo method = receiver.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method == null || !method.IsDefined(typeof(RPC), true))
					continue;
				try { method.Invoke(receiver, args); }
				catch (TargetInvocationException e) { EngineHost.Report(e.InnerException); }
			}
		}
	}

	// What OnSerializeNetworkView reads or writes; it is only handed out with a peer to send to.
	public class BitStream
	{
		readonly List<object> values = new List<object>();
		int next;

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
