// Stand-in for UnityEngine.MonoBehaviour: engine messages found by name (private ones too) and called
// by the frame loop, coroutines, Invoke, and SendMessage delivery; plus the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public partial class MonoBehaviour : Behaviour
	{
		internal bool awoken, isOn, started;

		public bool useGUILayout { get; set; } = true;

		public static void print(object message) { Debug.Log(message); }

		// the life cycle: Awake once the object is active, then OnEnable/OnDisable as it is switched
		internal void Sync()
		{
			if (destroyed) return;
			if (!awoken && go.live) { awoken = true; Call("Awake"); }
			bool want = !destroyed && enabled && go.live;
			if (want != isOn)
			{
				isOn = want;
				Call(want ? "OnEnable" : "OnDisable");
			}
			if (!go.live) EngineHost.StopRoutines(this, null);
		}

		internal void EnsureStarted()
		{
			if (started || !isOn) return;
			started = true;
			Call("Start");
		}

		// calls an engine message; a method that returns IEnumerator runs as a coroutine
		internal void Call(string message, params object[] args)
		{
			MethodInfo m = Messages.Find(GetType(), message, args.Length > 0);
			if (m != null) CallMethod(m, args.Length > 0 ? args[0] : null);
		}

		internal bool Receive(string message, object value)
		{
			MethodInfo m = Messages.Find(GetType(), message, value != null);
			if (m == null) return false;
			CallMethod(m, value);
			return true;
		}

		void CallMethod(MethodInfo m, object value)
		{
			object r;
			try { r = m.Invoke(this, Args(m, value)); }
			catch (TargetInvocationException e) { EngineHost.Report(e.InnerException); return; }
			catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidCastException) { EngineHost.Report(e); return; }
			if (r is IEnumerator routine) StartCoroutine(routine);
		}

		// the message's value, converted to the parameter's type if it is text or a number of another type
		static object[] Args(MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 0) return null;
			Type pt = ps[0].ParameterType;
			if (value == null) return new[] { pt.IsValueType ? Activator.CreateInstance(pt) : null };
			if (pt.IsInstanceOfType(value)) return new[] { value };
			return new[] { pt.IsEnum ? Enum.Parse(pt, value.ToString()) : Convert.ChangeType(value, pt, System.Globalization.CultureInfo.InvariantCulture) };
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, value != null);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object r;
			try { r = m.Invoke(this, Args(m, value)); }
			catch (TargetInvocationException e) { EngineHost.Report(e.InnerException); return null; }
			return Begin(r as IEnumerator, methodName);
		}

		Coroutine Begin(IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!go.live)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, methodName, routine);
			EngineHost.routines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(string methodName) { EngineHost.StopRoutines(this, methodName); }
		public void StopAllCoroutines() { EngineHost.StopRoutines(this, null); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineHost.invokes.Add(new Invocation { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke(string methodName) { EngineHost.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }
	}

	// engine messages by name: the most derived declaration, public or not; with a value, one taking
	// a parameter is preferred
	static class Messages
	{
		static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, bool withValue)
		{
			if (cache.TryGetValue((type, name, withValue), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo[] ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition).ToArray();
				found = ms.FirstOrDefault(m => m.GetParameters().Length == (withValue ? 1 : 0)) ?? ms.FirstOrDefault();
			}
			return cache[(type, name, withValue)] = found;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	// a running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and what it waits for
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly string method;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float resumeAt;
		internal int yieldFrame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, string method, IEnumerator routine)
		{
			this.owner = owner; this.method = method;
			stack.Push(routine);
		}

		internal bool Ready(EngineHost.Phase phase)
		{
			if (wait is WaitForFixedUpdate) return phase == EngineHost.Phase.Fixed;
			if (wait is WaitForEndOfFrame) return phase == EngineHost.Phase.EndOfFrame;
			if (phase != EngineHost.Phase.Update || Time.frameCount <= yieldFrame) return false;
			if (wait is WaitForSeconds) return Time.time >= resumeAt;
			if (wait is Coroutine c) return c.done;
			if (wait is WWW w) return w.isDone;
			if (wait is AsyncOperation a) return a.isDone;
			return true;
		}

		internal void Step()
		{
			while (stack.Count > 0)
			{
				IEnumerator e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { EngineHost.Report(ex); break; }
				if (done) return;	// the step stopped its own coroutine
				if (!more) { stack.Pop(); continue; }
				if (e.Current is IEnumerator nested) { stack.Push(nested); continue; }
				wait = e.Current;
				yieldFrame = Time.frameCount;
				if (wait is WaitForSeconds s) resumeAt = Time.time + s.seconds;
				return;
			}
			Stop();
		}

		internal void Stop()
		{
			done = true;
			stack.Clear();
			EngineHost.routines.Remove(this);
		}
	}

	sealed class Invocation
	{
		internal MonoBehaviour owner;
		internal string method;
		internal float at, rate;
	}
}
