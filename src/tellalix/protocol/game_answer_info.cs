/*
 * Holds a map from Int16 keys to Int32 values and moves it to and from a binary stream as a count
 * followed by key/value pairs. Size predicts the length of the bytes Serialize writes. CopyFrom
 * clears the table and then merges, and Clone and the copy constructor merge into a fresh empty
 * table.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
public class game_answer_info : IObjectBase
{
	private Dictionary<Int16,Int32> propTable_ = new Dictionary<Int16,Int32>();
	public game_answer_info() {}
	public game_answer_info(game_answer_info from)
	{
		MergeFrom(from);
	}
	private static TypeInfo game_answer_infoTypeInfo_ =  new TypeInfo(233144559, 1,"tellalix.protocol.game_answer_info");
	public static TypeInfo StaticTypeInfo()
	{
		return game_answer_infoTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new game_answer_info();
	}
	public IObjectBase Clone()
	{
		return new game_answer_info(this);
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
		// Example: with three entries, Size gives 4 + 2*3 + 4*3 = 22 bytes. Keep these terms in
		// step with what Serialize writes.
		size += 4;//序列化map a2 Int16 a3 Int32大小
		size += 2 * this.propTable_.Count;
		size += 4 * this.propTable_.Count;
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((game_answer_info)from);
	}
	public void CopyFrom(game_answer_info from)
	{
		// Without this check, Clear would empty the table before MergeFrom read from it, leaving
		// the object empty.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((game_answer_info)from);
	}
	public void MergeFrom(game_answer_info from)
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
		// Entries are added to whatever the table already holds, and a key read twice keeps its
		// last value. On a failed read the method returns false, and the pairs read so far stay
		// stored.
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
		// Returns 0 for a missing key, so a stored 0 and an absent key look alike; the out
		// overload tells them apart.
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
