// Stand-in for NGUI's NGUITools: acting on the hierarchy (children, activation, destruction, components),
// plus the widget bounds that NGUI's NGUIMath works out.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	// NGUI's compatibility mode: switching on an object whose children are all off switches them on too
	public static void SetActive(GameObject go, bool state)
	{
		if (!go) return;
		if (state) Activate(go.transform);
		else go.SetActive(false);
	}

	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		foreach (Transform c in t) if (c.gameObject.activeSelf) return;
		foreach (Transform c in t) Activate(c);
	}

	// a new blank object under parent, at its origin and on its layer
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		Place(go, parent);
		return go;
	}

	// a copy of prefab under parent, at its origin and on its layer
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		Place(go, parent);
		return go;
	}

	static void Place(GameObject go, GameObject parent)
	{
		if (parent == null) return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	// a widget on a new child named after its type, 100 x 100, drawn above the widgets already there
	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) depth = Mathf.Max(depth, w.depth);
		GameObject child = AddChild(go);
		string type = typeof(T).Name;
		child.name = type.StartsWith("UI") ? type.Substring(2) : type;
		T widget = child.AddComponent<T>();
		widget.depth = depth + 1;
		return widget;
	}

	// a box collider as big as the object's widgets
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		BoxCollider box = Hit(go) as BoxCollider;
		if (box == null)
		{
			Object.DestroyImmediate(Hit(go));
			box = go.AddComponent<BoxCollider>();
		}
		Vector3 min, max;
		Bounds(go.transform, out min, out max);
		box.size = new Vector3(max.x - min.x, max.y - min.y, 0f);
		return box;
	}

	public static T AddMissingComponent<T>(this GameObject go) where T : Component
	{
		T[] have = go.GetComponents<T>();
		return have.Length > 0 ? have[0] : go.AddComponent<T>();
	}

	// taken out of the hierarchy now, destroyed at the end of the frame
	public static void Destroy(Object obj)
	{
		if (!obj) return;
		if (obj is GameObject go) go.transform.parent = null;
		Object.Destroy(obj);
	}

	// the enabled ones on active objects
	public static T[] FindActive<T>() where T : Component { return (T[])Object.FindObjectsOfType(typeof(T)); }

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T[] c = t.GetComponents<T>();
			if (c.Length > 0) return c[0];
		}
		return null;
	}

	// what a touch hits: the object's collider (a blank box where the missing prefab had one)
	internal static Collider Hit(GameObject go)
	{
		Collider[] c = go.GetComponents<Collider>();
		return c.Length > 0 ? c[0] : go.AddComponent<BoxCollider>();
	}

	internal static List<Transform> ActiveChildren(Transform t)
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform c in t) if (c.gameObject.activeSelf) list.Add(c);
		return list;
	}

	// the corners of the active widgets at and below root, in root's space (all zero if there are none)
	internal static void Bounds(Transform root, out Vector3 min, out Vector3 max)
	{
		min = max = Vector3.zero;
		bool any = false;
		foreach (UIWidget w in root.GetComponentsInChildren<UIWidget>())
		{
			Vector4 d = w.drawingDimensions;
			for (int i = 0; i < 4; i++)
			{
				Vector3 p = root.InverseTransformPoint(w.transform.TransformPoint(new Vector3(i < 2 ? d.x : d.z, i % 2 == 0 ? d.y : d.w, 0f)));
				if (!any) { min = max = p; any = true; }
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), 0f);
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), 0f);
			}
		}
	}
}
