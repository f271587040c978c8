/*
 * Grid that orders its children by name read as integers, highest first; for example, rows named
 * 3, 10 and 7 are laid out 10, 7, 3.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class UILeagueHistoryGrid : UIGrid
{

    protected static int SortByName(Transform a, Transform b)
    {
        if (a.name == null)
            return -1;
        if (b.name == null)
            return 1;
        // Every child name must parse as an integer, or int.Parse throws.
        return int.Parse(b.name) - int.Parse(a.name);
    }

    protected override void Sort(List<Transform> list)
    {
        // Sort the list using the desired sorting logic
        list.Sort(SortByName);
    }
}
