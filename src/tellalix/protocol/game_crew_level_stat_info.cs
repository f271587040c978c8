/*
 * Holds one set of crew level stats as an int table keyed by short and moves it to and from a
 * stream. The stream form is a count followed by short/int pairs. Size predicts 4 + 6 bytes per
 * entry, so five entries give 34. Merging overwrites matching keys and keeps the rest, and
 * CopyFrom clears first.
 */
namespace tellalix.protocol
{
	using System;
	using System.IO;
	using System.Collections.Generic;
	using SpringCat.NET.Wave;
	
	public class game_crew_level_stat_info : IObjectBase
	{
		// 생성자.
		public game_crew_level_stat_info() {}
	
		// 복사 생성자.
		public game_crew_level_stat_info(game_crew_level_stat_info from) { MergeFrom(from); }
	
		private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
	
		#region Wave::IObjectBase Operations
		/// <summary>
		/// One descriptor is shared by all instances, and both type-info methods return it.
		/// </summary>
		private static TypeInfo game_crew_level_stat_infoTypeInfo_ = new TypeInfo(21222799, 1, "tellalix.protocol.game_crew_level_stat_info");
		public static TypeInfo StaticTypeInfo() { return game_crew_level_stat_infoTypeInfo_; }
	
		public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
	
		public IObjectBase NewInstance() { return new game_crew_level_stat_info(); }
		public IObjectBase Clone() { return new game_crew_level_stat_info(this); }
	
		public void Clear()
		{
			propTable_.Clear();
		}
	
		public bool Initialized()
		{
			return true;
		}
	
		public int Size()
		{
			int size = 0;
	
			size += 4; // PropTable Table Count.
			// Each entry takes two bytes for its short key and four for its int value.
			size += 2 * propTable_.Count;
			size += 4 * propTable_.Count;
	
			return size;
		}
	
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_crew_level_stat_info)from);
		}
	
		public void CopyFrom(game_crew_level_stat_info from)
		{
			// Guards the Clear below, which would otherwise wipe the source before it is read.
			if (from == this) return;
	
			Clear();
			MergeFrom(from);
		}
	
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_crew_level_stat_info)from);
		}
	
		// Protocol Buffers의 MetreFrom은 Singular는 덮어쓰고,
		// Repeated는 이어 붙인다.
		public void MergeFrom(game_crew_level_stat_info from)
		{
			if (from == this) return;
		
			foreach (var i in from.GetPropTable())
			{
				SetPropTable(i.Key, i.Value);
			}
		}
	
		public bool Serialize(Stream stream)
		{
			var writer = new BinaryWriter(stream);
			
			{
				uint propTableCount = (uint)propTable_.Count;
				if (!Internal.Serialize(writer, propTableCount))
					return false;
				
				// Pairs go out in dictionary enumeration order. Deserialize stores each pair by
				// key, so any order reads back the same.
				foreach (var i in propTable_)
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
			// The table is not cleared before reading, so stored keys missing from the stream
			// remain. A failed read returns false, and the pairs read before it are kept.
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
			// TryGetValue sets value to 0 on a miss, so an absent key and a stored 0 look the same
			// here.
			int value = 0;
			propTable_.TryGetValue(key, out value);
			return value;
		}
		
		// 맵 세터.
		public void SetPropTable(short key, int value)
		{
			propTable_[key] = value;
		}
	
		#endregion
	}
}
