/*
 * Keeps a map from Int16 keys to player_league_race_rank_summary_info objects and implements
 * IObjectBase copy, merge, size and binary (de)serialization for it. Serialize writes a UInt32
 * count and then each key followed by its nested summary object; Deserialize reads the same layout
 * and builds a fresh summary object per entry. Size adds the count, the keys and each nested
 * object's size. CopyFrom, Clone and the copy constructor all use MergeFrom, which stores the
 * source's summary objects by reference.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace tellalix.protocol
{
	public class player_league_race_rank_summary_table_info : SpringCat.NET.Wave.IObjectBase
	{
		//////////////////////////////////////////////////////////
		// 成员变量
		//////////////////////////////////////////////////////////
		private Dictionary<System.Int16, player_league_race_rank_summary_info> leagueRaceRankSummaryTable_ = new Dictionary<System.Int16, player_league_race_rank_summary_info>();

		//////////////////////////////////////////////////////////
		// 构造析构函数
		//////////////////////////////////////////////////////////
		public player_league_race_rank_summary_table_info()
		{}

		public player_league_race_rank_summary_table_info(player_league_race_rank_summary_table_info from)
		{
			// The new object ends up holding the same summary instances as from, so changing a
			// nested summary's values is visible through both.
			MergeFrom(from);
		}

		//////////////////////////////////////////////////////////
		// 反射相关
		//////////////////////////////////////////////////////////
		private static SpringCat.NET.Wave.TypeInfo player_league_race_rank_summary_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(34828895, 1, "tellalix.protocol.player_league_race_rank_summary_table_info");

		//////////////////////////////////////////////////////////
		// 静态函数
		//////////////////////////////////////////////////////////
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return player_league_race_rank_summary_table_infoTypeInfo_;
		}

		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new player_league_race_rank_summary_table_info();
		}

		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new player_league_race_rank_summary_table_info(this);
		}

		//////////////////////////////////////////////////////////
		// IObjectBase接口
		//////////////////////////////////////////////////////////
		public void Clear()
		{
			leagueRaceRankSummaryTable_.Clear();
		}

		public bool Initialized()
		{
			return true;
		}

		public int Size()
		{
			int ret = 0;
			// Four bytes for the UInt32 count, then two per Int16 key.
			ret += 4;
			ret += 2 * leagueRaceRankSummaryTable_.Count;
			foreach(KeyValuePair<System.Int16, player_league_race_rank_summary_info> kvp in leagueRaceRankSummaryTable_) {
			// Each nested value adds what Internal.Size reports for it. Two entries reporting 10
			// and 16 give 4 + 4 + 26 = 34.
			ret += SpringCat.NET.Wave.Internal.Size(kvp.Value);
			}
			return ret;
		}

		public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			CopyFrom((player_league_race_rank_summary_table_info)from);
		}
	
		public void CopyFrom(player_league_race_rank_summary_table_info from)
		{
			// Without this guard, self-copy would clear the one shared map before merging and
			// leave it empty.
			if (from == this)
				return;

			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			MergeFrom((player_league_race_rank_summary_table_info)from);
		}

		public void MergeFrom(player_league_race_rank_summary_table_info from)
		{
			if (from == this)
				return;
			
			// Matching keys take the source's object; keys only here are kept.
			foreach(KeyValuePair<System.Int16, player_league_race_rank_summary_info> kvp in from.GetLeagueRaceRankSummaryTable())
			{
				SetLeagueRaceRankSummaryTable(kvp.Key, kvp.Value);
			}
		}

		public bool Serialize(Stream stream)
		{
			System.IO.BinaryWriter bw = new System.IO.BinaryWriter(stream);
			// The count leads so the reader knows how many key/object pairs follow, written in
			// dictionary enumeration order.
			UInt32 tmp_gen_count =(UInt32) leagueRaceRankSummaryTable_.Count;
			if(!SpringCat.NET.Wave.Internal.Serialize(bw, tmp_gen_count))
			{
				// The first failed write returns false, leaving partial output on the stream.
				return false;
			}
			foreach(KeyValuePair<System.Int16, player_league_race_rank_summary_info> kvp in leagueRaceRankSummaryTable_)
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
			// Entries merge into the existing map rather than replacing it; a key repeated in the
			// stream keeps its last object.
			for(UInt32 i = 0; i < tmp_gen_count; i++)
			{
				System.Int16 tmp_gen_key;
				if(!SpringCat.NET.Wave.Internal.Deserialize(br, out tmp_gen_key))
				{
					return false;
				}
				// A new summary per entry, so objects read from one stream share no nested state.
				player_league_race_rank_summary_info tmp_gen_value = new player_league_race_rank_summary_info();
				if(!SpringCat.NET.Wave.Internal.Deserialize(br, tmp_gen_value))
				{
					// Returns with the entries read before the failure already stored.
					return false;
				}
				SetLeagueRaceRankSummaryTable(tmp_gen_key, tmp_gen_value);
			}
			return true;
		}

		//////////////////////////////////////////////////////////
		// 成员访问函数
		//////////////////////////////////////////////////////////
		public Dictionary<System.Int16, player_league_race_rank_summary_info> GetLeagueRaceRankSummaryTable()
		{
			// The live map, not a copy, so edits through it change what this object serializes.
			return leagueRaceRankSummaryTable_;
		}

		public bool GetLeagueRaceRankSummaryTable(System.Int16 key, out player_league_race_rank_summary_info value)
		{
			return leagueRaceRankSummaryTable_.TryGetValue(key, out value);
		}

		public void SetLeagueRaceRankSummaryTable(System.Int16 key, player_league_race_rank_summary_info value)
		{
			leagueRaceRankSummaryTable_[key] = value;
		}

	}
}
