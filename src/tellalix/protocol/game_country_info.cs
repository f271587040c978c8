/*
 * Holds a country record as two keyed tables, Int16 keys to Int32 values and Int16 keys to
 * strings, and moves it to and from a binary stream. Serialize writes each table as a count
 * followed by key/value pairs, the Int32 table first, and Deserialize reads them back in that same
 * order. Size adds up the bytes this layout takes. CopyFrom clears and then merges, while
 * MergeFrom and Deserialize add to the existing entries and overwrite equal keys.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
/// <summary>
/// Country record with an Int32 table and a UTF-8 text table, written in that order.
/// </summary>
public class game_country_info : IObjectBase
{
	private Dictionary<Int16,Int32> propTable_ = new Dictionary<Int16,Int32>();
	private Dictionary<Int16,String> textTable_ = new Dictionary<Int16,String>();
	public game_country_info() {}
	public game_country_info(game_country_info from)
	{
		MergeFrom(from);
	}
	/// <summary>
	/// One descriptor shared by all instances; StaticTypeInfo and RuntimeTypeInfo both return it.
	/// </summary>
	private static TypeInfo game_country_infoTypeInfo_ =  new TypeInfo(14593647, 1,"tellalix.protocol.game_country_info");
	public static TypeInfo StaticTypeInfo()
	{
		return game_country_infoTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new game_country_info();
	}
	public IObjectBase Clone()
	{
		// Clone builds new dictionaries through the copy constructor, but the string values are
		// shared by reference.
		return new game_country_info(this);
	}
	public void Clear()
	{
		this.propTable_.Clear();
		this.textTable_.Clear();
	}
	/// <summary>
	/// Always true, since no field is required.
	/// </summary>
	public Boolean Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		// A 4-byte count plus 6 bytes per Int32 entry, then a second 4-byte count plus a 2-byte
		// key and the UTF-8 size of each string.
		size += 4;//序列化map a2 Int16 a3 Int32大小
		size += 2 * this.propTable_.Count;
		size += 4 * this.propTable_.Count;
		size += 4;//序列化map a2 Int16 a3 String大小
		size += 2 * this.textTable_.Count;
		// For example, two Int32 entries and one text entry give 4 + 4 + 8 + 4 + 2 = 22 bytes plus
		// that string's UTF-8 size.
		foreach (var item in this.textTable_)
		{
			size += Internal.SizeUTF8String(item.Value);
		}
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((game_country_info)from);
	}
	public void CopyFrom(game_country_info from)
	{
		// Skipping self-copy keeps Clear from emptying the source mid-copy.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((game_country_info)from);
	}
	public void MergeFrom(game_country_info from)
	{
		// Merging into itself does nothing; otherwise keys the source lacks are kept.
		if (from == this) return;
		// map
		foreach (KeyValuePair<Int16,Int32> item in from.GetPropTable())
		{
			this.SetPropTable(item.Key, item.Value);		
		}
		// map
		foreach (KeyValuePair<Int16,String> item in from.GetTextTable())
		{
			this.SetTextTable(item.Key, item.Value);		
		}
	}
	public Boolean Serialize(Stream stream)
	{
		BinaryWriter bw = new BinaryWriter(stream);
		// The count goes first so the reader knows how many pairs follow; the first failed write
		// returns false and may leave partial output in the stream.
		UInt32 propTable_count = (UInt32)this.propTable_.Count;
		if (!Internal.Serialize(bw, propTable_count)) return false;
		foreach (KeyValuePair<Int16,Int32> item in this.propTable_)
		{
			if (!Internal.Serialize(bw, item.Key)) return false;
			if (!Internal.Serialize(bw, item.Value)) return false;
		}
		UInt32 textTable_count = (UInt32)this.textTable_.Count;
		if (!Internal.Serialize(bw, textTable_count)) return false;
		foreach (KeyValuePair<Int16,String> item in this.textTable_)
		{
			if (!Internal.Serialize(bw, item.Key)) return false;
			if (!Internal.SerializeUTF8String(bw, item.Value)) return false;
		}
		return true;
	}
	public Boolean Deserialize(Stream stream)
	{
		BinaryReader br = new BinaryReader(stream);
		UInt32 propTable_count = 0;
		// Tables are not cleared first, so a false return leaves whatever entries were read before
		// the failure.
		if (!Internal.Deserialize(br, out propTable_count)) return false;
		for (UInt32 i = 0; i < propTable_count; ++ i)
		{
			Int16 key = 0;
			if (!Internal.Deserialize(br, out key)) return false;
			Int32 value = 0;
			if (!Internal.Deserialize(br, out value)) return false;
			this.SetPropTable(key, value);
		}
		// The text table must be read after the Int32 table, in the same order it was written.
		UInt32 textTable_count = 0;
		if (!Internal.Deserialize(br, out textTable_count)) return false;
		for (UInt32 i = 0; i < textTable_count; ++ i)
		{
			Int16 key = 0;
			if (!Internal.Deserialize(br, out key)) return false;
			String value = String.Empty;
			if (!Internal.DeserializeUTF8String(br, out value)) return false;
			this.SetTextTable(key, value);
		}
		return true;
	}
	/// <summary>
	/// Returns the live dictionary, so a caller's changes alter this object and its serialized
	/// output.
	/// </summary>
	public Dictionary<Int16,Int32> GetPropTable()
	{
		return this.propTable_;
	}
	public bool GetPropTable(Int16 key, out Int32 value)
	{
		return this.propTable_.TryGetValue(key, out value);
	}
	/// <summary>
	/// A missing key reads as 0, the same as a stored 0; the out overload tells them apart.
	/// </summary>
	public Int32 GetPropTable(Int16 key)
	{
		var result = 0;
		this.propTable_.TryGetValue(key, out result);
		return result;
	}
	public void SetPropTable(Int16 key, Int32 value)
	{
		this.propTable_[key] = value;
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
		// A missing key yields an empty string.
		var result = string.Empty;
		if (!this.textTable_.TryGetValue(key, out result)) result = string.Empty;
		return result;
	}
	public void SetTextTable(Int16 key, String value)
	{
		this.textTable_[key] = value;
	}
}
}
