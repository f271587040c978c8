/*
 * Maps int keys to player_world_rank_table_info records and serializes the map as a 4-byte count
 * followed, for each entry, by the int key and the nested record. Deserialize creates a fresh
 * nested record for each entry and stores it through SetLeagueWorldRankTable, adding to whatever
 * the map already holds. MergeFrom, which the copy constructor, Clone and CopyFrom rely on, copies
 * references, so copies share the nested records with their source.
 */
using System.IO;
using System.Collections.Generic;

namespace tellalix.protocol
{
	public class player_league_world_rank_table_info : SpringCat.NET.Wave.IObjectBase
	{
		private Dictionary<int, player_world_rank_table_info> leagueWorldRankTable_ = new Dictionary<int, player_world_rank_table_info>();
		public player_league_world_rank_table_info() {}
		public player_league_world_rank_table_info(player_league_world_rank_table_info from)
		{
			MergeFrom(from);
		}
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return player_league_world_rank_table_infoTypeInfo_;
		}
		private static SpringCat.NET.Wave.TypeInfo player_league_world_rank_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(115869727, 1, "tellalix.protocol.player_league_world_rank_table_info");
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new player_league_world_rank_table_info();
		}
		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new player_league_world_rank_table_info(this);
		}
		public void Clear()
		{
			leagueWorldRankTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			int __size__ = 0;
			__size__ += 4;
			// Counts 4 bytes for the entry count and 4 for each int key, then adds each nested
			// record's size. Two entries give 4 + 8 = 12, plus the two record sizes.
			__size__ += 4*leagueWorldRankTable_.Count;
			foreach(KeyValuePair<int, player_world_rank_table_info> __kvpair__ in leagueWorldRankTable_)
			{
				__size__ += SpringCat.NET.Wave.Internal.Size((SpringCat.NET.Wave.IObjectBase)__kvpair__.Value);
			}
			return __size__;
		}
		public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			CopyFrom((player_league_world_rank_table_info)from);
		}
		public void CopyFrom(player_league_world_rank_table_info from)
		{
			// Without this check Clear would empty the source as well, leaving nothing to merge.
			if(from == this)
			{
				return;
			}
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			MergeFrom((player_league_world_rank_table_info)from);
		}
		public void MergeFrom(player_league_world_rank_table_info from)
		{
			if(from == this)
			{
				return;
			}
			foreach(KeyValuePair<int, player_world_rank_table_info> __kvpair__ in from.GetLeagueWorldRankTable())
			{
				// Existing keys are overwritten with the source's record, and keys found only here
				// are kept.
				SetLeagueWorldRankTable(__kvpair__.Key, __kvpair__.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter w = new BinaryWriter(stream);
			uint leagueWorldRankTable_count = (uint)leagueWorldRankTable_.Count;
			if(!SpringCat.NET.Wave.Internal.Serialize(w, leagueWorldRankTable_count)) return false;
			// Pairs are written in the dictionary's enumeration order; Deserialize does not rely
			// on that order, since it stores each record under its key as it reads.
			foreach(KeyValuePair<int, player_world_rank_table_info> __kvpair__ in leagueWorldRankTable_)
			{
				if(!SpringCat.NET.Wave.Internal.Serialize(w, __kvpair__.Key)) return false;
				if(!SpringCat.NET.Wave.Internal.Serialize(w, (SpringCat.NET.Wave.IObjectBase)__kvpair__.Value)) return false;
			}
			return true;
		}
		public bool Deserialize(Stream stream)
		{
			BinaryReader r = new BinaryReader(stream);
			uint leagueWorldRankTable_count = 0;
			// On a failed read false is returned, with the entries read so far already in the map.
			if(!SpringCat.NET.Wave.Internal.Deserialize(r, out leagueWorldRankTable_count)) return false;
			for(uint __iter__ = 0; __iter__ < leagueWorldRankTable_count; ++__iter__)
			{
				int leagueWorldRankTable_key = 0;
				if(!SpringCat.NET.Wave.Internal.Deserialize(r, out leagueWorldRankTable_key))
				{
					return false;
				}
				player_world_rank_table_info leagueWorldRankTable_value = new player_world_rank_table_info();
				if(!SpringCat.NET.Wave.Internal.Deserialize(r, (SpringCat.NET.Wave.IObjectBase)leagueWorldRankTable_value))
				{
					return false;
				}
				SetLeagueWorldRankTable(leagueWorldRankTable_key, leagueWorldRankTable_value);
			}
			return true;
		}
		public Dictionary<int, player_world_rank_table_info> GetLeagueWorldRankTable()
		{
			return leagueWorldRankTable_;
		}
		public bool GetLeagueWorldRankTable(int key, out player_world_rank_table_info value)
		{
			// value comes back null when the key is missing, and the result says whether the key
			// was found.
			return leagueWorldRankTable_.TryGetValue(key, out value);
		}
		public void SetLeagueWorldRankTable(int key, player_world_rank_table_info value)
		{
			leagueWorldRankTable_[key] = value;
		}
	}
}
