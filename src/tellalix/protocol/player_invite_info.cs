using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// One invited friend: player number, property table and text table.
/// </summary>
public class player_invite_info : IObjectBase
{
	private long playerNo_;
	private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
	private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
	public player_invite_info() {}
	public player_invite_info(player_invite_info from)
	{
		MergeFrom(from);
	}
	private static TypeInfo player_invite_infoTypeInfo_ = new TypeInfo(237647167, 1, "tellalix.protocol.player_invite_info");
	public static TypeInfo StaticTypeInfo()
	{
		return player_invite_infoTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new player_invite_info();
	}
	public IObjectBase Clone()
	{
		return new player_invite_info(this);
	}
	public void Clear()
	{
		// The player number is zeroed along with both tables, so CopyFrom leaves nothing of the
		// previous player.
		playerNo_ = 0;
		propTable_.Clear();
		textTable_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		size += Internal.Size(playerNo_);
		// The property table takes a 4-byte count plus 6 bytes (a short key and an int value) per
		// pair.
		size += 4 + 6 * propTable_.Count;
		// The text table takes a 4-byte count plus 2 bytes per key. The string sizes are added on
		// the next line.
		size += 4 + 2 * textTable_.Count;
		foreach (KeyValuePair<short, string> item in textTable_) size += Internal.SizeUnicodeString(item.Value);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((player_invite_info)from);
	}
	public void CopyFrom(player_invite_info from)
	{
		// Without this check, Clear would empty the source before MergeFrom reads it.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((player_invite_info)from);
	}
	public void MergeFrom(player_invite_info from)
	{
		if (from == this) return;
		// The player number is always overwritten, even with 0. The tables only gain or replace
		// entries.
		SetPlayerNo(from.GetPlayerNo());
		foreach (KeyValuePair<short, int> item in from.GetPropTable()) SetPropTable(item.Key, item.Value);
		foreach (KeyValuePair<short, string> item in from.GetTextTable()) SetTextTable(item.Key, item.Value);
	}
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		// Field order is player number, property table, then text table. Deserialize must read
		// them in the same order.
		if (!Internal.Serialize(writer, playerNo_)) return false;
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
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		uint count = 0;
		// The single count variable serves both tables and is read afresh before each loop.
		if (!Internal.Deserialize(reader, out playerNo_)) return false;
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
		return true;
	}
	public long GetPlayerNo()
	{
		return playerNo_;
	}
	public void SetPlayerNo(long value)
	{
		playerNo_ = value;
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
}
/// <summary>
/// The invited friends by slot.
/// </summary>
public class player_invite_table_info : IObjectBase
{
	/// <summary>
	/// Keyed by slot. Setting an existing slot replaces its invite.
	/// </summary>
	private Dictionary<short, player_invite_info> inviteTable_ = new Dictionary<short, player_invite_info>();
	public player_invite_table_info() {}
	public player_invite_table_info(player_invite_table_info from)
	{
		MergeFrom(from);
	}
	private static TypeInfo player_invite_table_infoTypeInfo_ = new TypeInfo(5564223, 1, "tellalix.protocol.player_invite_table_info");
	public static TypeInfo StaticTypeInfo()
	{
		return player_invite_table_infoTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new player_invite_table_info();
	}
	public IObjectBase Clone()
	{
		return new player_invite_table_info(this);
	}
	public void Clear()
	{
		inviteTable_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		// This counts a 4-byte count and 2 bytes per slot key, plus each invite's own Size.
		size += 4 + 2 * inviteTable_.Count;
		foreach (KeyValuePair<short, player_invite_info> item in inviteTable_) size += Internal.Size(item.Value);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((player_invite_table_info)from);
	}
	public void CopyFrom(player_invite_table_info from)
	{
		// Without this check, Clear would empty the source before MergeFrom reads it.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((player_invite_table_info)from);
	}
	public void MergeFrom(player_invite_table_info from)
	{
		if (from == this) return;
		// Invites are stored by reference, so both tables share them.
		foreach (KeyValuePair<short, player_invite_info> item in from.GetInviteTable()) SetInviteTable(item.Key, item.Value);
	}
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, (uint)inviteTable_.Count)) return false;
		foreach (KeyValuePair<short, player_invite_info> item in inviteTable_)
		{
			if (!Internal.Serialize(writer, item.Key)) return false;
			if (!Internal.Serialize(writer, item.Value)) return false;
		}
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		uint count = 0;
		if (!Internal.Deserialize(reader, out count)) return false;
		for (uint i = 0; i < count; ++i)
		{
			short key;
			if (!Internal.Deserialize(reader, out key)) return false;
			// Each slot gets a fresh invite, so entries read here share nothing.
			player_invite_info value = new player_invite_info();
			if (!Internal.Deserialize(reader, value)) return false;
			SetInviteTable(key, value);
		}
		return true;
	}
	public Dictionary<short, player_invite_info> GetInviteTable()
	{
		return inviteTable_;
	}
	public bool GetInviteTable(short key, out player_invite_info value)
	{
		return inviteTable_.TryGetValue(key, out value);
	}
	public void SetInviteTable(short key, player_invite_info value)
	{
		inviteTable_[key] = value;
	}
}
}
