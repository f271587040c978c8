using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// The car collection by brand.
/// </summary>
public class player_car_collection_table_info : IObjectBase
{
	/// <summary>
	/// Keyed by brand. SetCarBrandTable replaces the entry for a key that already exists, so each
	/// brand appears at most once.
	/// </summary>
	private Dictionary<short, player_car_collection_info> carBrandTable_ = new Dictionary<short, player_car_collection_info>();
	public player_car_collection_table_info() {}
	public player_car_collection_table_info(player_car_collection_table_info from)
	{
		MergeFrom(from);
	}
	private static TypeInfo player_car_collection_table_infoTypeInfo_ = new TypeInfo(88504015, 1, "tellalix.protocol.player_car_collection_table_info");
	public static TypeInfo StaticTypeInfo()
	{
		return player_car_collection_table_infoTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new player_car_collection_table_info();
	}
	public IObjectBase Clone()
	{
		return new player_car_collection_table_info(this);
	}
	public void Clear()
	{
		carBrandTable_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		// This counts a 4-byte uint count and a 2-byte short key per entry. For example, two
		// brands give 4 + 4 = 8 bytes plus each entry's own Size.
		size += 4 + 2 * carBrandTable_.Count;
		foreach (KeyValuePair<short, player_car_collection_info> item in carBrandTable_) size += Internal.Size(item.Value);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((player_car_collection_table_info)from);
	}
	public void CopyFrom(player_car_collection_table_info from)
	{
		// Without this check, Clear would empty the source before MergeFrom reads it.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((player_car_collection_table_info)from);
	}
	public void MergeFrom(player_car_collection_table_info from)
	{
		if (from == this) return;
		// Entries are stored by reference, so both tables share them. Keys present in both take
		// the source's entry, and keys only here are kept.
		foreach (KeyValuePair<short, player_car_collection_info> item in from.GetCarBrandTable()) SetCarBrandTable(item.Key, item.Value);
	}
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, (uint)carBrandTable_.Count)) return false;
		foreach (KeyValuePair<short, player_car_collection_info> item in carBrandTable_)
		{
			if (!Internal.Serialize(writer, item.Key)) return false;
			if (!Internal.Serialize(writer, item.Value)) return false;
		}
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		uint count = 0;
		// The table is not cleared first, so entries already present stay. A key read twice keeps
		// the last value, and on failure the entries read so far remain.
		if (!Internal.Deserialize(reader, out count)) return false;
		for (uint i = 0; i < count; ++i)
		{
			short key;
			if (!Internal.Deserialize(reader, out key)) return false;
			player_car_collection_info value = new player_car_collection_info();
			if (!Internal.Deserialize(reader, value)) return false;
			SetCarBrandTable(key, value);
		}
		return true;
	}
	public Dictionary<short, player_car_collection_info> GetCarBrandTable()
	{
		// This is the live dictionary, so changes to it change this object and what Serialize
		// writes.
		return carBrandTable_;
	}
	public bool GetCarBrandTable(short key, out player_car_collection_info value)
	{
		return carBrandTable_.TryGetValue(key, out value);
	}
	public void SetCarBrandTable(short key, player_car_collection_info value)
	{
		carBrandTable_[key] = value;
	}
}
}
