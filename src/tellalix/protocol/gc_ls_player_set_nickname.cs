using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// Request of player_set_nickname (sent from GameOptionsUIManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_player_set_nickname_req : IObjectBase
{
	/// <summary>
	/// The wire order is requestInfo_, moneyInfo_, then the text table. Serialize, Deserialize and
	/// Size all follow it.
	/// </summary>
	private player_request_info requestInfo_ = new player_request_info();
	private player_money_info moneyInfo_ = new player_money_info();
	/// <summary>
	/// Each short key holds one text. Setting an existing key replaces its text.
	/// </summary>
	private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
	public gc_ls_player_set_nickname_req() {}
	public gc_ls_player_set_nickname_req(gc_ls_player_set_nickname_req from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_player_set_nickname_reqTypeInfo_ = new TypeInfo(184348001, 1, "tellalix.protocol.gc_ls_player_set_nickname_req");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_set_nickname_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_player_set_nickname_req();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_player_set_nickname_req(this);
	}
	public void Clear()
	{
		requestInfo_.Clear();
		moneyInfo_.Clear();
		textTable_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		size += Internal.Size(requestInfo_);
		size += Internal.Size(moneyInfo_);
		// This counts 4 bytes for the uint entry count plus 2 per short key, before the strings.
		// For example, 3 entries give 4 + 6 = 10 bytes plus each string's encoded size.
		size += 4 + 2 * textTable_.Count;
		foreach (KeyValuePair<short, string> item in textTable_) size += Internal.SizeUnicodeString(item.Value);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_player_set_nickname_req)from);
	}
	public void CopyFrom(gc_ls_player_set_nickname_req from)
	{
		// Clear runs first here, so without the guard a self-copy would wipe every field.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_set_nickname_req)from);
	}
	public void MergeFrom(gc_ls_player_set_nickname_req from)
	{
		if (from == this) return;
		SetRequestInfo(from.GetRequestInfo());
		SetMoneyInfo(from.GetMoneyInfo());
		// Entries are copied one by one. Keys already present are overwritten, and keys found only
		// here are kept. Unlike requestInfo_ and moneyInfo_, the dictionary itself is not shared
		// with the source.
		foreach (KeyValuePair<short, string> item in from.GetTextTable()) SetTextTable(item.Key, item.Value);
	}
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, requestInfo_)) return false;
		if (!Internal.Serialize(writer, moneyInfo_)) return false;
		// The count goes first so the reader knows how many key/text pairs follow. Entry order
		// follows dictionary enumeration, which is unspecified, but the reader stores entries by
		// key, so order carries no meaning.
		if (!Internal.Serialize(writer, (uint)textTable_.Count)) return false;
		foreach (KeyValuePair<short, string> item in textTable_)
		{
			if (!Internal.Serialize(writer, item.Key)) return false;
			if (!Internal.SerializeUnicodeString(writer, item.Value)) return false;
		}
		return true;
	}
	/// <summary>
	/// The table is not emptied first. Entries already present stay unless the stream sends the
	/// same key, so reuse needs Clear beforehand.
	/// </summary>
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		uint count = 0;
		if (!Internal.Deserialize(reader, requestInfo_)) return false;
		if (!Internal.Deserialize(reader, moneyInfo_)) return false;
		if (!Internal.Deserialize(reader, out count)) return false;
		// If the stream runs short, the loop returns false partway and leaves the pairs read so
		// far in the table.
		for (uint i = 0; i < count; ++i)
		{
			short key;
			if (!Internal.Deserialize(reader, out key)) return false;
			string value;
			if (!Internal.DeserializeUnicodeString(reader, out value)) return false;
			SetTextTable(key, value);
		}
		return true;
	}
	public player_request_info GetRequestInfo()
	{
		return requestInfo_;
	}
	public void SetRequestInfo(player_request_info value)
	{
		requestInfo_ = value;
	}
	public player_money_info GetMoneyInfo()
	{
		return moneyInfo_;
	}
	public void SetMoneyInfo(player_money_info value)
	{
		moneyInfo_ = value;
	}
	/// <summary>
	/// This returns the live dictionary, so changes made through it are serialized.
	/// </summary>
	public Dictionary<short, string> GetTextTable()
	{
		return textTable_;
	}
	public bool GetTextTable(short key, out string value)
	{
		return textTable_.TryGetValue(key, out value);
	}
	/// <summary>
	/// This returns null both for a missing key and for a stored null. The bool overload tells the
	/// two apart.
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
}
/// <summary>
/// Answer to gc_ls_player_set_nickname_req (read in GameOptionsUIManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_player_set_nickname_ans : IObjectBase
{
	/// <summary>
	/// On the wire, the table sits between result_ and moneyInfo_. In the request, moneyInfo_ comes
	/// before the table.
	/// </summary>
	private short result_;
	private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
	private player_money_info moneyInfo_ = new player_money_info();
	public gc_ls_player_set_nickname_ans() {}
	public gc_ls_player_set_nickname_ans(gc_ls_player_set_nickname_ans from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_player_set_nickname_ansTypeInfo_ = new TypeInfo(157698211, 1, "tellalix.protocol.gc_ls_player_set_nickname_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_set_nickname_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_player_set_nickname_ans();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_player_set_nickname_ans(this);
	}
	public void Clear()
	{
		result_ = 0;
		textTable_.Clear();
		moneyInfo_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		size += Internal.Size(result_);
		// The table layout matches the request: a 4-byte count, 2 bytes per key, then the strings.
		size += 4 + 2 * textTable_.Count;
		foreach (KeyValuePair<short, string> item in textTable_) size += Internal.SizeUnicodeString(item.Value);
		size += Internal.Size(moneyInfo_);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_player_set_nickname_ans)from);
	}
	public void CopyFrom(gc_ls_player_set_nickname_ans from)
	{
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_set_nickname_ans)from);
	}
	public void MergeFrom(gc_ls_player_set_nickname_ans from)
	{
		if (from == this) return;
		SetResult(from.GetResult());
		foreach (KeyValuePair<short, string> item in from.GetTextTable()) SetTextTable(item.Key, item.Value);
		// moneyInfo_ is shared with the source by reference, while the table entries are copied.
		SetMoneyInfo(from.GetMoneyInfo());
	}
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, result_)) return false;
		if (!Internal.Serialize(writer, (uint)textTable_.Count)) return false;
		foreach (KeyValuePair<short, string> item in textTable_)
		{
			if (!Internal.Serialize(writer, item.Key)) return false;
			if (!Internal.SerializeUnicodeString(writer, item.Value)) return false;
		}
		if (!Internal.Serialize(writer, moneyInfo_)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		uint count = 0;
		if (!Internal.Deserialize(reader, out result_)) return false;
		// The table is read between result_ and moneyInfo_. Moving either read shifts every field
		// after it.
		if (!Internal.Deserialize(reader, out count)) return false;
		for (uint i = 0; i < count; ++i)
		{
			short key;
			if (!Internal.Deserialize(reader, out key)) return false;
			string value;
			if (!Internal.DeserializeUnicodeString(reader, out value)) return false;
			SetTextTable(key, value);
		}
		if (!Internal.Deserialize(reader, moneyInfo_)) return false;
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
	public Dictionary<short, string> GetTextTable()
	{
		return textTable_;
	}
	public bool GetTextTable(short key, out string value)
	{
		return textTable_.TryGetValue(key, out value);
	}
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
	public player_money_info GetMoneyInfo()
	{
		return moneyInfo_;
	}
	public void SetMoneyInfo(player_money_info value)
	{
		moneyInfo_ = value;
	}
}
}
