/*
 * Holds a map from Int16 keys to game_lang_info string tables, so one object carries several
 * string tables under separate keys, and moves it to and from a binary stream. Serialize writes
 * the entry count and then each key followed by its game_lang_info, which writes its own count and
 * strings. Deserialize rebuilds a new game_lang_info for each entry from that layout. Size adds 4
 * for the count, 2 per key and each nested table's reported size.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
public class game_lang_table_info : IObjectBase
{
	private Dictionary<Int16,game_lang_info> langTable_ = new Dictionary<Int16,game_lang_info>();
	public game_lang_table_info() {}
	public game_lang_table_info(game_lang_table_info from)
	{
		MergeFrom(from);
	}
	private static TypeInfo game_lang_table_infoTypeInfo_ =  new TypeInfo(150145423, 1,"tellalix.protocol.game_lang_table_info");
	public static TypeInfo StaticTypeInfo()
	{
		return game_lang_table_infoTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new game_lang_table_info();
	}
	public IObjectBase Clone()
	{
		return new game_lang_table_info(this);
	}
	public void Clear()
	{
		this.langTable_.Clear();
	}
	public Boolean Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		size += 4;//序列化map a2 Int16 a3 Object大小
		size += 2 * this.langTable_.Count;
		foreach (var item in this.langTable_)
		{
			size += Internal.Size(item.Value);
		}
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((game_lang_table_info)from);
	}
	public void CopyFrom(game_lang_table_info from)
	{
		// Returning early on a self-copy stops Clear from emptying the source before it is read.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((game_lang_table_info)from);
	}
	public void MergeFrom(game_lang_table_info from)
	{
		if (from == this) return;
		// map
		foreach (KeyValuePair<Int16,game_lang_info> item in from.GetLangTable())
		{
			this.SetLangTable(item.Key, item.Value);		
		}
	}
	public Boolean Serialize(Stream stream)
	{
		BinaryWriter bw = new BinaryWriter(stream);
		UInt32 langTable_count = (UInt32)this.langTable_.Count;
		if (!Internal.Serialize(bw, langTable_count)) return false;
		foreach (KeyValuePair<Int16,game_lang_info> item in this.langTable_)
		{
			if (!Internal.Serialize(bw, item.Key)) return false;
			if (!Internal.Serialize(bw, item.Value)) return false;
		}
		return true;
	}
	public Boolean Deserialize(Stream stream)
	{
		BinaryReader br = new BinaryReader(stream);
		UInt32 langTable_count = 0;
		// New entries are added without clearing the map, and a repeated key keeps its last table.
		// A false return leaves earlier entries stored.
		if (!Internal.Deserialize(br, out langTable_count)) return false;
		for (UInt32 i = 0; i < langTable_count; ++ i)
		{
			Int16 key = 0;
			if (!Internal.Deserialize(br, out key)) return false;
			game_lang_info value = new game_lang_info();
			if (!Internal.Deserialize(br, value)) return false;
			this.SetLangTable(key, value);
		}
		return true;
	}
	public Dictionary<Int16,game_lang_info> GetLangTable()
	{
		// Returns the live dictionary, so changes made through it change this object.
		return this.langTable_;
	}
	public bool GetLangTable(Int16 key, out game_lang_info value)
	{
		return this.langTable_.TryGetValue(key, out value);
	}
	public void SetLangTable(Int16 key, game_lang_info value)
	{
		this.langTable_[key] = value;
	}
}
}
