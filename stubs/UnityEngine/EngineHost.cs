// Not a Unity API: the host side of the engine stand-in. The start program and the tests register the
// scenes that the code loads by name and drive the frame loop; Unity would do this itself.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal enum Phase { Fixed, Update, EndOfFrame }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<float, Action>> timed = new List<KeyValuePair<float, Action>>();
		internal static bool building;
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Action<GameObject>> prefabs = new Dictionary<string, Action<GameObject>>();
		static readonly List<string> levels = new List<string>();
		static readonly Queue<Action> loads = new Queue<Action>();
		internal static event Action OnReset;

		/// <summary>Set by Application.Quit: the host loop should stop.</summary>
		public static bool quitRequested { get; internal set; }
		/// <summary>Exceptions thrown by game code inside engine calls (Unity logs them and goes on); they are logged too.</summary>
		public static readonly List<Exception> exceptions = new List<Exception>();

		/// <summary>What Application.LoadLevel(name) builds: the scene's objects and components. The name "*" builds any scene not registered by its own name.</summary>
		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
			if (name != "*") LevelIndex(name);
		}

		/// <summary>What a prefab that Resources.Load makes blank at that path carries (build gets the prefab's root).</summary>
		public static void RegisterPrefab(string path, Action<GameObject> build) { prefabs[path] = build; }

		/// <summary>A prefab (an asset out of the scene, as Resources.Load gives) that a scene part's inspector field points at.</summary>
		public static GameObject NewPrefab(string name) { return new GameObject(name) { isPrefab = true }; }

		/// <summary>Runs one frame: FixedUpdate steps, Update, Invokes, coroutines, LateUpdate, level loads, destroys, end of frame.</summary>
		public static void RunFrame()
		{
			Time.BeginFrame();
			StartPending();
			while (Time.NextFixedStep())
			{
				StartPending();
				foreach (MonoBehaviour b in behaviours.ToArray()) if (b.isOn && b.started) b.Call("FixedUpdate");
				Rigidbody.StepAll(Time.fixedDeltaTime);
				Resume(Phase.Fixed);
			}
			StartPending();
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.isOn && b.started) b.Call("Update");
			RunInvokes();
			Resume(Phase.Update);
			StartPending();
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.isOn && b.started) b.Call("LateUpdate");
			while (loads.Count > 0) loads.Dequeue()();
			Reap();
			Resume(Phase.EndOfFrame);
			Reap();
		}

		/// <summary>Runs frames (1 ms apart) until the condition holds or the real-time limit passes; returns the condition.</summary>
		public static bool RunUntil(Func<bool> condition, float timeoutSeconds)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (!condition())
			{
				if (clock.Elapsed.TotalSeconds > timeoutSeconds) return false;
				RunFrame();
				Thread.Sleep(1);
			}
			return true;
		}

		/// <summary>Sends OnApplicationPause(paused) to every active behaviour, as a phone does when the app goes to the background and back.</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.go.live) b.Call("OnApplicationPause", paused);
		}

		/// <summary>Drops every object, scene, coroutine, pending call and cached asset or setting (no messages are sent).</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); timed.Clear(); doomed.Clear();
			scenes.Clear(); prefabs.Clear(); levels.Clear(); loads.Clear(); exceptions.Clear();
			building = false; quitRequested = false;
			OnReset?.Invoke();
		}

		internal static void Report(Exception e)
		{
			exceptions.Add(e);
			Debug.LogException(e);
		}

		static void StartPending()
		{
			foreach (MonoBehaviour b in behaviours.ToArray()) if (!b.started && b.isOn) b.EnsureStarted();
		}

		static void Resume(Phase phase)
		{
			foreach (Coroutine c in routines.ToArray())
				if (!c.done && c.Ready(phase))
				{
					if (!c.owner.destroyed && c.owner.go.live) c.Step();
					else c.Stop();
				}
		}

		/// <summary>Runs the action at that time (the frame's Invoke step): an animation clip's event.</summary>
		internal static void At(float time, Action action) { timed.Add(new KeyValuePair<float, Action>(time, action)); }

		static void RunInvokes()
		{
			foreach (KeyValuePair<float, Action> t in timed.ToArray())
				if (Time.time >= t.Key && timed.Remove(t)) t.Value();
			foreach (Invocation i in invokes.ToArray())
			{
				if (Time.time < i.at || !invokes.Contains(i)) continue;
				if (i.rate < 0f) invokes.Remove(i);
				else i.at = Math.Max(i.at + i.rate, Time.time);
				i.owner.Receive(i.method, null);
			}
		}

		internal static void StopRoutines(MonoBehaviour owner, string method)
		{
			foreach (Coroutine c in routines.ToArray())
				if (ReferenceEquals(c.owner, owner) && (method == null || c.method == method)) c.Stop();
		}

		internal static void QueueDestroy(Object obj, float at) { doomed.Add(new KeyValuePair<Object, float>(obj, at)); }

		static void Reap()
		{
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (d.Value <= Time.time)
				{
					doomed.Remove(d);
					DestroyNow(d.Key);
				}
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject g)
			{
				Kill(g);
				g.transform.SetParentRaw(null);
			}
			else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
			else if (o is Component c)
			{
				Kill(c);
				c.go.components.Remove(c);
				c.go.removed.Add(c.GetType());
			}
			else o.destroyed = true;
		}

		static void Kill(GameObject g)
		{
			foreach (Transform ch in g.transform.children.ToArray()) Kill(ch.go);
			foreach (Component c in g.components.ToArray()) Kill(c);
			g.destroyed = true;
			objects.Remove(g);
		}

		static void Kill(Component c)
		{
			if (c is MonoBehaviour m)
			{
				if (m.isOn) { m.isOn = false; m.Call("OnDisable"); }
				if (m.awoken) m.Call("OnDestroy");
				StopRoutines(m, null);
				invokes.RemoveAll(i => ReferenceEquals(i.owner, m));
				behaviours.Remove(m);
			}
			c.destroyed = true;
		}

		internal static int LevelIndex(string name)
		{
			if (!levels.Contains(name)) levels.Add(name);
			return levels.IndexOf(name);
		}
		internal static string LevelName(int index) { return index < levels.Count ? levels[index] : index.ToString(); }

		// Application.LoadLevel*: at the end of the frame, drops what is not kept (unless additive), builds
		// the registered scene (an unknown name is an empty scene), wakes it, then sends OnLevelWasLoaded
		internal static void RequestLoad(string name, bool additive, AsyncOperation op)
		{
			loads.Enqueue(() =>
			{
				if (!additive)
					foreach (GameObject g in objects.ToArray())
						if (!g.destroyed && g.transform.parent == null && !g.isPrefab && !g.GetComponentsInChildren<Transform>(true).Any(t => t.go.keepOnLoad))
							DestroyNow(g);
				int index = LevelIndex(name);
				Application.loadedLevelName = name;
				Application.loadedLevel = index;
				building = true;
				try { if (scenes.TryGetValue(name, out Action build) || scenes.TryGetValue("*", out build)) build(); }
				catch (Exception e) { Report(e); }
				finally { building = false; }
				foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) g.Sync();
				foreach (MonoBehaviour b in behaviours.ToArray()) if (b.go.live) b.Call("OnLevelWasLoaded", index);
				if (op != null) op.done = true;
			});
		}
	}
}
