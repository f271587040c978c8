/*
 * Sorts timeline rows in ascending order by the number in each row's name, dividing values above
 * Int32.MaxValue by 1000 before comparing; for example, 1500000000000 becomes 1500000000.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIClanTimeLineTable : UITable {
	
	protected static int SortByName( Transform a, Transform b )
	{
		if( null == a.name )
		{
			return -1;
		}
		
		if( null == b.name )
		{
			return 1;
		}
		
		long 	aTime = long.Parse(a.name);
		long	bTime = long.Parse(b.name);
		
		if( Int32.MaxValue < aTime )
		{
			aTime = aTime/1000;
		}
		
		if( Int32.MaxValue < bTime )
		{
			bTime = bTime/1000;
		}
		
		return ((int)aTime) - ((int)bTime);
	}
	
	protected override void Sort(List<Transform> list) 
	{
		list.Sort( SortByName );
	}
}
