/*
 * Holds a clan mission record and moves it to and from a binary stream. The record has an int
 * table keyed by short, a string table keyed by short, and one nested game_clan_mission_race_info.
 * Serialize writes the int table, then the string table, then the nested record, and Deserialize
 * reads them back in that order. Each table is written as a count followed by key/value pairs, and
 * Size predicts the byte count of that layout. CopyFrom clears and then merges, and Clone and the
 * copy constructor merge into a fresh instance.
 */
namespace tellalix.protocol
{
	using System;
	using System.IO;
	using System.Collections.Generic;
	using SpringCat.NET.Wave;
	
	public class game_clan_mission_info : IObjectBase
	{
		// 생성자.
		public game_clan_mission_info() {}
	
		// 복사 생성자.
		public game_clan_mission_info(game_clan_mission_info from) { MergeFrom(from); }
	
		/// <summary>
		/// A key that is absent reads back as 0 through GetPropTable(short), so use the bool
		/// overload to tell an absent key from a stored 0.
		/// </summary>
		private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
		private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
		private game_clan_mission_race_info raceInfo_ = new game_clan_mission_race_info();
	
		#region Wave::IObjectBase Operations
		private static TypeInfo game_clan_mission_infoTypeInfo_ = new TypeInfo(26720255, 1, "tellalix.protocol.game_clan_mission_info");
		public static TypeInfo StaticTypeInfo() { return game_clan_mission_infoTypeInfo_; }
	
		public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
	
		public IObjectBase NewInstance() { return new game_clan_mission_info(); }
		public IObjectBase Clone() { return new game_clan_mission_info(this); }
	
		public void Clear()
		{
			propTable_.Clear();
			textTable_.Clear();
			raceInfo_.Clear();
		}
	
		public bool Initialized()
		{
			return true;
		}
	
		public int Size()
		{
			int size = 0;
	
			size += 4; // PropTable Table Count.
			// Each entry takes two bytes for its short key and four for its int value. For
			// example, three entries give 4 + 6 + 12 = 22 bytes for this table.
			size += 2 * propTable_.Count;
			size += 4 * propTable_.Count;
			size += 4; // TextTable Table Count.
			size += 2 * textTable_.Count;
			foreach (var i in textTable_)
			{
				// Strings vary in length, so each value is measured on its own instead of being
				// multiplied by the count.
				size += Internal.SizeUnicodeString(i.Value);
			}
			size += Internal.Size(raceInfo_);
	
			return size;
		}
	
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((game_clan_mission_info)from);
		}
	
		public void CopyFrom(game_clan_mission_info from)
		{
			// Without this check, Clear would empty the source itself and the merge would then
			// copy nothing.
			if (from == this) return;
	
			Clear();
			MergeFrom(from);
		}
	
		public void MergeFrom(IObjectBase from)
		{
			MergeFrom((game_clan_mission_info)from);
		}
	
		// Protocol Buffers의 MetreFrom은 Singular는 덮어쓰고,
		// Repeated는 이어 붙인다.
		public void MergeFrom(game_clan_mission_info from)
		{
			if (from == this) return;
		
			// The maps merge key by key. A key present in both ends up with the source's value,
			// and keys found only in this instance are kept.
			foreach (var i in from.GetPropTable())
			{
				SetPropTable(i.Key, i.Value);
			}
			foreach (var i in from.GetTextTable())
			{
				SetTextTable(i.Key, i.Value);
			}
			// The nested record is replaced by the source's own object rather than merged into, so
			// after merging both instances refer to the same race info.
			SetRaceInfo(from.GetRaceInfo());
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
			{
				uint textTableCount = (uint)textTable_.Count;
				if (!Internal.Serialize(writer, textTableCount))
					return false;
				
				foreach (var i in textTable_)
				{
					if (!Internal.Serialize(writer, i.Key))
						return false;
					if (!Internal.SerializeUnicodeString(writer, i.Value))
						return false;
				}
			}
			if (!Internal.Serialize(writer, raceInfo_))
				return false;
			return true;
		}
	
		public bool Deserialize(Stream stream)
		{
			// The tables are not cleared before reading, so keys already stored that are missing
			// from the stream survive. At the first failed read it returns false, and the entries
			// read so far are kept.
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
			{
				uint textTableCount;
				if (!Internal.Deserialize(reader, out textTableCount))
					return false;
		
				for (uint i = 0; i < textTableCount; ++i)
				{
					Int16 key;
					if (!Internal.Deserialize(reader, out key))
						return false;
						
					string value;
					if (!Internal.DeserializeUnicodeString(reader, out value))
						return false;
					
					SetTextTable(key, value);
				}
			}
			// Reads into the current nested object in place rather than into a new one.
			if (!Internal.Deserialize(reader, raceInfo_))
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
			int value = 0;
			propTable_.TryGetValue(key, out value);
			return value;
		}
		
		// 맵 세터.
		public void SetPropTable(short key, int value)
		{
			propTable_[key] = value;
		}
	
	
		// 내부 맵 게터.
		public Dictionary<short, string> GetTextTable()
		{
			return textTable_;
		}
	
		// 맵 게터.
		public bool GetTextTable(short key, out string value)
		{
			return textTable_.TryGetValue(key, out value);
		}

		public string GetTextTable(short key)
		{
			string value = string.Empty;
			// TryGetValue leaves value null on a miss, so it is reset here to keep the
			// empty-string result for absent keys.
			if (!textTable_.TryGetValue(key, out value))
				value = string.Empty;
			return value;
		}
		
		// 맵 세터.
		public void SetTextTable(short key, string value)
		{
			textTable_[key] = value;
		}
	
	
		public game_clan_mission_race_info GetRaceInfo()
		{
			return raceInfo_;
		}
	
		public void SetRaceInfo(game_clan_mission_race_info value)
		{
			// Stores the reference as given, so later changes made through value show up in this
			// record.
			raceInfo_ = value;
		}
		#endregion
	}
}
