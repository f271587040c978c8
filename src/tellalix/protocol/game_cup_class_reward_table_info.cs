/*
 * Holds a table from Int16 keys to game_cup_reward_info objects and moves it to and from a binary
 * stream through the IObjectBase contract. Serialize writes a UInt32 entry count followed by key
 * and value pairs. Deserialize reads the same layout back, and Size predicts the byte count from
 * the same parts. Copies, merges and clones all pass through MergeFrom, which puts the source's
 * value objects into this table by reference.
 */
namespace tellalix.protocol
{
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

public class game_cup_class_reward_table_info : IObjectBase
{
	////////////////////////////////////////////////////////////////
	//
	// Class construction
	//
	
	public game_cup_class_reward_table_info()
	{
	}

	public game_cup_class_reward_table_info(game_cup_class_reward_table_info from)
	{
		// The new instance shares each game_cup_reward_info value with the source rather than
		// holding its own copies.
		MergeFrom(from);
	}
	
	
	////////////////////////////////////////////////////////////////
	//
	// Bonding facility
	//
	private static TypeInfo game_cup_class_reward_table_infoTypeInfo_ = new TypeInfo(265434127u, 1, "tellalix.protocol.game_cup_class_reward_table_info");
	
	public static TypeInfo StaticTypeInfo()
	{
		return game_cup_class_reward_table_infoTypeInfo_;
	}
	
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	
	public IObjectBase NewInstance()
	{
		return new game_cup_class_reward_table_info();
	}
	
	public IObjectBase Clone()
	{
		return new game_cup_class_reward_table_info(this);
	}
	
	
	////////////////////////////////////////////////////////////////
	//
	// Methods
	//
	
	public void Clear()
	{
		classItemTable_.Clear();
	}
	
	public bool Initialized()
	{
		return true;
	}
	
	public int Size()
	{
		int size = 0;

		// Four bytes for the UInt32 count, then two per Int16 key; for example, three entries
		// whose values measure 10 bytes each give 4 + 6 + 30 = 40.
		size += 4;
		
		size += classItemTable_.Count * 2;
		
		foreach (KeyValuePair<Int16, game_cup_reward_info> i in classItemTable_)
		{
			size += Internal.Size(i.Value);
		}
		
		return size;
	}
	
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((game_cup_class_reward_table_info)from);
	}

	public void CopyFrom(game_cup_class_reward_table_info from)
	{
		if (from == this)
		{
			return;
		}
		
		// The self check above matters here: without it, copying an object onto itself would clear
		// the very table it then reads, leaving it empty.
		Clear();

		MergeFrom(from);
	}
	
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((game_cup_class_reward_table_info)from);
	}

	public void MergeFrom(game_cup_class_reward_table_info from)
	{
		if (from == this)
		{
			return;
		}

		foreach (KeyValuePair<Int16, game_cup_reward_info> i in from.GetClassItemTable())
		{
			// An existing key is overwritten by the source's value, so a merge is a union in which
			// the source wins on duplicate keys.
			SetClassItemTable(i.Key, i.Value);
		}
		
	}
	
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);

		{
			UInt32 tmp_size = (UInt32)classItemTable_.Count;

			if (!Internal.Serialize(writer, tmp_size))
			{
				return false;
			}
			
			foreach (KeyValuePair<Int16, game_cup_reward_info> i in classItemTable_)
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
			
			// Entries are added to whatever the table already holds, since nothing clears it
			// first; if a read fails, entries stored before it remain.
			for (UInt32 i = 0; i < tmp_size; ++i)
			{
				Int16 tmp_key;
				
				game_cup_reward_info tmp_value = new game_cup_reward_info();
					
				if (!Internal.Deserialize(reader, out tmp_key))
				{
					return false;
				}

				if (!Internal.Deserialize(reader, tmp_value))
				{
					return false;
				}

				SetClassItemTable(tmp_key, tmp_value);
			}
		}
		return true;
	}
	
	
	////////////////////////////////////////////////////////////////
	//
	// Field accessors
	//
	
	private Dictionary<Int16, game_cup_reward_info> classItemTable_ = new Dictionary<Int16, game_cup_reward_info>();
	
	public Dictionary<Int16, game_cup_reward_info> GetClassItemTable()
	{
		return classItemTable_;
	}

	public bool GetClassItemTable(Int16 key, out game_cup_reward_info value)
	{
		return classItemTable_.TryGetValue(key, out value);
	}

	public void SetClassItemTable(Int16 key, game_cup_reward_info value)
	{
		classItemTable_[key] = value;
	}
	
}

}
