/*
 * Maps short keys to game_crew_level_stat_info records and writes the map as a count followed by
 * each key and its nested record. Deserialize reads the map back in the same order. Size counts 4
 * bytes for the count and 2 per key, then adds each record's own size. Merging and copying put the
 * source's record objects into this map under the same keys, so the two maps then share them.
 */
namespace tellalix.protocol
{
	using System;
	using System.IO;
	using System.Collections.Generic;
	using SpringCat.NET.Wave;
	
	public class game_crew_level_stat_table_info : IObjectBase
	{
		// 생성자.
		public game_crew_level_stat_table_info() {}
	
		// 복사 생성자.
		public game_crew_level_stat_table_info(game_crew_level_stat_table_info from) { MergeFrom(from); }
	
		private Dictionary<short, game_crew_level_stat_info> levelStatTable_ = new Dictionary<short, game_crew_level_stat_info>();
	
		#region Wave::IObjectBase Operations
		private static TypeInfo game_crew_level_stat_table_infoTypeInfo_ = new TypeInfo(66417183, 1, "tellalix.protocol.game_crew_level_stat_table_info");
		public static TypeInfo StaticTypeInfo() { return game_crew_level_stat_table_infoTypeInfo_; }
	
		public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
	
		public IObjectBase NewInstance() { return new game_crew_level_stat_table_info(); }
		/// <summary>
		/// The clone holds the same record objects as this map.
		/// </summary>
		public IObjectBase Clone() { return new game_crew_level_stat_table_info(this); }
	
		public void Clear()
		{
			levelStatTable_.Clear();
		}
	
		public bool Initialized()
		{
			return true;
		}
	
		public int Size()
		{
			int size = 0;
	
			size += 4; // LevelStatTable Table Count.
			// Records are sized one by one below, because each can hold a different number of
			// entries.
			size += 2 * levelStatTable_.Count;
			foreach (var i in levelStatTable_)
			{
				size += Internal.Size(i.Value);
			}
	
			return size;
		}
	
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_crew_level_stat_table_info)from);
		}
	
		public void CopyFrom(game_crew_level_stat_table_info from)
		{
			// Without this check, Clear would empty the source before MergeFrom reads it.
			if (from == this) return;
	
			Clear();
			MergeFrom(from);
		}
	
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_crew_level_stat_table_info)from);
		}
	
		// Protocol Buffers의 MetreFrom은 Singular는 덮어쓰고,
		// Repeated는 이어 붙인다.
		public void MergeFrom(game_crew_level_stat_table_info from)
		{
			if (from == this) return;
		
			foreach (var i in from.GetLevelStatTable())
			{
				// Source records replace records stored under equal keys, and other keys here are
				// kept.
				SetLevelStatTable(i.Key, i.Value);
			}
		}
	
		public bool Serialize(Stream stream)
		{
			var writer = new BinaryWriter(stream);
			
			{
				uint levelStatTableCount = (uint)levelStatTable_.Count;
				if (!Internal.Serialize(writer, levelStatTableCount))
					return false;
				
				foreach (var i in levelStatTable_)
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
			// The map is not cleared first. On a failed read, false is returned and the entries
			// read so far stay.
			var reader = new BinaryReader(stream);
		
			{
				uint levelStatTableCount;
				if (!Internal.Deserialize(reader, out levelStatTableCount))
					return false;
		
				for (uint i = 0; i < levelStatTableCount; ++i)
				{
					Int16 key;
					if (!Internal.Deserialize(reader, out key))
						return false;
						
					// A new record is made for each entry and filled straight from the stream.
					game_crew_level_stat_info value = new game_crew_level_stat_info();
					if (!Internal.Deserialize(reader, value))
						return false;
					
					SetLevelStatTable(key, value);
				}
			}
			return true;
		}
		#endregion
	
		#region 게터/세터.
		// 내부 맵 게터.
		public Dictionary<short, game_crew_level_stat_info> GetLevelStatTable()
		{
			return levelStatTable_;
		}
	
		// 맵 게터.
		public bool GetLevelStatTable(short key, out game_crew_level_stat_info value)
		{
			// On a miss, value is null and false is returned.
			return levelStatTable_.TryGetValue(key, out value);
		}
		
		// 맵 세터.
		public void SetLevelStatTable(short key, game_crew_level_stat_info value)
		{
			levelStatTable_[key] = value;
		}
	
		#endregion
	}
}
