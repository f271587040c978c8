/*
 * Maps short keys to game_gacha_info objects and reads or writes the whole map as a uint count
 * followed by each entry's key and nested object. Size is 4 bytes for the count, 2 per key, plus
 * Internal.Size of each nested entry. Copies made by the copy constructor, Clone, CopyFrom or
 * MergeFrom hold the same game_gacha_info instances as the source, because values are stored
 * without cloning.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
public class game_gacha_table_info : IObjectBase
{
	// constructor
	public game_gacha_table_info()
	{
	}

	// copy constructor
	public game_gacha_table_info(game_gacha_table_info from)
	{
		MergeFrom(from);
	}

	// RTTI
	private static TypeInfo game_gacha_table_infoTypeInfo_ = new TypeInfo(54139599, 1, "tellalix.protocol.game_gacha_table_info");
	public static TypeInfo StaticTypeInfo()
	{
		return game_gacha_table_infoTypeInfo_;
	}

	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}

	public IObjectBase NewInstance()
	{
		return new game_gacha_table_info();
	}

	public IObjectBase Clone()
	{
		return new game_gacha_table_info(this);
	}

	// fields
	private Dictionary<short, game_gacha_info> gachaTable_ = new Dictionary<short, game_gacha_info>();

	// methods
	public void Clear()
	{
		gachaTable_.Clear();
	}

	public bool Initialized()
	{
		return true;
	}

	public int Size()
	{
		int size = 0;
		size += 4; // length
		size += 2 * gachaTable_.Count;
		foreach (KeyValuePair<short, game_gacha_info> gachaTable_in_loop in gachaTable_)
		{
			size += Internal.Size(gachaTable_in_loop.Value);
		}
		return size;
	}

	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((game_gacha_table_info)from);
	}

	public void CopyFrom(game_gacha_table_info from)
	{
		if (from == this) return;
		// Without the self-check above, Clear would wipe the source table before MergeFrom could
		// copy it.
		Clear();
		MergeFrom(from);
	}

	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((game_gacha_table_info)from);
	}

	public void MergeFrom(game_gacha_table_info from)
	{
		if (from == this) return;
		foreach (KeyValuePair<short, game_gacha_info> gachaTable_item in from.GetGachaTable())
		{
			SetGachaTable(gachaTable_item.Key, gachaTable_item.Value);
		}
	}

	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		uint __gachaTable_count = (uint)gachaTable_.Count;
		if (!Internal.Serialize(writer, __gachaTable_count)) return false;
		foreach (KeyValuePair<short, game_gacha_info> gachaTable_item in gachaTable_)
		{
			if (!Internal.Serialize(writer, gachaTable_item.Key)) return false;
			if (!Internal.Serialize(writer, gachaTable_item.Value)) return false;
		}

		return true;
	}

	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		uint __gachaTable_count = 0u;
		// On failure the method returns false and keeps any entries already added; existing
		// entries are not cleared first.
		if (!Internal.Deserialize(reader, out __gachaTable_count)) return false;
		for (uint __gachaTable_i = 0u; __gachaTable_i < __gachaTable_count; __gachaTable_i++)
		{
			short gachaTable_key = 0;
			if (!Internal.Deserialize(reader, out gachaTable_key)) return false;
			// A new game_gacha_info for each entry keeps the entries from sharing one object; a
			// repeated key replaces the earlier value.
			game_gacha_info gachaTable_value = new game_gacha_info();
			if (!Internal.Deserialize(reader, gachaTable_value)) return false;
			SetGachaTable(gachaTable_key, gachaTable_value);
		}

		return true;
	}

	public Dictionary<short, game_gacha_info> GetGachaTable()
	{
		// Returns the live dictionary, so changes made through it affect this table and its next
		// Serialize.
		return gachaTable_;
	}

	public bool GetGachaTable(short key, out game_gacha_info value)
	{
		return gachaTable_.TryGetValue(key, out value);
	}

	public void SetGachaTable(short key, game_gacha_info value)
	{
		gachaTable_[key] = value;
	}
}
}
