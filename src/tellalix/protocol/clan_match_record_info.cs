/*
 * Stores an int table and a text table, both keyed by short, together with one long player number,
 * and writes them to a binary stream in the order int table, player number, text table. Each table
 * is written as a count and then its key and value pairs, in the dictionary's own enumeration
 * order. The copy constructor, Clone and CopyFrom all go through MergeFrom; CopyFrom clears first
 * so no old entries survive.
 */
using System.IO;
using System.Collections.Generic;

namespace tellalix.protocol
{
	public class clan_match_record_info : SpringCat.NET.Wave.IObjectBase
	{
		private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
		private long playerNo_;
		private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
		public clan_match_record_info() {}
		public clan_match_record_info(clan_match_record_info from)
		{
			MergeFrom(from);
		}
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return clan_match_record_infoTypeInfo_;
		}
		private static SpringCat.NET.Wave.TypeInfo clan_match_record_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(6715647, 1, "tellalix.protocol.clan_match_record_info");
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new clan_match_record_info();
		}
		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new clan_match_record_info(this);
		}
		public void Clear()
		{
			propTable_.Clear();
			playerNo_ = 0;
			textTable_.Clear();
		}
		public bool Initialized()
		{
			return true;
		}
		public int Size()
		{
			int __size__ = 0;
			__size__ += 4;
			__size__ += 2*propTable_.Count;
			__size__ += 4*propTable_.Count;
			// The fixed 4, 2 and 4 count the table count, each short key and each int value, while
			// the player number's bytes come from Internal.Size. Two int entries give 4 + 4 + 8 =
			// 16 bytes before the player number.
			__size__ += SpringCat.NET.Wave.Internal.Size(playerNo_);
			__size__ += 4;
			__size__ += 2*textTable_.Count;
			foreach(KeyValuePair<short, string> __kvpair__ in textTable_)
			{
				__size__ += SpringCat.NET.Wave.Internal.SizeUnicodeString(__kvpair__.Value);
			}
			return __size__;
		}
		public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			CopyFrom((clan_match_record_info)from);
		}
		public void CopyFrom(clan_match_record_info from)
		{
			// Returning on self keeps Clear from wiping the very data that MergeFrom would then
			// read.
			if(from == this)
			{
				return;
			}
			Clear();
			MergeFrom(from);
		}
		public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			MergeFrom((clan_match_record_info)from);
		}
		public void MergeFrom(clan_match_record_info from)
		{
			if(from == this)
			{
				return;
			}
			foreach(KeyValuePair<short, int> __kvpair__ in from.GetPropTable())
			{
				SetPropTable(__kvpair__.Key, __kvpair__.Value);
			}
			// Unlike the tables, the player number is not combined: the source's value replaces
			// this one, even when it is 0.
			SetPlayerNo(from.GetPlayerNo());
			foreach(KeyValuePair<short, string> __kvpair__ in from.GetTextTable())
			{
				SetTextTable(__kvpair__.Key, __kvpair__.Value);
			}
		}
		public bool Serialize(Stream stream)
		{
			BinaryWriter w = new BinaryWriter(stream);
			uint propTable_count = (uint)propTable_.Count;
			if(!SpringCat.NET.Wave.Internal.Serialize(w, propTable_count)) return false;
			foreach(KeyValuePair<short, int> __kvpair__ in propTable_)
			{
				if(!SpringCat.NET.Wave.Internal.Serialize(w, __kvpair__.Key)) return false;
				if(!SpringCat.NET.Wave.Internal.Serialize(w, __kvpair__.Value)) return false;
			}
			// The player number sits between the two tables in the stream, so Deserialize must
			// read it in the same place.
			if(!SpringCat.NET.Wave.Internal.Serialize(w, playerNo_)) return false;
			uint textTable_count = (uint)textTable_.Count;
			if(!SpringCat.NET.Wave.Internal.Serialize(w, textTable_count)) return false;
			foreach(KeyValuePair<short, string> __kvpair__ in textTable_)
			{
				if(!SpringCat.NET.Wave.Internal.Serialize(w, __kvpair__.Key)) return false;
				if(!SpringCat.NET.Wave.Internal.SerializeUnicodeString(w, __kvpair__.Value)) return false;
			}
			return true;
		}
		public bool Deserialize(Stream stream)
		{
			BinaryReader r = new BinaryReader(stream);
			uint propTable_count = 0;
			// Nothing is cleared first, so entries read are added to what is already held, and a
			// repeated key keeps its last value.
			if(!SpringCat.NET.Wave.Internal.Deserialize(r, out propTable_count)) return false;
			for(uint __iter__ = 0; __iter__ < propTable_count; ++__iter__)
			{
				short propTable_key = 0;
				if(!SpringCat.NET.Wave.Internal.Deserialize(r, out propTable_key))
				{
					return false;
				}
				int propTable_value = 0;
				if(!SpringCat.NET.Wave.Internal.Deserialize(r, out propTable_value))
				{
					return false;
				}
				SetPropTable(propTable_key, propTable_value);
			}
			// Read straight into the field, so if a later read fails the player number has already
			// changed even though the call returns false.
			if(!SpringCat.NET.Wave.Internal.Deserialize(r, out playerNo_)) return false;
			uint textTable_count = 0;
			if(!SpringCat.NET.Wave.Internal.Deserialize(r, out textTable_count)) return false;
			for(uint __iter__ = 0; __iter__ < textTable_count; ++__iter__)
			{
				short textTable_key = 0;
				if(!SpringCat.NET.Wave.Internal.Deserialize(r, out textTable_key))
				{
					return false;
				}
				string textTable_value = string.Empty;
				if(!SpringCat.NET.Wave.Internal.DeserializeUnicodeString(r, out textTable_value))
				{
					return false;
				}
				SetTextTable(textTable_key, textTable_value);
			}
			return true;
		}
		public Dictionary<short, int> GetPropTable()
		{
			return propTable_;
		}
		public bool GetPropTable(short key, out int value)
		{
			return propTable_.TryGetValue(key, out value);
		}
		/// <summary>
		/// Returns 0 when the key is absent, the same as for a stored 0.
		/// </summary>
		public int GetPropTable(short key)
		{
			int value = 0;
			propTable_.TryGetValue(key, out value);
			return value;
		}
		public void SetPropTable(short key, int value)
		{
			propTable_[key] = value;
		}
		public long GetPlayerNo()
		{
			return playerNo_;
		}
		public void SetPlayerNo(long value)
		{
			playerNo_ = value;
		}
		public Dictionary<short, string> GetTextTable()
		{
			return textTable_;
		}
		public bool GetTextTable(short key, out string value)
		{
			return textTable_.TryGetValue(key, out value);
		}
		public string GetTextTable(short key)
		{
			string value = string.Empty;
			// Keeps the result non-null, since a miss leaves null from TryGetValue.
			if(!textTable_.TryGetValue(key, out value)) value = string.Empty;
			return value;
		}
		public void SetTextTable(short key, string value)
		{
			textTable_[key] = value;
		}
	}
}
