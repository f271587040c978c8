/*
 * Keeps a map from Int16 keys to player_league_race_rank_table_info objects, each of which maps
 * Int16 keys to player_league_race_rank_info records. It implements the SpringCat.NET.Wave
 * IObjectBase contract over that map. Serialize writes a UInt32 entry count and then each key
 * followed by its nested object; Deserialize reads that layout back in the same order, and Size
 * adds up the bytes it takes. CopyFrom, Clone and the copy constructor all go through MergeFrom,
 * which stores the source's nested objects by reference instead of building new ones.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace tellalix.protocol
{
	public class player_league_all_race_rank_table_info : SpringCat.NET.Wave.IObjectBase
	{
		//////////////////////////////////////////////////////////
		// 成员变量
		//////////////////////////////////////////////////////////
		private Dictionary<System.Int16, player_league_race_rank_table_info> allRaceRankTable_ = new Dictionary<System.Int16, player_league_race_rank_table_info>();

		//////////////////////////////////////////////////////////
		// 构造析构函数
		//////////////////////////////////////////////////////////
		public player_league_all_race_rank_table_info()
		{}

		public player_league_all_race_rank_table_info(player_league_all_race_rank_table_info from)
		{
			// Merging into the empty new map gives a copy whose nested tables are the same
			// instances held by from, so an edit to one nested table shows through both objects.
			MergeFrom(from);
		}

		//////////////////////////////////////////////////////////
		// 反射相关
		//////////////////////////////////////////////////////////
		private static SpringCat.NET.Wave.TypeInfo player_league_all_race_rank_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(264915263, 1, "tellalix.protocol.player_league_all_race_rank_table_info");

		//////////////////////////////////////////////////////////
		// 静态函数
		//////////////////////////////////////////////////////////
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return player_league_all_race_rank_table_infoTypeInfo_;
		}

		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new player_league_all_race_rank_table_info();
		}

		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new player_league_all_race_rank_table_info(this);
		}

		//////////////////////////////////////////////////////////
		// IObjectBase接口
		//////////////////////////////////////////////////////////
		public void Clear()
		{
			allRaceRankTable_.Clear();
		}

		public bool Initialized()
		{
			// No member is required, so this returns true even when the map is empty.
			return true;
		}

		public int Size()
		{
			int ret = 0;
			// Four bytes for the UInt32 count that Serialize writes first.
			ret += 4;
			// Two bytes per Int16 key, and each nested value adds what Internal.Size reports for
			// it. For example, two entries reporting 10 and 14 give 4 + 4 + 24 = 32.
			ret += 2 * allRaceRankTable_.Count;
			foreach(KeyValuePair<System.Int16, player_league_race_rank_table_info> kvp in allRaceRankTable_) {
			ret += SpringCat.NET.Wave.Internal.Size(kvp.Value);
			}
			return ret;
		}

		public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			CopyFrom((player_league_all_race_rank_table_info)from);
		}
	
		public void CopyFrom(player_league_all_race_rank_table_info from)
		{
			// Without this guard, Clear would empty the shared dictionary before MergeFrom read
			// it, and copying an object onto itself would wipe it.
			if (from == this)
				return;

			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			MergeFrom((player_league_all_race_rank_table_info)from);
		}

		public void MergeFrom(player_league_all_race_rank_table_info from)
		{
			if (from == this)
				return;
			
			// A key present in both maps ends up with the source's value; keys found only here are
			// kept.
			foreach(KeyValuePair<System.Int16, player_league_race_rank_table_info> kvp in from.GetAllRaceRankTable())
			{
				SetAllRaceRankTable(kvp.Key, kvp.Value);
			}
		}

		public bool Serialize(Stream stream)
		{
			System.IO.BinaryWriter bw = new System.IO.BinaryWriter(stream);
			// The count goes first so the reader knows how many pairs follow. Pairs are written in
			// dictionary enumeration order.
			UInt32 tmp_gen_count =(UInt32) allRaceRankTable_.Count;
			if(!SpringCat.NET.Wave.Internal.Serialize(bw, tmp_gen_count))
			{
				// A failed write returns false at once, and bytes already written stay on the
				// stream.
				return false;
			}
			foreach(KeyValuePair<System.Int16, player_league_race_rank_table_info> kvp in allRaceRankTable_)
			{
				if(!SpringCat.NET.Wave.Internal.Serialize(bw, kvp.Key))
				{
					return false;
				}
				if(!SpringCat.NET.Wave.Internal.Serialize(bw, kvp.Value))
				{
					return false;
				}
			}
			return true;
		}

		public bool Deserialize(Stream stream)
		{
			System.IO.BinaryReader br = new System.IO.BinaryReader(stream);
			UInt32 tmp_gen_count = 0;
			if(!SpringCat.NET.Wave.Internal.Deserialize(br, out tmp_gen_count))
			{
				return false;
			}
			// Entries are added to whatever the map already holds, and a key repeated in the
			// stream keeps its last value.
			for(UInt32 i = 0; i < tmp_gen_count; i++)
			{
				System.Int16 tmp_gen_key;
				if(!SpringCat.NET.Wave.Internal.Deserialize(br, out tmp_gen_key))
				{
					return false;
				}
				// A new instance for each entry, so values read from the stream never share a
				// nested table.
				player_league_race_rank_table_info tmp_gen_value = new player_league_race_rank_table_info();
				if(!SpringCat.NET.Wave.Internal.Deserialize(br, tmp_gen_value))
				{
					// Returning here leaves the entries read before the failure stored in the map.
					return false;
				}
				SetAllRaceRankTable(tmp_gen_key, tmp_gen_value);
			}
			return true;
		}

		//////////////////////////////////////////////////////////
		// 成员访问函数
		//////////////////////////////////////////////////////////
		public Dictionary<System.Int16, player_league_race_rank_table_info> GetAllRaceRankTable()
		{
			// Returns the live dictionary, not a copy, so changes made through it alter this
			// object and what Serialize writes.
			return allRaceRankTable_;
		}

		public bool GetAllRaceRankTable(System.Int16 key, out player_league_race_rank_table_info value)
		{
			return allRaceRankTable_.TryGetValue(key, out value);
		}

		public void SetAllRaceRankTable(System.Int16 key, player_league_race_rank_table_info value)
		{
			allRaceRankTable_[key] = value;
		}

	}
}
