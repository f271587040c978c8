// Stand-in for NGUI's layout and scrolling: UIGrid and UITable (order and place their children), UIScrollView,
// UICenterOnChild and UIDragScrollView. The cell sizes and clip regions of the missing prefabs are NGUI's defaults.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	const float cell = 200f;

	public bool sorted;
	public bool repositionNow;

	void Start() { Reposition(); }
	void LateUpdate() { if (repositionNow) { repositionNow = false; Reposition(); } }

	// by name; a subclass sorts its own way (the prefab chose its custom sorting)
	protected virtual void Sort(List<Transform> list) { list.Sort((a, b) => string.Compare(a.name, b.name)); }

	// the active children, sorted if asked, side by side one cell apart
	public void Reposition()
	{
		List<Transform> list = NGUITools.ActiveChildren(transform);
		if (sorted || GetType() != typeof(UIGrid)) Sort(list);
		for (int i = 0; i < list.Count; i++) list[i].localPosition = new Vector3(cell * i, 0f, list[i].localPosition.z);
	}
}

public class UITable : MonoBehaviour
{
	readonly List<Transform> rows = new List<Transform>();

	public bool repositionNow;

	void Start() { Reposition(); }
	void LateUpdate() { if (repositionNow) { repositionNow = false; Reposition(); } }

	// a subclass sorts its own way (the prefab chose its custom sorting)
	protected virtual void Sort(List<Transform> list) { list.Sort((a, b) => string.Compare(a.name, b.name)); }

	// the active children when first asked (or at the last Reposition); destroying one leaves it listed
	public List<Transform> children
	{
		get
		{
			if (rows.Count == 0)
			{
				rows.AddRange(NGUITools.ActiveChildren(transform));
				if (GetType() != typeof(UITable)) Sort(rows);
			}
			return rows;
		}
	}

	// the children one under the other, each as high as its widgets
	public void Reposition()
	{
		rows.Clear();
		float y = 0f;
		foreach (Transform t in children)
		{
			Vector3 min, max;
			NGUITools.Bounds(t, out min, out max);
			t.localPosition = new Vector3(t.localPosition.x, y - max.y, t.localPosition.z);
			y -= max.y - min.y;
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	UIProgressBar vBar;

	UIPanel panel { get { return GetComponent<UIPanel>(); } }

	// the scroll bar of the missing prefab: a blank one beside the view
	public UIProgressBar verticalScrollBar
	{
		get { if (vBar == null) vBar = NGUITools.AddChild(gameObject).AddComponent<UIProgressBar>(); return vBar; }
		set { vBar = value; }
	}

	// the content is taller than the clip region (the screen without one)
	public bool shouldMoveVertically
	{
		get
		{
			Vector3 min, max;
			NGUITools.Bounds(transform, out min, out max);
			float h = panel.baseClipRegion.w > 0f ? panel.baseClipRegion.w : Screen.height;
			return Math.Round(max.y - min.y - h) > 0;
		}
	}

	// undoes every scroll: the content is back where it was laid out
	public void ResetPosition()
	{
		UIPanel p = panel;
		transform.localPosition += p.clipOffset;
		p.clipOffset = Vector3.zero;
	}
}

public class UICenterOnChild : MonoBehaviour
{
	// scrolls the view above so that target sits in the middle of its clip region
	public void CenterOn(Transform target)
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (sv == null || target == null) return;
		UIPanel p = sv.GetComponent<UIPanel>();
		Transform pt = sv.transform;
		Vector3 offset = pt.InverseTransformPoint(target.position);
		offset.x -= p.baseClipRegion.x + p.clipOffset.x;
		offset.y -= p.baseClipRegion.y + p.clipOffset.y;
		offset.z = 0f;
		pt.localPosition -= offset;
		p.clipOffset += offset;
	}
}

// lets a drag on this object scroll the view above it: there is no drag here
public class UIDragScrollView : MonoBehaviour { }
