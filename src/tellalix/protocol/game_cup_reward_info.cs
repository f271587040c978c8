/*
 * Maps Int16 keys to game_item_info objects and serves as the value type stored in
 * game_cup_class_reward_table_info. Serialize writes the entry count as a UInt32 and then each key
 * with its value, and Deserialize reads them back in that order. Size sums the same parts.
 * CopyFrom, Clone and the copy constructor all funnel into MergeFrom, so every path shares the
 * game_item_info objects with the source instead of duplicating them.
 */
namespace tellalix.protocol
{
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

public class game_cup_reward_info : IObjectBase
{
	////////////////////////////////////////////////////////////////
	//
	// Class construction
	//
	
	public game_cup_reward_info()
	{
	}

	public game_cup_reward_info(game_cup_reward_info from)
	{
		MergeFrom(from);
	}
	
	
	////////////////////////////////////////////////////////////////
	//
	// Bonding facility
	//
	private static TypeInfo game_cup_reward_infoTypeInfo_ = new TypeInfo(68991839u, 1, "tellalix.protocol.game_cup_reward_info");
	
	public static TypeInfo StaticTypeInfo()
	{
		return game_cup_reward_infoTypeInfo_;
	}
	
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	
	public IObjectBase NewInstance()
	{
		return new game_cup_reward_info();
	}
	
	public IObjectBase Clone()
	{
		return new game_cup_reward_info(this);
	}
	
	
	////////////////////////////////////////////////////////////////
	//
	// Methods
	//
	
	public void Clear()
	{
		// Removes entries only; the game_item_info objects themselves are left untouched, which
		// matters because merged copies may still reference them.
		rewardItem_.Clear();
	}
	
	public bool Initialized()
	{
		return true;
	}
	
	public int Size()
	{
		int size = 0;

		size += 4;
		
		// Each Int16 key costs two bytes; with two items of 12 bytes each the total is 4 + 4 + 24
		// = 32.
		size += rewardItem_.Count * 2;
		
		foreach (KeyValuePair<Int16, game_item_info> i in rewardItem_)
		{
			size += Internal.Size(i.Value);
		}
		
		return size;
	}
	
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((game_cup_reward_info)from);
	}

	public void CopyFrom(game_cup_reward_info from)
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
		MergeFrom((game_cup_reward_info)from);
	}

	public void MergeFrom(game_cup_reward_info from)
	{
		if (from == this)
		{
			return;
		}

		foreach (KeyValuePair<Int16, game_item_info> i in from.GetRewardItem())
		{
			SetRewardItem(i.Key, i.Value);
		}
		
	}
	
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);

		{
			UInt32 tmp_size = (UInt32)rewardItem_.Count;

			// The count goes first so Deserialize knows how many pairs follow; any failed write
			// returns at once, and bytes already written stay in the stream.
			if (!Internal.Serialize(writer, tmp_size))
			{
				return false;
			}
			
			foreach (KeyValuePair<Int16, game_item_info> i in rewardItem_)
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
				
				// A fresh item is built for each pair, so no two keys end up sharing one decoded
				// object.
				game_item_info tmp_value = new game_item_info();
					
				if (!Internal.Deserialize(reader, out tmp_key))
				{
					return false;
				}

				if (!Internal.Deserialize(reader, tmp_value))
				{
					return false;
				}

				SetRewardItem(tmp_key, tmp_value);
			}
		}
		return true;
	}
	
	
	////////////////////////////////////////////////////////////////
	//
	// Field accessors
	//
	
	private Dictionary<Int16, game_item_info> rewardItem_ = new Dictionary<Int16, game_item_info>();
	
	public Dictionary<Int16, game_item_info> GetRewardItem()
	{
		return rewardItem_;
	}

	public bool GetRewardItem(Int16 key, out game_item_info value)
	{
		return rewardItem_.TryGetValue(key, out value);
	}

	public void SetRewardItem(Int16 key, game_item_info value)
	{
		// A second call with the same key replaces the earlier value.
		rewardItem_[key] = value;
	}
	
}

}
