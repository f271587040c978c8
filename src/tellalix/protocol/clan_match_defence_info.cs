/*
 * Keeps two tables keyed by Int16, one of Int32 values and one of strings, plus a 64-bit player
 * number, and writes them to and reads them from a binary stream through the SpringCat Wave
 * helpers. The wire order is the prop count and its pairs, then playerNo, then the text count and
 * its pairs. Serialize and Deserialize must keep that order and Size must add the same pieces, so
 * a field change has to be made in all three. MergeFrom overwrites matching keys and keeps the
 * rest, CopyFrom clears first, and the copy constructor and Clone both build on MergeFrom.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace tellalix.protocol
{

	public class clan_match_defence_info : SpringCat.NET.Wave.IObjectBase
	{
		public clan_match_defence_info()
		{
		}

		public clan_match_defence_info(clan_match_defence_info from)
		{
			// Merging into the empty tables gives the new object the same keys, values and player
			// number.
			this.MergeFrom(from);
		}

		// Typeinfo
		private static SpringCat.NET.Wave.TypeInfo clan_match_defence_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(
			114043663, 
			1, 
			"tellalix.protocol.clan_match_defence_info");

		// CALLBACKS

		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return clan_match_defence_infoTypeInfo_;
		}

		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new clan_match_defence_info();
		}

		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new clan_match_defence_info(this);
		}

		public void Clear()
		{
			// Clear resets all three fields. CopyFrom relies on this so that keys missing from the
			// source do not survive a copy.
			propTable_.Clear();

			this.playerNo_ = 0;

			textTable_.Clear();

		}

		public bool Initialized()
		{
			return true;
		}

		public int Size()
		{
			// Example: 3 props add 4 + 2·3 + 4·3 = 22 bytes before playerNo. Each text entry then
			// adds a 2-byte key plus SizeUnicodeString of its value.
			int size = 0;

			// propTable count
			size += 4;
			// key:
			size += 2 * propTable_.Count;
			// value:
			size += 4 * propTable_.Count;

			// playerNo
			size += SpringCat.NET.Wave.Internal.Size(this.playerNo_);

			// textTable count
			size += 4;
			// key:
			size += 2 * textTable_.Count;
			// value:
			foreach (KeyValuePair<Int16, String> kv in textTable_)
			{
				size += SpringCat.NET.Wave.Internal.SizeUnicodeString(
					kv.Value);
			}
			return size;
		}

		public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			this.CopyFrom((clan_match_defence_info)from);
		}

		public void CopyFrom(clan_match_defence_info from)
		{
			// Without this guard, Clear would wipe the source before it is merged.
			if (object.ReferenceEquals(from, this))
				return;

			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			this.MergeFrom((clan_match_defence_info)from);
		}

		public void MergeFrom(clan_match_defence_info from)
		{
			if (object.ReferenceEquals(from, this))
				return;

			// Keys already present are overwritten and other keys are kept, so merging {1:5} into
			// {1:2, 2:7} gives {1:5, 2:7}.
			foreach (KeyValuePair<Int16, Int32> kv in from.GetPropTable())
			{
				SetPropTable(kv.Key, kv.Value);
			}

			// The player number is always taken from the source, even when it is 0.
			SetPlayerNo(from.GetPlayerNo());

			foreach (KeyValuePair<Int16, String> kv in from.GetTextTable())
			{
				SetTextTable(kv.Key, kv.Value);
			}

		}

		public bool Serialize(Stream stream)
		{
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);

			// Write propTable count
			uint propTableCount = (uint)propTable_.Count;
			if (!SpringCat.NET.Wave.Internal.Serialize(writer, propTableCount)) 
				return false;
			// Write propTable elements
			foreach (KeyValuePair<Int16, Int32> kv in propTable_)
			{
				if (!SpringCat.NET.Wave.Internal.Serialize(writer, kv.Key))
					return false;
				if (!SpringCat.NET.Wave.Internal.Serialize(writer, kv.Value))
					return false;
			}

			if (!SpringCat.NET.Wave.Internal.Serialize(writer, playerNo_)) 
				return false;

			// Write textTable count
			uint textTableCount = (uint)textTable_.Count;
			if (!SpringCat.NET.Wave.Internal.Serialize(writer, textTableCount)) 
				return false;
			// Write textTable elements
			foreach (KeyValuePair<Int16, String> kv in textTable_)
			{
				if (!SpringCat.NET.Wave.Internal.Serialize(writer, kv.Key))
					return false;
				// Text values go through the Unicode string helper, which matches the
				// SizeUnicodeString count in Size.
				if (!SpringCat.NET.Wave.Internal.SerializeUnicodeString(writer, 
					kv.Value))
					return false;
			}

			return true;
		}

		public bool Deserialize(Stream stream)
		{
			System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);

			// Read propTable count
			uint propTableCount = 0;
			// The tables are not cleared first. Entries already present and absent from the stream
			// remain, and a failure partway leaves in place the pairs read so far.
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out propTableCount)) 
				return false;
			// Read propTable elements
			for (uint i = 0; i < propTableCount; ++i)
			{
				Int16 key;
				if(!SpringCat.NET.Wave.Internal.Deserialize(reader, out key))
					return false;
				Int32 value;
				if(!SpringCat.NET.Wave.Internal.Deserialize(reader, out value))
					return false;

				// A key repeated in the stream keeps its last value, because SetPropTable
				// overwrites.
				SetPropTable(key, value);
			}
			// playerNo must be read between the two tables to match the order Serialize writes
			// them in.
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out playerNo_)) 
				return false;

			// Read textTable count
			uint textTableCount = 0;
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out textTableCount)) 
				return false;
			// Read textTable elements
			for (uint i = 0; i < textTableCount; ++i)
			{
				Int16 key;
				if(!SpringCat.NET.Wave.Internal.Deserialize(reader, out key))
					return false;
				String value;
				if(!SpringCat.NET.Wave.Internal.DeserializeUnicodeString(reader, 
					out value))
					return false;

				SetTextTable(key, value);
			}

			return true;
		}

		// Public Accessors

		public System.Collections.Generic.Dictionary<Int16, Int32> GetPropTable()
		{
			// This returns the live dictionary, so changes made through it alter this object.
			return propTable_;
		}

		public bool GetPropTable(Int16 key, out Int32 value)
		{
			return propTable_.TryGetValue(key, out value);
		}

		public Int32 GetPropTable(Int16 key)
		{
			// A missing key returns 0, which looks the same as a stored 0. Use the out overload to
			// tell the two apart.
			Int32 ret = (Int32)0;
			propTable_.TryGetValue(key, out ret);
			return ret;
		}

		public void SetPropTable(Int16 key, Int32 value)
		{
			propTable_[key] = value;
		}

		public Int64 GetPlayerNo()
		{
			return playerNo_;
		}

		public void SetPlayerNo(Int64 value)
		{
			this.playerNo_ = value;
		}

		public System.Collections.Generic.Dictionary<Int16, String> GetTextTable()
		{
			return textTable_;
		}

		public bool GetTextTable(Int16 key, out String value)
		{
			return textTable_.TryGetValue(key, out value);
		}

		public String GetTextTable(Int16 key)
		{
			String ret = String.Empty;
			// TryGetValue sets ret to null on a miss, so this reset is what makes a missing key
			// return String.Empty.
			if (!textTable_.TryGetValue(key, out ret))
				ret = String.Empty;
			return ret;
		}

		public void SetTextTable(Int16 key, String value)
		{
			// Indexer assignment adds or replaces, so setting an existing key does not throw.
			textTable_[key] = value;
		}

		// Member variables
		private System.Collections.Generic.Dictionary<Int16, Int32> propTable_ = new System.Collections.Generic.Dictionary<Int16, Int32>();
		private Int64 playerNo_ = 0;
		private System.Collections.Generic.Dictionary<Int16, String> textTable_ = new System.Collections.Generic.Dictionary<Int16, String>();
	}

} // namespace tellalix.protocol
