using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Grid of clan rows named by their place in the server's list ("0", "1", …, "10"): it keeps that
/// order, where a plain name sort would put "10" before "2".
/// </summary>
public class UIClanRankingGrid : UIGrid
{
	protected static int SortByName(Transform a, Transform b)
	{
		return int.Parse(a.name) - int.Parse(b.name);
	}

	protected override void Sort(List<Transform> list)
	{
		list.Sort(SortByName);
	}
}
