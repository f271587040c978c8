/*
 * Holds race settings for a clan mission and moves them to and from a binary stream. The record
 * has an int table keyed by short and one nested game_race_condition_table_info. Serialize writes
 * the table count, the key/value pairs and then the nested condition table, and Deserialize reads
 * them back in that order. Size adds 4 bytes for the count and 6 per entry to the nested size.
 */
namespace tellalix.protocol
{
	using System;
	using System.IO;
	using System.Collections.Generic;
	using SpringCat.NET.Wave;
	
	public class game_clan_mission_race_info : IObjectBase
	{
		// hyper_speed is the weather, mc_mode the hurdle and time_attack the road.
		public enum table
		{
			/// <summary>
			/// Each member takes its value from a member of prop, so the two enums name the same
			/// numbers.
			/// </summary>
			hyper_speed = prop.weather,
			limit_lap = prop.lap,
			mc_mode = prop.hurdle,
			race_time = prop.race_time,
			sl_stage = prop.track_no,
			stage_lv = prop.difficulty_no,
			time_attack = prop.road,
		}
		// 생성자.
		public game_clan_mission_race_info() {}
	
		// 복사 생성자.
		public game_clan_mission_race_info(game_clan_mission_race_info from) { MergeFrom(from); }
	
		private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
		private game_race_condition_table_info conditionTable_ = new game_race_condition_table_info();
	
		#region Wave::IObjectBase Operations
		/// <summary>
		/// One descriptor is shared by every instance, and both StaticTypeInfo and RuntimeTypeInfo
		/// return it.
		/// </summary>
		private static TypeInfo game_clan_mission_race_infoTypeInfo_ = new TypeInfo(181193103, 1, "tellalix.protocol.game_clan_mission_race_info");
		public static TypeInfo StaticTypeInfo() { return game_clan_mission_race_infoTypeInfo_; }
	
		public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
	
		public IObjectBase NewInstance() { return new game_clan_mission_race_info(); }
		/// <summary>
		/// Goes through the copy constructor, which merges into a fresh instance, so the copy's
		/// condition table is the source's own object.
		/// </summary>
		public IObjectBase Clone() { return new game_clan_mission_race_info(this); }
	
		public void Clear()
		{
			propTable_.Clear();
			conditionTable_.Clear();
		}
	
		public bool Initialized()
		{
			return true;
		}
	
		public int Size()
		{
			int size = 0;
	
			size += 4; // PropTable Table Count.
			size += 2 * propTable_.Count;
			// For example, two entries add 2*2 + 2*4 = 12 bytes after the 4-byte count.
			size += 4 * propTable_.Count;
			size += Internal.Size(conditionTable_);
	
			return size;
		}
	
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_clan_mission_race_info)from);
		}
	
		public void CopyFrom(game_clan_mission_race_info from)
		{
			// This check comes before Clear, which would otherwise wipe the source as well.
			if (from == this) return;
	
			Clear();
			MergeFrom(from);
		}
	
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_clan_mission_race_info)from);
		}
	
		// Protocol Buffers의 MetreFrom은 Singular는 덮어쓰고,
		// Repeated는 이어 붙인다.
		public void MergeFrom(game_clan_mission_race_info from)
		{
			if (from == this) return;
		
			foreach (var i in from.GetPropTable())
			{
				SetPropTable(i.Key, i.Value);
			}
			// Assigns the source's condition table object instead of merging its contents.
			SetConditionTable(from.GetConditionTable());
		}
	
		public bool Serialize(Stream stream)
		{
			var writer = new BinaryWriter(stream);
			
			{
				uint propTableCount = (uint)propTable_.Count;
				if (!Internal.Serialize(writer, propTableCount))
					return false;
				
				// Pairs go out in dictionary enumeration order. Deserialize stores each pair by
				// key, so the order does not matter when reading back.
				foreach (var i in propTable_)
				{
					if (!Internal.Serialize(writer, i.Key))
						return false;
					if (!Internal.Serialize(writer, i.Value))
						return false;
				}
			}
			if (!Internal.Serialize(writer, conditionTable_))
				return false;
			return true;
		}
	
		public bool Deserialize(Stream stream)
		{
			// Existing keys are not cleared, so a read adds to or overwrites what is already here.
			// A failed read returns false, and the pairs read before it are kept.
			var reader = new BinaryReader(stream);
		
			{
				uint propTableCount;
				if (!Internal.Deserialize(reader, out propTableCount))
					return false;
		
				for (uint i = 0; i < propTableCount; ++i)
				{
					Int16 key;
					if (!Internal.Deserialize(reader, out key))
						return false;
						
					Int32 value;
					if (!Internal.Deserialize(reader, out value))
						return false;
					
					SetPropTable(key, value);
				}
			}
			if (!Internal.Deserialize(reader, conditionTable_))
				return false;
			return true;
		}
		#endregion
	
		#region 게터/세터.
		// 내부 맵 게터.
		public Dictionary<short, int> GetPropTable()
		{
			return propTable_;
		}
	
		// 맵 게터.
		public bool GetPropTable(short key, out int value)
		{
			return propTable_.TryGetValue(key, out value);
		}

		public int GetPropTable(short key)
		{
			// A missing key yields 0, which is the same result as a stored 0.
			int value = 0;
			propTable_.TryGetValue(key, out value);
			return value;
		}
		
		// 맵 세터.
		public void SetPropTable(short key, int value)
		{
			propTable_[key] = value;
		}
	
	
		public game_race_condition_table_info GetConditionTable()
		{
			return conditionTable_;
		}
	
		public void SetConditionTable(game_race_condition_table_info value)
		{
			conditionTable_ = value;
		}
		#endregion
	}
}
