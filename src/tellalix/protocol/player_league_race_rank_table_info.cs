/*
 * Keeps a map from Int16 keys to player_league_race_rank_info records. It is itself the value type
 * stored in player_league_all_race_rank_table_info, forming the middle layer of that nesting. It
 * implements IObjectBase copy, merge, size and binary (de)serialization: Serialize writes a UInt32
 * count then each key and its record, and Deserialize reads that layout back into new record
 * objects. Copies made through MergeFrom share record instances with their source.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace tellalix.protocol
{
	public class player_league_race_rank_table_info : SpringCat.NET.Wave.IObjectBase
	{
		//////////////////////////////////////////////////////////
		// 成员变量
		//////////////////////////////////////////////////////////
		private Dictionary<System.Int16, player_league_race_rank_info> leagueRaceRankTable_ = new Dictionary<System.Int16, player_league_race_rank_info>();

		//////////////////////////////////////////////////////////
		// 构造析构函数
		//////////////////////////////////////////////////////////
		public player_league_race_rank_table_info()
		{}

		public player_league_race_rank_table_info(player_league_race_rank_table_info from)
		{
			// The copy holds the same record instances as from, so editing a record's tables
			// affects both objects.
			MergeFrom(from);
		}

		//////////////////////////////////////////////////////////
		// 反射相关
		//////////////////////////////////////////////////////////
		private static SpringCat.NET.Wave.TypeInfo player_league_race_rank_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(3975023, 1, "tellalix.protocol.player_league_race_rank_table_info");

		//////////////////////////////////////////////////////////
		// 静态函数
		//////////////////////////////////////////////////////////
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return player_league_race_rank_table_infoTypeInfo_;
		}

		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new player_league_race_rank_table_info();
		}

		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new player_league_race_rank_table_info(this);
		}

		//////////////////////////////////////////////////////////
		// IObjectBase接口
		//////////////////////////////////////////////////////////
		public void Clear()
		{
			leagueRaceRankTable_.Clear();
		}

		public bool Initialized()
		{
			return true;
		}

		public int Size()
		{
			int ret = 0;
			// Four bytes for the count prefix, then two per Int16 key.
			ret += 4;
			ret += 2 * leagueRaceRankTable_.Count;
			foreach(KeyValuePair<System.Int16, player_league_race_rank_info> kvp in leagueRaceRankTable_) {
			// Each record adds what Internal.Size reports for it. Three records reporting 8, 8 and
			// 20 give 4 + 6 + 36 = 46.
			ret += SpringCat.NET.Wave.Internal.Size(kvp.Value);
			}
			return ret;
		}

		public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			CopyFrom((player_league_race_rank_table_info)from);
		}
	
		public void CopyFrom(player_league_race_rank_table_info from)
		{
			// Copying onto itself would otherwise clear the map it is about to read from.
			if (from == this)
				return;

			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			MergeFrom((player_league_race_rank_table_info)from);
		}

		public void MergeFrom(player_league_race_rank_table_info from)
		{
			if (from == this)
				return;
			
			// Source records replace ours on matching keys; keys only this object has are left in
			// place.
			foreach(KeyValuePair<System.Int16, player_league_race_rank_info> kvp in from.GetLeagueRaceRankTable())
			{
				SetLeagueRaceRankTable(kvp.Key, kvp.Value);
			}
		}

		public bool Serialize(Stream stream)
		{
			System.IO.BinaryWriter bw = new System.IO.BinaryWriter(stream);
			// The count is written first so Deserialize knows how many pairs to read.
			UInt32 tmp_gen_count =(UInt32) leagueRaceRankTable_.Count;
			if(!SpringCat.NET.Wave.Internal.Serialize(bw, tmp_gen_count))
			{
				// A failed write ends with false, leaving what was already written on the stream.
				return false;
			}
			foreach(KeyValuePair<System.Int16, player_league_race_rank_info> kvp in leagueRaceRankTable_)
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
			// Reading adds to existing entries instead of clearing them, and a repeated key keeps
			// the last record read.
			for(UInt32 i = 0; i < tmp_gen_count; i++)
			{
				System.Int16 tmp_gen_key;
				if(!SpringCat.NET.Wave.Internal.Deserialize(br, out tmp_gen_key))
				{
					return false;
				}
				// Each entry gets its own new record, so nothing read here is shared between keys.
				player_league_race_rank_info tmp_gen_value = new player_league_race_rank_info();
				if(!SpringCat.NET.Wave.Internal.Deserialize(br, tmp_gen_value))
				{
					// The entries read before this failure stay in the map.
					return false;
				}
				SetLeagueRaceRankTable(tmp_gen_key, tmp_gen_value);
			}
			return true;
		}

		//////////////////////////////////////////////////////////
		// 成员访问函数
		//////////////////////////////////////////////////////////
		public Dictionary<System.Int16, player_league_race_rank_info> GetLeagueRaceRankTable()
		{
			// Exposes the internal map itself, so caller edits change this object directly.
			return leagueRaceRankTable_;
		}

		public bool GetLeagueRaceRankTable(System.Int16 key, out player_league_race_rank_info value)
		{
			return leagueRaceRankTable_.TryGetValue(key, out value);
		}

		public void SetLeagueRaceRankTable(System.Int16 key, player_league_race_rank_info value)
		{
			leagueRaceRankTable_[key] = value;
		}

	}
}
