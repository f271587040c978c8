/*
 * Holds a map from Int16 keys to strings and writes it as a count followed by key/string pairs.
 * Each string is encoded with the Unicode helpers rather than the UTF-8 ones that game_config_info
 * uses. Size must use SizeUnicodeString to match what SerializeUnicodeString writes, and
 * Deserialize reads strings back with the matching Unicode reader. Copying, cloning and merging
 * all pass through SetTextTable, so later keys overwrite earlier ones.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
public class game_lang_info : IObjectBase
{
	private Dictionary<Int16,String> textTable_ = new Dictionary<Int16,String>();
	public game_lang_info() {}
	public game_lang_info(game_lang_info from)
	{
		MergeFrom(from);
	}
	private static TypeInfo game_lang_infoTypeInfo_ =  new TypeInfo(172256895, 1,"tellalix.protocol.game_lang_info");
	public static TypeInfo StaticTypeInfo()
	{
		return game_lang_infoTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new game_lang_info();
	}
	public IObjectBase Clone()
	{
		return new game_lang_info(this);
	}
	public void Clear()
	{
		this.textTable_.Clear();
	}
	public Boolean Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		size += 4;//序列化map a2 Int16 a3 String大小
		size += 2 * this.textTable_.Count;
		// Example: an empty table sizes to 4 bytes, the count alone. Each entry adds 2 for the key
		// plus the Unicode-encoded size of its string.
		foreach (var item in this.textTable_)
		{
			size += Internal.SizeUnicodeString(item.Value);
		}
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((game_lang_info)from);
	}
	public void CopyFrom(game_lang_info from)
	{
		// Without this early return, Clear would wipe the table that the merge is about to read.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((game_lang_info)from);
	}
	public void MergeFrom(game_lang_info from)
	{
		if (from == this) return;
		// map
		foreach (KeyValuePair<Int16,String> item in from.GetTextTable())
		{
			this.SetTextTable(item.Key, item.Value);		
		}
	}
	public Boolean Serialize(Stream stream)
	{
		BinaryWriter bw = new BinaryWriter(stream);
		UInt32 textTable_count = (UInt32)this.textTable_.Count;
		if (!Internal.Serialize(bw, textTable_count)) return false;
		foreach (KeyValuePair<Int16,String> item in this.textTable_)
		{
			if (!Internal.Serialize(bw, item.Key)) return false;
			if (!Internal.SerializeUnicodeString(bw, item.Value)) return false;
		}
		return true;
	}
	public Boolean Deserialize(Stream stream)
	{
		BinaryReader br = new BinaryReader(stream);
		UInt32 textTable_count = 0;
		// Entries are merged into the current table rather than replacing it, and a false return
		// keeps any pairs already read.
		if (!Internal.Deserialize(br, out textTable_count)) return false;
		for (UInt32 i = 0; i < textTable_count; ++ i)
		{
			Int16 key = 0;
			if (!Internal.Deserialize(br, out key)) return false;
			String value = String.Empty;
			if (!Internal.DeserializeUnicodeString(br, out value)) return false;
			this.SetTextTable(key, value);
		}
		return true;
	}
	public Dictionary<Int16,String> GetTextTable()
	{
		return this.textTable_;
	}
	public bool GetTextTable(Int16 key, out String value)
	{
		return this.textTable_.TryGetValue(key, out value);
	}
	public String GetTextTable(Int16 key)
	{
		var result = string.Empty;
		// On a miss TryGetValue leaves result null, so it is set back to the empty string.
		if (!this.textTable_.TryGetValue(key, out result)) result = string.Empty;
		return result;
	}
	public void SetTextTable(Int16 key, String value)
	{
		this.textTable_[key] = value;
	}
}
}
