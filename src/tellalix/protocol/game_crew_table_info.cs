/*
 * Maps short keys to game_crew_info records and writes the map to a stream as a count followed by
 * key and record pairs. Deserialize reads the same order back and builds a new record for each
 * entry. Size adds 4 bytes for the count and 2 per key to each record's reported size. Copying and
 * merging take over the source's record objects by reference.
 */
namespace tellalix.protocol
{
	using System;
	using System.IO;
	using System.Collections.Generic;
	using SpringCat.NET.Wave;
	
	public class game_crew_table_info : IObjectBase
	{
		// 생성자.
		public game_crew_table_info() {}
	
		// 복사 생성자.
		public game_crew_table_info(game_crew_table_info from) { MergeFrom(from); }
	
		private Dictionary<short, game_crew_info> crewTable_ = new Dictionary<short, game_crew_info>();
	
		#region Wave::IObjectBase Operations
		private static TypeInfo game_crew_table_infoTypeInfo_ = new TypeInfo(15913263, 1, "tellalix.protocol.game_crew_table_info");
		public static TypeInfo StaticTypeInfo() { return game_crew_table_infoTypeInfo_; }
	
		public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
	
		public IObjectBase NewInstance() { return new game_crew_table_info(); }
		/// <summary>
		/// A clone shares record objects with the source, because the copy constructor merges
		/// references.
		/// </summary>
		public IObjectBase Clone() { return new game_crew_table_info(this); }
	
		public void Clear()
		{
			crewTable_.Clear();
		}
	
		public bool Initialized()
		{
			return true;
		}
	
		public int Size()
		{
			int size = 0;
	
			size += 4; // CrewTable Table Count.
			size += 2 * crewTable_.Count;
			// Records differ in size, so each one is measured through Internal.Size.
			foreach (var i in crewTable_)
			{
				size += Internal.Size(i.Value);
			}
	
			return size;
		}
	
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_crew_table_info)from);
		}
	
		public void CopyFrom(game_crew_table_info from)
		{
			// Keeps a self-copy from clearing the map it is about to read.
			if (from == this) return;
	
			Clear();
			MergeFrom(from);
		}
	
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_crew_table_info)from);
		}
	
		// Protocol Buffers의 MetreFrom은 Singular는 덮어쓰고,
		// Repeated는 이어 붙인다.
		public void MergeFrom(game_crew_table_info from)
		{
			if (from == this) return;
		
			foreach (var i in from.GetCrewTable())
			{
				// Equal keys take the source's record, and other keys here remain.
				SetCrewTable(i.Key, i.Value);
			}
		}
	
		public bool Serialize(Stream stream)
		{
			var writer = new BinaryWriter(stream);
			
			{
				uint crewTableCount = (uint)crewTable_.Count;
				if (!Internal.Serialize(writer, crewTableCount))
					return false;
				
				foreach (var i in crewTable_)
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
			// The map is not cleared first. On the first failed read, false is returned and the
			// entries read before it are kept.
			var reader = new BinaryReader(stream);
		
			{
				uint crewTableCount;
				if (!Internal.Deserialize(reader, out crewTableCount))
					return false;
		
				for (uint i = 0; i < crewTableCount; ++i)
				{
					Int16 key;
					if (!Internal.Deserialize(reader, out key))
						return false;
						
					// Each entry gets its own fresh record.
					game_crew_info value = new game_crew_info();
					if (!Internal.Deserialize(reader, value))
						return false;
					
					SetCrewTable(key, value);
				}
			}
			return true;
		}
		#endregion
	
		#region 게터/세터.
		// 내부 맵 게터.
		public Dictionary<short, game_crew_info> GetCrewTable()
		{
			return crewTable_;
		}
	
		// 맵 게터.
		public bool GetCrewTable(short key, out game_crew_info value)
		{
			// Returns false and a null record for a missing key.
			return crewTable_.TryGetValue(key, out value);
		}
		
		// 맵 세터.
		public void SetCrewTable(short key, game_crew_info value)
		{
			crewTable_[key] = value;
		}
	
		#endregion
	}
}
