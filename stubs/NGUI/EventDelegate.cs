// Stand-in for NGUI's EventDelegate: a list of callbacks that a widget runs (onClick, onChange, onFinished …).
// A one-shot entry is dropped after it has run once. As NGUI's, an entry keeps its receiver and method, so the
// copy of a prefab's widget calls the copy of the receiver.
using System;
using System.Collections.Generic;
using System.Reflection;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	Callback cached;
	UnityEngine.Object target;
	object closure;
	MethodInfo method;
	bool oneShot;

	EventDelegate(Callback callback, bool oneShot)
	{
		cached = callback;
		target = callback.Target as UnityEngine.Object;
		closure = target == null ? callback.Target : null;
		method = callback.Method;
		this.oneShot = oneShot;
	}

	Callback callback { get { return cached ?? (cached = (Callback)Delegate.CreateDelegate(typeof(Callback), (object)target ?? closure, method)); } }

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

	// runs each entry in order; an entry whose receiver has been destroyed is skipped, a one-shot one dropped
	internal static void Execute(List<EventDelegate> list)
	{
		for (int i = 0; i < list.Count; )
		{
			EventDelegate d = list[i];
			if (!(d.callback.Target is UnityEngine.Object o) || o) d.callback();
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
			if (!list.Exists(e => e.callback == d.callback)) list.Add(d);
	}
}
