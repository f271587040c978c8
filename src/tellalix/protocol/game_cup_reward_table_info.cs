/*
 * Forms the outer level of a nesting: Int16 keys map to game_cup_class_reward_table_info, whose
 * values are game_cup_reward_info, whose values are game_item_info. Serialization writes a UInt32
 * count and key-value pairs, with each value written through Internal.Serialize, so the nested
 * tree lands in one stream and Deserialize rebuilds it level by level. Merges and copies keep
 * references to the source's inner tables.
 */
namespace tellalix.protocol
{
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

public class game_cup_reward_table_info : IObjectBase
{
	////////////////////////////////////////////////////////////////
	//
	// Class construction
	//
	
	public game_cup_reward_table_info()
	{
	}

	public game_cup_reward_table_info(game_cup_reward_table_info from)
	{
		// Only the outer dictionary is new; every inner class table is the same object the source
		// holds, so editing one through the clone alters the source too.
		MergeFrom(from);
	}
	
	
	////////////////////////////////////////////////////////////////
	//
	// Bonding facility
	//
	private static TypeInfo game_cup_reward_table_infoTypeInfo_ = new TypeInfo(113908975u, 1, "tellalix.protocol.game_cup_reward_table_info");
	
	public static TypeInfo StaticTypeInfo()
	{
		return game_cup_reward_table_infoTypeInfo_;
	}
	
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	
	public IObjectBase NewInstance()
	{
		return new game_cup_reward_table_info();
	}
	
	public IObjectBase Clone()
	{
		return new game_cup_reward_table_info(this);
	}
	
	
	////////////////////////////////////////////////////////////////
	//
	// Methods
	//
	
	public void Clear()
	{
		rewardItemTable_.Clear();
	}
	
	public bool Initialized()
	{
		return true;
	}
	
	public int Size()
	{
		int size = 0;

		size += 4;
		
		// Two bytes per Int16 key, and the nested tables add their own sizes below; for example,
		// one key whose inner table measures 40 bytes gives 4 + 2 + 40 = 46.
		size += rewardItemTable_.Count * 2;
		
		foreach (KeyValuePair<Int16, game_cup_class_reward_table_info> i in rewardItemTable_)
		{
			size += Internal.Size(i.Value);
		}
		
		return size;
	}
	
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((game_cup_reward_table_info)from);
	}

	public void CopyFrom(game_cup_reward_table_info from)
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
		MergeFrom((game_cup_reward_table_info)from);
	}

	public void MergeFrom(game_cup_reward_table_info from)
	{
		// Merging a table into itself would add nothing, so it returns at once.
		if (from == this)
		{
			return;
		}

		foreach (KeyValuePair<Int16, game_cup_class_reward_table_info> i in from.GetRewardItemTable())
		{
			SetRewardItemTable(i.Key, i.Value);
		}
		
	}
	
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);

		{
			UInt32 tmp_size = (UInt32)rewardItemTable_.Count;

			if (!Internal.Serialize(writer, tmp_size))
			{
				return false;
			}
			
			foreach (KeyValuePair<Int16, game_cup_class_reward_table_info> i in rewardItemTable_)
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
				
				// Each pair gets a new, empty inner table, so decoded data never mixes with an
				// earlier pair's table.
				game_cup_class_reward_table_info tmp_value = new game_cup_class_reward_table_info();
					
				if (!Internal.Deserialize(reader, out tmp_key))
				{
					return false;
				}

				if (!Internal.Deserialize(reader, tmp_value))
				{
					return false;
				}

				// A key that appears twice in the stream keeps the later value.
				SetRewardItemTable(tmp_key, tmp_value);
			}
		}
		return true;
	}
	
	
	////////////////////////////////////////////////////////////////
	//
	// Field accessors
	//
	
	private Dictionary<Int16, game_cup_class_reward_table_info> rewardItemTable_ = new Dictionary<Int16, game_cup_class_reward_table_info>();
	
	public Dictionary<Int16, game_cup_class_reward_table_info> GetRewardItemTable()
	{
		return rewardItemTable_;
	}

	public bool GetRewardItemTable(Int16 key, out game_cup_class_reward_table_info value)
	{
		return rewardItemTable_.TryGetValue(key, out value);
	}

	public void SetRewardItemTable(Int16 key, game_cup_class_reward_table_info value)
	{
		rewardItemTable_[key] = value;
	}
	
}

}
