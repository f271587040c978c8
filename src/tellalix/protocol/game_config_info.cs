/*
 * Holds two maps keyed by Int16, one of Int32 values and one of strings, and writes them to a
 * binary stream as two count-prefixed sections, with the Int32 section first. Deserialize must
 * read the sections in that same order. Size adds up both sections and sizes each string with the
 * UTF-8 helper that matches SerializeUTF8String. MergeFrom overwrites keys present in both objects
 * and keeps the rest; CopyFrom clears first, and Clone copies through the constructor.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
public class game_config_info : IObjectBase
{
	// Trophies of the stage achievement ranks S, A, B and experience of ranks C and D.
	public enum KEYS
	{
		/// <summary>
		/// Each member takes its value from an existing prop constant, so these names alias
		/// existing prop keys rather than adding new values.
		/// </summary>
		STAGE_ACHIEVE_PERFECT = prop.stage_s_rank_trophy,
		STAGE_ACHIEVE_GOOD = prop.stage_a_rank_trophy,
		STAGE_ACHIEVE_NEXT_TIME = prop.stage_b_rank_trophy,
		STAGE_ACHIEVE_BAD = prop.stage_c_rank_exp,
		STAGE_ACHIEVE_TRY_AGAIN = prop.stage_d_rank_exp,
	}
	private Dictionary<Int16,Int32> propTable_ = new Dictionary<Int16,Int32>();
	private Dictionary<Int16,String> textTable_ = new Dictionary<Int16,String>();
	public game_config_info() {}
	public game_config_info(game_config_info from)
	{
		MergeFrom(from);
	}
	private static TypeInfo game_config_infoTypeInfo_ =  new TypeInfo(241663743, 1,"tellalix.protocol.game_config_info");
	public static TypeInfo StaticTypeInfo()
	{
		return game_config_infoTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new game_config_info();
	}
	public IObjectBase Clone()
	{
		return new game_config_info(this);
	}
	public void Clear()
	{
		this.propTable_.Clear();
		this.textTable_.Clear();
	}
	public Boolean Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		size += 4;//序列化map a2 Int16 a3 Int32大小
		size += 2 * this.propTable_.Count;
		size += 4 * this.propTable_.Count;
		// The string section costs 4 bytes for its count, plus 2 per key, plus each string's
		// encoded size. If the string encoding used by Serialize changes, this helper must change
		// with it.
		size += 4;//序列化map a2 Int16 a3 String大小
		size += 2 * this.textTable_.Count;
		foreach (var item in this.textTable_)
		{
			size += Internal.SizeUTF8String(item.Value);
		}
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((game_config_info)from);
	}
	public void CopyFrom(game_config_info from)
	{
		// Guards the Clear below: copying from itself would otherwise empty both tables before the
		// merge reads them.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((game_config_info)from);
	}
	public void MergeFrom(game_config_info from)
	{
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
		// Reads add to the existing tables without clearing them, so a key repeated in the stream
		// keeps its last value. A false return can leave the first section partly or fully loaded.
		if (!Internal.Deserialize(br, out propTable_count)) return false;
		for (UInt32 i = 0; i < propTable_count; ++ i)
		{
			Int16 key = 0;
			if (!Internal.Deserialize(br, out key)) return false;
			Int32 value = 0;
			if (!Internal.Deserialize(br, out value)) return false;
			this.SetPropTable(key, value);
		}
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
		// Returns 0 when the key is missing; the out overload above tells a missing key apart from
		// a stored 0.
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
		var result = string.Empty;
		// TryGetValue sets the out value to null on a miss, so the result is reset to keep the
		// empty-string default.
		if (!this.textTable_.TryGetValue(key, out result)) result = string.Empty;
		return result;
	}
	public void SetTextTable(Int16 key, String value)
	{
		this.textTable_[key] = value;
	}
}
}
