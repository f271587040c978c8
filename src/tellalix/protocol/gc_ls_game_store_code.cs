using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// Request of game_store_code (sent from IABManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_game_store_code_req : IObjectBase
{
	private game_request_info requestInfo_ = new game_request_info();
	public gc_ls_game_store_code_req() {}
	public gc_ls_game_store_code_req(gc_ls_game_store_code_req from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_game_store_code_reqTypeInfo_ = new TypeInfo(196379377, 1, "tellalix.protocol.gc_ls_game_store_code_req");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_game_store_code_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_game_store_code_req();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_game_store_code_req(this);
	}
	public void Clear()
	{
		requestInfo_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		size += Internal.Size(requestInfo_);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_game_store_code_req)from);
	}
	public void CopyFrom(gc_ls_game_store_code_req from)
	{
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_game_store_code_req)from);
	}
	public void MergeFrom(gc_ls_game_store_code_req from)
	{
		if (from == this) return;
		SetRequestInfo(from.GetRequestInfo());
	}
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, requestInfo_)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		if (!Internal.Deserialize(reader, requestInfo_)) return false;
		return true;
	}
	public game_request_info GetRequestInfo()
	{
		return requestInfo_;
	}
	public void SetRequestInfo(game_request_info value)
	{
		requestInfo_ = value;
	}
}
/// <summary>
/// Answer to gc_ls_game_store_code_req (read in IABManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_game_store_code_ans : IObjectBase
{
	private short result_;
	/// <summary>
	/// Size and Serialize read .Length and enumerate this array, so it must not be null.
	/// SetStoreCodeList(null) makes both throw NullReferenceException.
	/// </summary>
	private string[] storeCodeList_ = new string[0];
	public gc_ls_game_store_code_ans() {}
	public gc_ls_game_store_code_ans(gc_ls_game_store_code_ans from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_game_store_code_ansTypeInfo_ = new TypeInfo(137242419, 1, "tellalix.protocol.gc_ls_game_store_code_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_game_store_code_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_game_store_code_ans();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_game_store_code_ans(this);
	}
	public void Clear()
	{
		result_ = 0;
		// Replaces the array instead of clearing its elements, so an array shared through
		// MergeFrom or GetStoreCodeList keeps its contents.
		storeCodeList_ = new string[0];
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		size += Internal.Size(result_);
		// Four bytes for the uint count written ahead of the strings. An empty list sizes to
		// Internal.Size(result_) + 4.
		size += 4;
		foreach (string item in storeCodeList_) size += Internal.SizeUnicodeString(item);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_game_store_code_ans)from);
	}
	public void CopyFrom(gc_ls_game_store_code_ans from)
	{
		// Without this guard, Clear() would swap in an empty array and MergeFrom would then copy
		// that empty array onto itself.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_game_store_code_ans)from);
	}
	public void MergeFrom(gc_ls_game_store_code_ans from)
	{
		if (from == this) return;
		SetResult(from.GetResult());
		// The array reference is shared, so element changes in either message show in both.
		SetStoreCodeList(from.GetStoreCodeList());
	}
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, result_)) return false;
		// The count prefix goes first so Deserialize knows how many strings follow. A list with no
		// entries still writes a count of 0.
		if (!Internal.Serialize(writer, (uint)storeCodeList_.Length)) return false;
		foreach (string item in storeCodeList_) if (!Internal.SerializeUnicodeString(writer, item)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		uint count = 0;
		if (!Internal.Deserialize(reader, out result_)) return false;
		if (!Internal.Deserialize(reader, out count)) return false;
		// Strings are collected in a new list and assigned only after all of them are read. A
		// false return therefore keeps the previous array, though result_ is already replaced.
		List<string> storeCodeListItems = new List<string>();
		for (uint i = 0; i < count; ++i)
		{
			string item;
			if (!Internal.DeserializeUnicodeString(reader, out item)) return false;
			storeCodeListItems.Add(item);
		}
		// A count of 0 yields an empty array, never null.
		storeCodeList_ = storeCodeListItems.ToArray();
		return true;
	}
	public short GetResult()
	{
		return result_;
	}
	public void SetResult(short value)
	{
		result_ = value;
	}
	public string[] GetStoreCodeList()
	{
		return storeCodeList_;
	}
	public void SetStoreCodeList(string[] value)
	{
		storeCodeList_ = value;
	}
}
}
