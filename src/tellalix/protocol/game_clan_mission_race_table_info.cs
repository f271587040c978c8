/*
 * Maps short keys to game_clan_mission_race_info records and writes the whole map to a stream as
 * one block. The block is a count, then each entry's key followed by its nested record. Size
 * mirrors that layout as 4 bytes for the count, 2 per key and the size each record reports.
 * Merging and copying insert the source's record objects under their keys, so both maps end up
 * holding the same records.
 */
namespace tellalix.protocol
{
	using System;
	using System.IO;
	using System.Collections.Generic;
	using SpringCat.NET.Wave;
	
	public class game_clan_mission_race_table_info : IObjectBase
	{
		// 생성자.
		public game_clan_mission_race_table_info() {}
	
		// 복사 생성자.
		public game_clan_mission_race_table_info(game_clan_mission_race_table_info from) { MergeFrom(from); }
	
		private Dictionary<short, game_clan_mission_race_info> raceTable_ = new Dictionary<short, game_clan_mission_race_info>();
	
		#region Wave::IObjectBase Operations
		private static TypeInfo game_clan_mission_race_table_infoTypeInfo_ = new TypeInfo(142224927, 1, "tellalix.protocol.game_clan_mission_race_table_info");
		public static TypeInfo StaticTypeInfo() { return game_clan_mission_race_table_infoTypeInfo_; }
	
		public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
	
		public IObjectBase NewInstance() { return new game_clan_mission_race_table_info(); }
		/// <summary>
		/// The clone's map holds the same record objects as this one, because the copy constructor
		/// merges by reference.
		/// </summary>
		public IObjectBase Clone() { return new game_clan_mission_race_table_info(this); }
	
		public void Clear()
		{
			raceTable_.Clear();
		}
	
		public bool Initialized()
		{
			return true;
		}
	
		public int Size()
		{
			int size = 0;
	
			size += 4; // RaceTable Table Count.
			// Only the keys are counted here. Records vary in size, so they are summed one by one
			// below.
			size += 2 * raceTable_.Count;
			foreach (var i in raceTable_)
			{
				size += Internal.Size(i.Value);
			}
	
			return size;
		}
	
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_clan_mission_race_table_info)from);
		}
	
		public void CopyFrom(game_clan_mission_race_table_info from)
		{
			// Without this check, Clear would empty the source before the merge reads it.
			if (from == this) return;
	
			Clear();
			MergeFrom(from);
		}
	
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_clan_mission_race_table_info)from);
		}
	
		// Protocol Buffers의 MetreFrom은 Singular는 덮어쓰고,
		// Repeated는 이어 붙인다.
		public void MergeFrom(game_clan_mission_race_table_info from)
		{
			if (from == this) return;
		
			foreach (var i in from.GetRaceTable())
			{
				// A key present in both maps gets the source's record, and keys found only here
				// are kept.
				SetRaceTable(i.Key, i.Value);
			}
		}
	
		public bool Serialize(Stream stream)
		{
			var writer = new BinaryWriter(stream);
			
			{
				uint raceTableCount = (uint)raceTable_.Count;
				if (!Internal.Serialize(writer, raceTableCount))
					return false;
				
				foreach (var i in raceTable_)
				{
					if (!Internal.Serialize(writer, i.Key))
						return false;
					if (!Internal.Serialize(writer, i.Value))
						return false;
				}
			}
			return true;
		}
	
		public bool Deserialize(Stream stream)
		{
			var reader = new BinaryReader(stream);
		
			{
				// The map is not cleared first. A failed read returns false, and the entries read
				// so far are kept.
				uint raceTableCount;
				if (!Internal.Deserialize(reader, out raceTableCount))
					return false;
		
				for (uint i = 0; i < raceTableCount; ++i)
				{
					Int16 key;
					if (!Internal.Deserialize(reader, out key))
						return false;
						
					// A fresh record is made for each entry, so entries read from the stream never
					// share an object.
					game_clan_mission_race_info value = new game_clan_mission_race_info();
					if (!Internal.Deserialize(reader, value))
						return false;
					
					SetRaceTable(key, value);
				}
			}
			return true;
		}
		#endregion
	
		#region 게터/세터.
		// 내부 맵 게터.
		public Dictionary<short, game_clan_mission_race_info> GetRaceTable()
		{
			return raceTable_;
		}
	
		// 맵 게터.
		public bool GetRaceTable(short key, out game_clan_mission_race_info value)
		{
			return raceTable_.TryGetValue(key, out value);
		}
		
		// 맵 세터.
		public void SetRaceTable(short key, game_clan_mission_race_info value)
		{
			raceTable_[key] = value;
		}
	
		#endregion
	}
}
