/*
 * Groups game_spot_event_list_info lists under Int16 keys and moves the grouping through a binary
 * stream as a UInt32 count followed by key and list pairs. Each list value is written in turn
 * through Internal.Serialize, so one call on this table emits every list it holds. Size, Serialize
 * and Deserialize follow the same count, key, value order. MergeFrom joins tables by key, with the
 * source winning.
 */
namespace tellalix.protocol
{
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

public class game_spot_event_table_info : IObjectBase
{
	////////////////////////////////////////////////////////////////
	//
	// Class construction
	//
	
	public game_spot_event_table_info()
	{
	}

	public game_spot_event_table_info(game_spot_event_table_info from)
	{
		// The copy holds the same list objects as the source, so adding events to a list through
		// either table affects both.
		MergeFrom(from);
	}
	
	
	////////////////////////////////////////////////////////////////
	//
	// Bonding facility
	//
	private static TypeInfo game_spot_event_table_infoTypeInfo_ = new TypeInfo(258428383u, 1, "tellalix.protocol.game_spot_event_table_info");
	
	public static TypeInfo StaticTypeInfo()
	{
		return game_spot_event_table_infoTypeInfo_;
	}
	
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	
	public IObjectBase NewInstance()
	{
		return new game_spot_event_table_info();
	}
	
	public IObjectBase Clone()
	{
		return new game_spot_event_table_info(this);
	}
	
	
	////////////////////////////////////////////////////////////////
	//
	// Methods
	//
	
	public void Clear()
	{
		infoTable_.Clear();
	}
	
	public bool Initialized()
	{
		return true;
	}
	
	public int Size()
	{
		int size = 0;

		size += 4;
		
		// Two bytes per Int16 key; for example, one key whose list measures 10 bytes gives 4 + 2 +
		// 10 = 16.
		size += infoTable_.Count * 2;
		
		foreach (KeyValuePair<Int16, game_spot_event_list_info> i in infoTable_)
		{
			size += Internal.Size(i.Value);
		}
		
		return size;
	}
	
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((game_spot_event_table_info)from);
	}

	public void CopyFrom(game_spot_event_table_info from)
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
		MergeFrom((game_spot_event_table_info)from);
	}

	public void MergeFrom(game_spot_event_table_info from)
	{
		if (from == this)
		{
			return;
		}

		foreach (KeyValuePair<Int16, game_spot_event_list_info> i in from.GetInfoTable())
		{
			// A source key already present here replaces the local list outright; the two lists
			// are not appended to each other, unlike game_spot_event_list_info.MergeFrom.
			SetInfoTable(i.Key, i.Value);
		}
		
	}
	
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);

		{
			UInt32 tmp_size = (UInt32)infoTable_.Count;

			if (!Internal.Serialize(writer, tmp_size))
			{
				return false;
			}
			
			foreach (KeyValuePair<Int16, game_spot_event_list_info> i in infoTable_)
			{
				if (!Internal.Serialize(writer, i.Key))
				{
					return false;
				}

				if (!Internal.Serialize(writer, i.Value))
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
			
			for (UInt32 i = 0; i < tmp_size; ++i)
			{
				Int16 tmp_key;
				
				// A new list per pair keeps each key's records separate.
				game_spot_event_list_info tmp_value = new game_spot_event_list_info();
					
				if (!Internal.Deserialize(reader, out tmp_key))
				{
					return false;
				}

				if (!Internal.Deserialize(reader, tmp_value))
				{
					return false;
				}

				// Entries are added to whatever the table already holds; if a later read fails,
				// earlier entries stay.
				SetInfoTable(tmp_key, tmp_value);
			}
		}
		return true;
	}
	
	
	////////////////////////////////////////////////////////////////
	//
	// Field accessors
	//
	
	private Dictionary<Int16, game_spot_event_list_info> infoTable_ = new Dictionary<Int16, game_spot_event_list_info>();
	
	public Dictionary<Int16, game_spot_event_list_info> GetInfoTable()
	{
		return infoTable_;
	}

	public bool GetInfoTable(Int16 key, out game_spot_event_list_info value)
	{
		return infoTable_.TryGetValue(key, out value);
	}

	public void SetInfoTable(Int16 key, game_spot_event_list_info value)
	{
		infoTable_[key] = value;
	}
	
}

}
