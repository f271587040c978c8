// Stand-in for NGUI's EventDelegate: a list of callbacks that a widget runs (onClick, onChange, onFinished …).
// A one-shot entry is dropped after it has run once. An entry keeps its target and method name (as a
// prefab holds it), also one made from a component's method, so that it is copied with its prefab: the
// copy calls the method on the copy's target.
using System;
using System.Collections.Generic;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	readonly Callback callback;
	readonly UnityEngine.MonoBehaviour target;
	readonly string methodName;
	readonly bool oneShot;

	EventDelegate(Callback callback, bool oneShot)
	{
		this.callback = callback;
		this.oneShot = oneShot;
		target = callback.Target as UnityEngine.MonoBehaviour;
		if (target != null) methodName = callback.Method.Name;
	}
	public EventDelegate(UnityEngine.MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	public static void Add(List<EventDelegate> list, Callback callback) { Add(list, callback, false); }

	// the same callback is added only once
	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		EventDelegate found = list.Find(d => d.callback == callback);
		if (found != null) return found;
		EventDelegate d = new EventDelegate(callback, oneShot);
		list.Add(d);
		return d;
	}

	bool Same(EventDelegate other)
	{
		return other.callback == callback && ReferenceEquals(other.target, target) && other.methodName == methodName;
	}

	// runs each entry in order; an entry whose receiver has been destroyed is skipped, a one-shot one dropped
	internal static void Execute(List<EventDelegate> list)
	{
		for (int i = 0; i < list.Count; )
		{
			EventDelegate d = list[i];
			object receiver = d.callback != null ? d.callback.Target : d.target;
			if (!(receiver is UnityEngine.Object o) || o)
				(d.callback ?? (Callback)Delegate.CreateDelegate(typeof(Callback), d.target, d.methodName))();
			if (i >= list.Count) break;
			if (list[i] != d) continue;
			if (d.oneShot) { list.RemoveAt(i); continue; }
			++i;
		}
	}

	// a tween's onFinished list is run from a copy; what stays is put back behind what was added meanwhile
	internal static void Restore(List<EventDelegate> list, List<EventDelegate> kept)
	{
		foreach (EventDelegate d in kept)
			if (!list.Exists(e => e.Same(d))) list.Add(d);
	}
}
