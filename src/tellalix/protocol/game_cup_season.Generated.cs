/*
 * Holds a table of short keys to int values and moves it to and from a binary stream as a uint
 * count followed by key/value pairs. Size predicts the length of that layout. CopyFrom, the copy
 * constructor and Deserialize all store entries through SetPropTable.
 */
using System.Collections.Generic;

namespace tellalix.protocol
{
public class game_cup_season : SpringCat.NET.Wave.IObjectBase
{
	// Constructors
	public game_cup_season() {}
	public game_cup_season(game_cup_season from) { MergeFrom(from); }

	// Static methods
	private static SpringCat.NET.Wave.TypeInfo game_cup_seasonTypeInfo_ =
		new SpringCat.NET.Wave.TypeInfo(159558046u, 1, "tellalix.protocol.game_cup_season");
	/// <summary>
	/// StaticTypeInfo and RuntimeTypeInfo both return the one static TypeInfo, so every instance
	/// reports the same descriptor.
	/// </summary>
	public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
	{
		return game_cup_seasonTypeInfo_;
	}
	public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public SpringCat.NET.Wave.IObjectBase NewInstance()
	{
		return new game_cup_season();
	}
	public SpringCat.NET.Wave.IObjectBase Clone()
	{
		return new game_cup_season(this);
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
	/// Counts 4 bytes for the uint entry count, then 2 for each short key and 4 for each int value;
	/// with 3 entries that is 4 + 3 * 6 = 22.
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
		CopyFrom((game_cup_season)from);
	}
	public void CopyFrom(game_cup_season from)
	{
		// Without this guard, Clear would empty the source before MergeFrom reads it, and every
		// entry would be lost.
		if (from == this)
			return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
	{
		MergeFrom((game_cup_season)from);
	}
	public void MergeFrom(game_cup_season from)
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
		// Entries are added to what the table already holds, and a key read twice keeps the later
		// value. A failed read returns false and leaves the pairs read so far in place.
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
	/// Returns 0 for a missing key, so a stored 0 and an absent key look the same; the overload
	/// returning bool tells them apart.
	/// </summary>
	public int GetPropTable(short key) { int tempValue = 0; propTable_.TryGetValue(key, out tempValue); return tempValue; }
	public void SetPropTable(short key, int value) { propTable_[key] = value; }

	private Dictionary<short, int> propTable_ = new Dictionary<short, int>();

} // game_cup_season
} // namespace tellalix.protocol
