/*
 * Keeps a map from short keys to int values and writes it to or reads it from a binary stream as a
 * uint count followed by key/value pairs. Because both key and value have fixed sizes, Size is
 * plain arithmetic with no per-entry calls. CopyFrom clears and then merges, while MergeFrom alone
 * overwrites matching keys and keeps the rest.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
public class game_card_ratio_info : IObjectBase
{
	// constructor
	public game_card_ratio_info()
	{
	}

	// copy constructor
	public game_card_ratio_info(game_card_ratio_info from)
	{
		MergeFrom(from);
	}

	// RTTI
	private static TypeInfo game_card_ratio_infoTypeInfo_ = new TypeInfo(172162367, 1, "tellalix.protocol.game_card_ratio_info");
	public static TypeInfo StaticTypeInfo()
	{
		return game_card_ratio_infoTypeInfo_;
	}

	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}

	public IObjectBase NewInstance()
	{
		return new game_card_ratio_info();
	}

	public IObjectBase Clone()
	{
		return new game_card_ratio_info(this);
	}

	// fields
	private Dictionary<short, int> propTable_ = new Dictionary<short, int>();

	// methods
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
		size += 4; // length
		size += 2 * propTable_.Count;
		// Each entry is a 2-byte key plus a 4-byte int, so 5 entries give 4 + 10 + 20 = 34 bytes.
		size += 4 * propTable_.Count;
		return size;
	}

	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((game_card_ratio_info)from);
	}

	public void CopyFrom(game_card_ratio_info from)
	{
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}

	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((game_card_ratio_info)from);
	}

	public void MergeFrom(game_card_ratio_info from)
	{
		if (from == this) return;
		foreach (KeyValuePair<short, int> propTable_item in from.GetPropTable())
		{
			SetPropTable(propTable_item.Key, propTable_item.Value);
		}
	}

	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		uint __propTable_count = (uint)propTable_.Count;
		if (!Internal.Serialize(writer, __propTable_count)) return false;
		foreach (KeyValuePair<short, int> propTable_item in propTable_)
		{
			if (!Internal.Serialize(writer, propTable_item.Key)) return false;
			if (!Internal.Serialize(writer, propTable_item.Value)) return false;
		}

		return true;
	}

	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		uint __propTable_count = 0u;
		// Pairs are merged into the current contents, and a later duplicate key overwrites an
		// earlier one. A failed read leaves the pairs read so far in place.
		if (!Internal.Deserialize(reader, out __propTable_count)) return false;
		for (uint __propTable_i = 0u; __propTable_i < __propTable_count; __propTable_i++)
		{
			short propTable_key = 0;
			if (!Internal.Deserialize(reader, out propTable_key)) return false;
			int propTable_value = 0;
			if (!Internal.Deserialize(reader, out propTable_value)) return false;
			SetPropTable(propTable_key, propTable_value);
		}

		return true;
	}

	/// <summary>
	/// Returns the live dictionary, so any change made through it changes this object and its next
	/// Serialize.
	/// </summary>
	public Dictionary<short, int> GetPropTable()
	{
		return propTable_;
	}

	public bool GetPropTable(short key, out int value)
	{
		return propTable_.TryGetValue(key, out value);
	}

	/// <summary>
	/// Returns 0 for a missing key, the same as a stored 0; use the out overload to tell the two
	/// apart.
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
}
}
