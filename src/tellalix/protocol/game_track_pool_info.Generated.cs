/*
 * Stores short keys with int values and converts them to and from a binary stream: a uint entry
 * count, then each key followed by its value. Size gives the byte length of that layout from the
 * entry count alone. Copying, merging and decoding all go through SetPropTable, which overwrites
 * any existing key.
 */
using System.Collections.Generic;

namespace tellalix.protocol
{
public class game_track_pool_info : SpringCat.NET.Wave.IObjectBase
{
	// Constructors
	public game_track_pool_info() {}
	public game_track_pool_info(game_track_pool_info from) { MergeFrom(from); }

	// Static methods
	private static SpringCat.NET.Wave.TypeInfo game_track_pool_infoTypeInfo_ =
		new SpringCat.NET.Wave.TypeInfo(225919711u, 1, "tellalix.protocol.game_track_pool_info");
	public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
	{
		return game_track_pool_infoTypeInfo_;
	}
	public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public SpringCat.NET.Wave.IObjectBase NewInstance()
	{
		return new game_track_pool_info();
	}
	public SpringCat.NET.Wave.IObjectBase Clone()
	{
		return new game_track_pool_info(this);
	}
	public void Clear()
	{
		propTable_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	/// <summary>
	/// Every entry has a fixed width, 2 bytes for the key and 4 for the value, so 5 entries give 4
	/// + 5 * 6 = 34.
	/// </summary>
	public int Size()
	{
		int size = 0;
		size += 4;  // propTable_.Count
		size += (2 /* size of key */ + 4 /* size of value */) * propTable_.Count;
		return size;
	}
	public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
	{
		CopyFrom((game_track_pool_info)from);
	}
	public void CopyFrom(game_track_pool_info from)
	{
		// Copying onto itself does nothing; otherwise Clear would drop the source's entries before
		// MergeFrom reads them.
		if (from == this)
			return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
	{
		MergeFrom((game_track_pool_info)from);
	}
	public void MergeFrom(game_track_pool_info from)
	{
		if (from == this)
			return;
		foreach (var kvp in from.GetPropTable())
			SetPropTable(kvp.Key, kvp.Value);
	}
	public bool Serialize(System.IO.Stream stream)
	{
		System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);

		uint count = (uint)propTable_.Count;
		if (!SpringCat.NET.Wave.Internal.Serialize(writer, count))
			return false;
		foreach (var kvp in propTable_)
		{
			if (!SpringCat.NET.Wave.Internal.Serialize(writer, kvp.Key))
				return false;
			if (!SpringCat.NET.Wave.Internal.Serialize(writer, kvp.Value))
				return false;
		}

		return true;
	}
	public bool Deserialize(System.IO.Stream stream)
	{
		System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);

		uint count = 0;
		if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out count))
			return false;
		// A stream that ends or fails in the middle of an entry returns false and keeps the pairs
		// already added.
		for (uint i = 0; i < count; ++i)
		{
			short key;
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out key))
				return false;
			int value;
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out value))
				return false;
			SetPropTable(key, value);
		}

		return true;
	}

	// Accessors
	public Dictionary<short, int> GetPropTable() { return propTable_; }
	public bool GetPropTable(short key, out int value) { return propTable_.TryGetValue(key, out value); }
	/// <summary>
	/// A missing key yields 0, which looks the same as a stored 0; the bool overload reports
	/// whether the key is present.
	/// </summary>
	public int GetPropTable(short key) { int tempValue = 0; propTable_.TryGetValue(key, out tempValue); return tempValue; }
	public void SetPropTable(short key, int value) { propTable_[key] = value; }

	private Dictionary<short, int> propTable_ = new Dictionary<short, int>();

} // game_track_pool_info
} // namespace tellalix.protocol
