using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// Another player's profile: property table, text table and crew table.
/// </summary>
public class player_profile_info : IObjectBase
{
	private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
	private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
	/// <summary>
	/// The crew table is created here so Clear, Size and Deserialize have an object to work on.
	/// </summary>
	private player_crew_table_info crewTableInfo_ = new player_crew_table_info();
	public player_profile_info() {}
	public player_profile_info(player_profile_info from)
	{
		MergeFrom(from);
	}
	private static TypeInfo player_profile_infoTypeInfo_ = new TypeInfo(220646271, 1, "tellalix.protocol.player_profile_info");
	public static TypeInfo StaticTypeInfo()
	{
		return player_profile_infoTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new player_profile_info();
	}
	public IObjectBase Clone()
	{
		return new player_profile_info(this);
	}
	public void Clear()
	{
		propTable_.Clear();
		textTable_.Clear();
		crewTableInfo_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		// The property table takes a 4-byte count plus 6 bytes per short-key/int pair.
		size += 4 + 6 * propTable_.Count;
		// The text table takes a 4-byte count plus 2 bytes per key. The string sizes are added on
		// the next line.
		size += 4 + 2 * textTable_.Count;
		foreach (KeyValuePair<short, string> item in textTable_) size += Internal.SizeUnicodeString(item.Value);
		size += Internal.Size(crewTableInfo_);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((player_profile_info)from);
	}
	public void CopyFrom(player_profile_info from)
	{
		// Without this check, Clear would empty the source before MergeFrom reads it.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((player_profile_info)from);
	}
	public void MergeFrom(player_profile_info from)
	{
		if (from == this) return;
		foreach (KeyValuePair<short, int> item in from.GetPropTable()) SetPropTable(item.Key, item.Value);
		foreach (KeyValuePair<short, string> item in from.GetTextTable()) SetTextTable(item.Key, item.Value);
		// This stores the source's crew table object itself, so both profiles share it. Clearing
		// or deserializing one changes the other's crew table.
		SetCrewTableInfo(from.GetCrewTableInfo());
	}
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		// Field order is property table, text table, then crew table. Deserialize must read them
		// in the same order.
		if (!Internal.Serialize(writer, (uint)propTable_.Count)) return false;
		foreach (KeyValuePair<short, int> item in propTable_)
		{
			if (!Internal.Serialize(writer, item.Key)) return false;
			if (!Internal.Serialize(writer, item.Value)) return false;
		}
		if (!Internal.Serialize(writer, (uint)textTable_.Count)) return false;
		foreach (KeyValuePair<short, string> item in textTable_)
		{
			if (!Internal.Serialize(writer, item.Key)) return false;
			if (!Internal.SerializeUnicodeString(writer, item.Value)) return false;
		}
		if (!Internal.Serialize(writer, crewTableInfo_)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		uint count = 0;
		// The tables are not cleared first, so existing pairs stay, and a repeated key keeps the
		// last value.
		if (!Internal.Deserialize(reader, out count)) return false;
		for (uint i = 0; i < count; ++i)
		{
			short key;
			if (!Internal.Deserialize(reader, out key)) return false;
			int value;
			if (!Internal.Deserialize(reader, out value)) return false;
			SetPropTable(key, value);
		}
		if (!Internal.Deserialize(reader, out count)) return false;
		for (uint i = 0; i < count; ++i)
		{
			short key;
			if (!Internal.Deserialize(reader, out key)) return false;
			string value;
			if (!Internal.DeserializeUnicodeString(reader, out value)) return false;
			SetTextTable(key, value);
		}
		// This reads into the current crew table object, not a new one, so any profile sharing it
		// through MergeFrom sees the result.
		if (!Internal.Deserialize(reader, crewTableInfo_)) return false;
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
	/// A missing key gives 0, the same as a stored 0.
	/// </summary>
	public int GetPropTable(short key)
	{
		int value;
		propTable_.TryGetValue(key, out value);
		return value;
	}
	public void SetPropTable(short key, int value)
	{
		propTable_[key] = value;
	}
	public Dictionary<short, string> GetTextTable()
	{
		return textTable_;
	}
	public bool GetTextTable(short key, out string value)
	{
		return textTable_.TryGetValue(key, out value);
	}
	/// <summary>
	/// A missing key gives null, the same as a stored null.
	/// </summary>
	public string GetTextTable(short key)
	{
		string value;
		textTable_.TryGetValue(key, out value);
		return value;
	}
	public void SetTextTable(short key, string value)
	{
		textTable_[key] = value;
	}
	public player_crew_table_info GetCrewTableInfo()
	{
		return crewTableInfo_;
	}
	public void SetCrewTableInfo(player_crew_table_info value)
	{
		crewTableInfo_ = value;
	}
}
}
