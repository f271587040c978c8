/*
 * Holds a map from Int16 keys to Int32 values for a request and moves it to and from a binary
 * stream as a count followed by key/value pairs. The public constants name Int16 keys, and
 * PLATFORM_NO and the nested PT constant hold the same value. Size mirrors the layout that
 * Serialize writes. CopyFrom, Clone and the copy constructor all fill the table through MergeFrom.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
public class game_request_info : IObjectBase
{
	// Request keys of the coin shop list request.
	public const Int16 ITEM_TYPE = 25027;
	public const Int16 PLATFORM_NO = prop.platform_no;
	public static class game_request_info_field
	{
		public const Int16 PT = prop.platform_no;
	}
	private Dictionary<Int16,Int32> propTable_ = new Dictionary<Int16,Int32>();
	public game_request_info() {}
	public game_request_info(game_request_info from)
	{
		MergeFrom(from);
	}
	private static TypeInfo game_request_infoTypeInfo_ =  new TypeInfo(10788895, 1,"tellalix.protocol.game_request_info");
	public static TypeInfo StaticTypeInfo()
	{
		return game_request_infoTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new game_request_info();
	}
	public IObjectBase Clone()
	{
		return new game_request_info(this);
	}
	public void Clear()
	{
		this.propTable_.Clear();
	}
	public Boolean Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		// Example: a request with ITEM_TYPE and PLATFORM_NO set has two entries and sizes to 4 + 4
		// + 8 = 16 bytes.
		size += 4;//序列化map a2 Int16 a3 Int32大小
		size += 2 * this.propTable_.Count;
		size += 4 * this.propTable_.Count;
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((game_request_info)from);
	}
	public void CopyFrom(game_request_info from)
	{
		// Without this check, a self-copy would clear the table and then merge nothing back.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((game_request_info)from);
	}
	public void MergeFrom(game_request_info from)
	{
		if (from == this) return;
		// map
		foreach (KeyValuePair<Int16,Int32> item in from.GetPropTable())
		{
			this.SetPropTable(item.Key, item.Value);		
		}
	}
	public Boolean Serialize(Stream stream)
	{
		BinaryWriter bw = new BinaryWriter(stream);
		UInt32 propTable_count = (UInt32)this.propTable_.Count;
		if (!Internal.Serialize(bw, propTable_count)) return false;
		foreach (KeyValuePair<Int16,Int32> item in this.propTable_)
		{
			if (!Internal.Serialize(bw, item.Key)) return false;
			if (!Internal.Serialize(bw, item.Value)) return false;
		}
		return true;
	}
	public Boolean Deserialize(Stream stream)
	{
		BinaryReader br = new BinaryReader(stream);
		UInt32 propTable_count = 0;
		// Pairs are added to the current table without clearing it. A repeated key keeps its last
		// value, and a false return keeps the pairs already read.
		if (!Internal.Deserialize(br, out propTable_count)) return false;
		for (UInt32 i = 0; i < propTable_count; ++ i)
		{
			Int16 key = 0;
			if (!Internal.Deserialize(br, out key)) return false;
			Int32 value = 0;
			if (!Internal.Deserialize(br, out value)) return false;
			this.SetPropTable(key, value);
		}
		return true;
	}
	public Dictionary<Int16,Int32> GetPropTable()
	{
		return this.propTable_;
	}
	public bool GetPropTable(Int16 key, out Int32 value)
	{
		return this.propTable_.TryGetValue(key, out value);
	}
	public Int32 GetPropTable(Int16 key)
	{
		// A missing key yields 0, the same as a stored 0; the out overload distinguishes the two.
		var result = 0;
		this.propTable_.TryGetValue(key, out result);
		return result;
	}
	public void SetPropTable(Int16 key, Int32 value)
	{
		this.propTable_[key] = value;
	}
}
}
