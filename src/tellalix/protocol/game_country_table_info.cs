/*
 * Holds a map from Int16 keys to game_country_info objects and writes it as a count followed by
 * key/object pairs, with each object written by Internal.Serialize. Deserialize reads the same
 * layout and creates a new game_country_info for each entry before filling it. Size adds the
 * 4-byte count, 2 bytes per key and whatever Internal.Size reports for each object. Copying and
 * cloning go through MergeFrom and SetInfoTable.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
public class game_country_table_info : IObjectBase
{
	private Dictionary<Int16,game_country_info> infoTable_ = new Dictionary<Int16,game_country_info>();
	public game_country_table_info() {}
	public game_country_table_info(game_country_table_info from)
	{
		MergeFrom(from);
	}
	private static TypeInfo game_country_table_infoTypeInfo_ =  new TypeInfo(42486271, 1,"tellalix.protocol.game_country_table_info");
	public static TypeInfo StaticTypeInfo()
	{
		return game_country_table_infoTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new game_country_table_info();
	}
	public IObjectBase Clone()
	{
		return new game_country_table_info(this);
	}
	public void Clear()
	{
		this.infoTable_.Clear();
	}
	public Boolean Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		size += 4;//序列化map a2 Int16 a3 Object大小
		size += 2 * this.infoTable_.Count;
		foreach (var item in this.infoTable_)
		{
			size += Internal.Size(item.Value);
		}
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((game_country_table_info)from);
	}
	public void CopyFrom(game_country_table_info from)
	{
		// Clear followed by a merge from the same object would leave it empty, so a self-copy
		// returns early.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((game_country_table_info)from);
	}
	public void MergeFrom(game_country_table_info from)
	{
		if (from == this) return;
		// map
		foreach (KeyValuePair<Int16,game_country_info> item in from.GetInfoTable())
		{
			this.SetInfoTable(item.Key, item.Value);		
		}
	}
	public Boolean Serialize(Stream stream)
	{
		BinaryWriter bw = new BinaryWriter(stream);
		UInt32 infoTable_count = (UInt32)this.infoTable_.Count;
		if (!Internal.Serialize(bw, infoTable_count)) return false;
		foreach (KeyValuePair<Int16,game_country_info> item in this.infoTable_)
		{
			if (!Internal.Serialize(bw, item.Key)) return false;
			if (!Internal.Serialize(bw, item.Value)) return false;
		}
		return true;
	}
	public Boolean Deserialize(Stream stream)
	{
		BinaryReader br = new BinaryReader(stream);
		UInt32 infoTable_count = 0;
		// Entries are added to the existing table without clearing it, so a key seen twice keeps
		// the later object. A false return leaves earlier entries in place.
		if (!Internal.Deserialize(br, out infoTable_count)) return false;
		for (UInt32 i = 0; i < infoTable_count; ++ i)
		{
			Int16 key = 0;
			if (!Internal.Deserialize(br, out key)) return false;
			game_country_info value = new game_country_info();
			if (!Internal.Deserialize(br, value)) return false;
			this.SetInfoTable(key, value);
		}
		return true;
	}
	public Dictionary<Int16,game_country_info> GetInfoTable()
	{
		return this.infoTable_;
	}
	public bool GetInfoTable(Int16 key, out game_country_info value)
	{
		// When the key is absent, this returns false and sets value to the type's default.
		return this.infoTable_.TryGetValue(key, out value);
	}
	public void SetInfoTable(Int16 key, game_country_info value)
	{
		this.infoTable_[key] = value;
	}
}
}
