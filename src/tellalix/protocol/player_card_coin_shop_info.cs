using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// One card of the coin shop: a property table.
/// </summary>
public class player_card_coin_shop_info : IObjectBase
{
	/// <summary>Keys of the property table that the game reads by name.</summary>
	public enum PropTableIndex
	{
		/// <summary>
		/// These values are tellalix.prop codes. Cast them to short to look them up in the property
		/// table.
		/// </summary>
		PARTS_ID = tellalix.prop.card_no,
		PARTS_LEVEL = tellalix.prop.open_lv,
	}
	private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
	public player_card_coin_shop_info() {}
	public player_card_coin_shop_info(player_card_coin_shop_info from)
	{
		MergeFrom(from);
	}
	private static TypeInfo player_card_coin_shop_infoTypeInfo_ = new TypeInfo(194855791, 1, "tellalix.protocol.player_card_coin_shop_info");
	public static TypeInfo StaticTypeInfo()
	{
		return player_card_coin_shop_infoTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new player_card_coin_shop_info();
	}
	public IObjectBase Clone()
	{
		return new player_card_coin_shop_info(this);
	}
	public void Clear()
	{
		propTable_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		// This counts a 4-byte uint count, then 6 bytes (a short key and an int value) per pair.
		// For example, three properties give 4 + 18 = 22 bytes.
		size += 4 + 6 * propTable_.Count;
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((player_card_coin_shop_info)from);
	}
	public void CopyFrom(player_card_coin_shop_info from)
	{
		// Without this check, Clear would empty the source before MergeFrom reads it.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((player_card_coin_shop_info)from);
	}
	public void MergeFrom(player_card_coin_shop_info from)
	{
		if (from == this) return;
		foreach (KeyValuePair<short, int> item in from.GetPropTable()) SetPropTable(item.Key, item.Value);
	}
	public bool Serialize(Stream stream)
	{
		// The writer is not disposed, since disposing a BinaryWriter closes the stream it writes
		// to.
		BinaryWriter writer = new BinaryWriter(stream);
		// Deserialize reads this same order: the count, then key/value pairs in dictionary
		// enumeration order.
		if (!Internal.Serialize(writer, (uint)propTable_.Count)) return false;
		foreach (KeyValuePair<short, int> item in propTable_)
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
		// The table is not cleared first, so a repeated key keeps the last value, and a failure
		// leaves the pairs read so far in the table.
		if (!Internal.Deserialize(reader, out count)) return false;
		for (uint i = 0; i < count; ++i)
		{
			short key;
			if (!Internal.Deserialize(reader, out key)) return false;
			int value;
			if (!Internal.Deserialize(reader, out value)) return false;
			SetPropTable(key, value);
		}
		return true;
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
	/// A missing key gives 0, the same as a stored 0. Use the out overload to tell the two apart.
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
}
/// <summary>
/// The coin shop: its cards by slot.
/// </summary>
public class player_card_coin_shop_table_info : IObjectBase
{
	/// <summary>
	/// Keyed by slot. Setting an existing slot replaces its card.
	/// </summary>
	private Dictionary<short, player_card_coin_shop_info> coinShopTable_ = new Dictionary<short, player_card_coin_shop_info>();
	public player_card_coin_shop_table_info() {}
	public player_card_coin_shop_table_info(player_card_coin_shop_table_info from)
	{
		MergeFrom(from);
	}
	private static TypeInfo player_card_coin_shop_table_infoTypeInfo_ = new TypeInfo(188717039, 1, "tellalix.protocol.player_card_coin_shop_table_info");
	public static TypeInfo StaticTypeInfo()
	{
		return player_card_coin_shop_table_infoTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new player_card_coin_shop_table_info();
	}
	public IObjectBase Clone()
	{
		return new player_card_coin_shop_table_info(this);
	}
	public void Clear()
	{
		coinShopTable_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		// This counts a 4-byte count and 2 bytes per slot key, plus each card's Size. For example,
		// one card with three properties gives 4 + 2 + 22 = 28.
		size += 4 + 2 * coinShopTable_.Count;
		foreach (KeyValuePair<short, player_card_coin_shop_info> item in coinShopTable_) size += Internal.Size(item.Value);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((player_card_coin_shop_table_info)from);
	}
	public void CopyFrom(player_card_coin_shop_table_info from)
	{
		// Without this check, Clear would empty the source before MergeFrom reads it.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((player_card_coin_shop_table_info)from);
	}
	public void MergeFrom(player_card_coin_shop_table_info from)
	{
		if (from == this) return;
		// Cards are stored by reference, so both tables share them, and changing one card's
		// properties shows in both.
		foreach (KeyValuePair<short, player_card_coin_shop_info> item in from.GetCoinShopTable()) SetCoinShopTable(item.Key, item.Value);
	}
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, (uint)coinShopTable_.Count)) return false;
		foreach (KeyValuePair<short, player_card_coin_shop_info> item in coinShopTable_)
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
			// Each slot gets a fresh card, so entries read here share nothing with one another.
			player_card_coin_shop_info value = new player_card_coin_shop_info();
			if (!Internal.Deserialize(reader, value)) return false;
			SetCoinShopTable(key, value);
		}
		return true;
	}
	public Dictionary<short, player_card_coin_shop_info> GetCoinShopTable()
	{
		// This is the live dictionary, so changes to it change this object.
		return coinShopTable_;
	}
	public bool GetCoinShopTable(short key, out player_card_coin_shop_info value)
	{
		return coinShopTable_.TryGetValue(key, out value);
	}
	public void SetCoinShopTable(short key, player_card_coin_shop_info value)
	{
		coinShopTable_[key] = value;
	}
}
}
