/*
 * Keeps an ordered array of game_spot_event_info records and writes it as a UInt32 count followed
 * by each record in index order. Unlike the dictionary-based classes beside it, Deserialize
 * replaces the whole array rather than adding to it, while MergeFrom appends the source's records
 * after the current ones. AddInfoList builds a new array one slot longer on every call.
 */
namespace tellalix.protocol
{
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

public class game_spot_event_list_info : IObjectBase
{
	////////////////////////////////////////////////////////////////
	//
	// Class construction
	//
	
	public game_spot_event_list_info()
	{
	}

	public game_spot_event_list_info(game_spot_event_list_info from)
	{
		MergeFrom(from);
	}
	
	
	////////////////////////////////////////////////////////////////
	//
	// Bonding facility
	//
	private static TypeInfo game_spot_event_list_infoTypeInfo_ = new TypeInfo(39510319u, 1, "tellalix.protocol.game_spot_event_list_info");
	
	public static TypeInfo StaticTypeInfo()
	{
		return game_spot_event_list_infoTypeInfo_;
	}
	
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	
	public IObjectBase NewInstance()
	{
		return new game_spot_event_list_info();
	}
	
	public IObjectBase Clone()
	{
		return new game_spot_event_list_info(this);
	}
	
	
	////////////////////////////////////////////////////////////////
	//
	// Methods
	//
	
	public void Clear()
	{
		// Array.Resize to zero installs a new empty array; an array handed out earlier by
		// GetInfoList keeps its records.
		Array.Resize<game_spot_event_info>(ref infoList_, 0);
	}
	
	public bool Initialized()
	{
		return true;
	}
	
	public int Size()
	{
		int size = 0;

		size += 4;
		
		foreach (game_spot_event_info i in infoList_)
		{
			size += Internal.Size(i);
		}
		
		return size;
	}
	
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((game_spot_event_list_info)from);
	}

	public void CopyFrom(game_spot_event_list_info from)
	{
		if (from == this)
		{
			return;
		}
		
		Clear();

		MergeFrom(from);
	}
	
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((game_spot_event_list_info)from);
	}

	public void MergeFrom(game_spot_event_list_info from)
	{
		if (from == this)
		{
			return;
		}

		// Appends rather than replaces: with 2 records here and 3 in the source, the array grows
		// to 5 and the source's records fill slots 2 to 4, as the same objects, not copies.
		int pos = infoList_.Length;
		
		Array.Resize<game_spot_event_info>(ref infoList_, pos + from.infoList_.Length);
		
		Array.Copy(from.infoList_, 0, infoList_, pos, from.infoList_.Length);
	}
	
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);

		{
			UInt32 tmp_size = (UInt32)infoList_.Length;

			if (!Internal.Serialize(writer, tmp_size))
			{
				return false;
			}
			
			for (UInt32 i = 0; i < tmp_size; ++i)
			{
				if (!Internal.Serialize(writer, infoList_[i]))
				{
					return false;
				}
			}
		}
		return true;
	}
	
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);

		{
			UInt32 tmp_size = 0;

			if (!Internal.Deserialize(reader, out tmp_size))
			{
				return false;
			}
			
			// Records collect in a list and replace infoList_ only at the end, so whatever the
			// array held before is discarded rather than extended.
			List<game_spot_event_info> tmp_list = new List<game_spot_event_info>();
			
			for (UInt32 i = 0; i < tmp_size; ++i)
			{
				game_spot_event_info tmp_value = new game_spot_event_info();
					
				if (!Internal.Deserialize(reader, tmp_value))
				{
					// On a failed read the records decoded so far still replace the array; the one
					// that failed is not included.
					infoList_ = tmp_list.ToArray();
					return false;
				}

				tmp_list.Add(tmp_value);
			}
			
			infoList_ = tmp_list.ToArray();
		}
		return true;
	}
	
	
	////////////////////////////////////////////////////////////////
	//
	// Field accessors
	//
	
	private game_spot_event_info[] infoList_ = new game_spot_event_info[0];
	
	public game_spot_event_info[] GetInfoList() 
	{
		return infoList_;
	}

	public game_spot_event_info GetInfoList(int index) 
	{
		return infoList_[index];
	}

	public void SetInfoList(game_spot_event_info[] infoList)
	{
		// Stores the caller's array itself, so later changes the caller makes to it show up here.
		infoList_ = infoList;
	}

	public void AddInfoList(game_spot_event_info infoList)
	{
		Array.Resize<game_spot_event_info>(ref infoList_, infoList_.Length + 1);
		infoList_[infoList_.Length - 1] = infoList;
	}

	public void RemoveInfoList(game_spot_event_info infoList)
	{
		int pos = 0;
		for (; pos < infoList_.Length; ++pos)
		{
			// Compares by reference, since game_spot_event_info defines no equality of its own,
			// and stops at the first match.
			if (infoList_[pos] == infoList)
			{
				break;
			}
		}

		if (pos == infoList_.Length)
		{
			return;
		}
		
		// Shift everything after the match one slot left, then drop the last slot: removing B from
		// [A, B, C] gives [A, C].
		for (; pos < infoList_.Length - 1; ++pos)
		{
			infoList_[pos] = infoList_[pos + 1];
		}

		Array.Resize<game_spot_event_info>(ref infoList_, infoList_.Length - 1);
	}
	
}

}
