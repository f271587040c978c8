/*
 * Holds a crew record and moves it to and from a binary stream. The record has an int table keyed
 * by short plus one nested game_crew_level_stat_table_info. Serialize writes the table count, the
 * pairs and then the nested table, and Deserialize reads them back in that order. Size counts 4
 * bytes for the count and 6 per entry, then adds the nested size. CopyFrom clears and then merges,
 * and Clone and the copy constructor merge into a fresh instance.
 */
namespace tellalix.protocol
{
	using System;
	using System.IO;
	using System.Collections.Generic;
	using SpringCat.NET.Wave;
	
	public class game_crew_info : IObjectBase
	{
		// 생성자.
		public game_crew_info() {}
	
		// 복사 생성자.
		public game_crew_info(game_crew_info from) { MergeFrom(from); }
	
		private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
		private game_crew_level_stat_table_info levelStatTableInfo_ = new game_crew_level_stat_table_info();
	
		#region Wave::IObjectBase Operations
		private static TypeInfo game_crew_infoTypeInfo_ = new TypeInfo(38041247, 1, "tellalix.protocol.game_crew_info");
		public static TypeInfo StaticTypeInfo() { return game_crew_infoTypeInfo_; }
	
		public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
	
		public IObjectBase NewInstance() { return new game_crew_info(); }
		/// <summary>
		/// The clone shares the nested level stat table with the source, because merging assigns
		/// that object.
		/// </summary>
		public IObjectBase Clone() { return new game_crew_info(this); }
	
		public void Clear()
		{
			propTable_.Clear();
			levelStatTableInfo_.Clear();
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
			// For example, one entry gives 4 + 2 + 4 = 10 bytes before the nested table is added.
			size += 4 * propTable_.Count;
			size += Internal.Size(levelStatTableInfo_);
	
			return size;
		}
	
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_crew_info)from);
		}
	
		public void CopyFrom(game_crew_info from)
		{
			// Stops a self-copy from clearing the data it is about to copy.
			if (from == this) return;
	
			Clear();
			MergeFrom(from);
		}
	
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_crew_info)from);
		}
	
		// Protocol Buffers의 MetreFrom은 Singular는 덮어쓰고,
		// Repeated는 이어 붙인다.
		public void MergeFrom(game_crew_info from)
		{
			if (from == this) return;
		
			// A key present in both takes the source's value, and other keys here stay.
			foreach (var i in from.GetPropTable())
			{
				SetPropTable(i.Key, i.Value);
			}
			// The nested table is replaced by the source's object rather than merged entry by
			// entry.
			SetLevelStatTableInfo(from.GetLevelStatTableInfo());
		}
	
		public bool Serialize(Stream stream)
		{
			var writer = new BinaryWriter(stream);
			
			{
				uint propTableCount = (uint)propTable_.Count;
				if (!Internal.Serialize(writer, propTableCount))
					return false;
				
				foreach (var i in propTable_)
				{
					if (!Internal.Serialize(writer, i.Key))
						return false;
					if (!Internal.Serialize(writer, i.Value))
						return false;
				}
			}
			if (!Internal.Serialize(writer, levelStatTableInfo_))
				return false;
			return true;
		}
	
		public bool Deserialize(Stream stream)
		{
			// Nothing is cleared first, so keys not in the stream survive a read. False is
			// returned at the first failed read, and the pairs read before it are kept.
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
			// Reads into the current nested object in place.
			if (!Internal.Deserialize(reader, levelStatTableInfo_))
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
			// An absent key reads as 0, and the bool overload tells it apart from a stored 0.
			int value = 0;
			propTable_.TryGetValue(key, out value);
			return value;
		}
		
		// 맵 세터.
		public void SetPropTable(short key, int value)
		{
			propTable_[key] = value;
		}
	
	
		public game_crew_level_stat_table_info GetLevelStatTableInfo()
		{
			return levelStatTableInfo_;
		}
	
		public void SetLevelStatTableInfo(game_crew_level_stat_table_info value)
		{
			levelStatTableInfo_ = value;
		}
		#endregion
	}
}
