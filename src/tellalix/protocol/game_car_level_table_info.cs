/*
 * Holds a table of game_car_level_info entries keyed by short and moves it to and from a binary
 * stream. Serialize writes a uint entry count, then each key followed by its value, in dictionary
 * enumeration order. Deserialize reads that same layout back, and Size predicts its byte length.
 * The copy constructor, Clone and CopyFrom all copy through MergeFrom, which stores entries by
 * key, so a repeated key keeps the last value written.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
public class game_car_level_table_info : IObjectBase
{
	// constructor
	public game_car_level_table_info()
	{
	}

	// copy constructor
	public game_car_level_table_info(game_car_level_table_info from)
	{
		// The new instance starts empty, so the merge yields a copy; the value objects are stored
		// as given and are not cloned.
		MergeFrom(from);
	}

	// RTTI
	private static TypeInfo game_car_level_table_infoTypeInfo_ = new TypeInfo(225998511, 1, "tellalix.protocol.game_car_level_table_info");
	public static TypeInfo StaticTypeInfo()
	{
		return game_car_level_table_infoTypeInfo_;
	}

	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}

	public IObjectBase NewInstance()
	{
		return new game_car_level_table_info();
	}

	public IObjectBase Clone()
	{
		return new game_car_level_table_info(this);
	}

	// fields
	private Dictionary<short, game_car_level_info> levelTable_ = new Dictionary<short, game_car_level_info>();

	// methods
	public void Clear()
	{
		levelTable_.Clear();
	}

	public bool Initialized()
	{
		return true;
	}

	public int Size()
	{
		int size = 0;
		size += 4; // length
		// Each short key takes two bytes; the values vary in size and are added below. Example: 3
		// entries give 4 + 6 plus the three value sizes.
		size += 2 * levelTable_.Count;
		foreach (KeyValuePair<short, game_car_level_info> levelTable_in_loop in levelTable_)
		{
			size += Internal.Size(levelTable_in_loop.Value);
		}
		return size;
	}

	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((game_car_level_table_info)from);
	}

	public void CopyFrom(game_car_level_table_info from)
	{
		if (from == this) return;
		// Without the self-check above, Clear would empty the source before MergeFrom could read
		// it.
		Clear();
		MergeFrom(from);
	}

	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((game_car_level_table_info)from);
	}

	public void MergeFrom(game_car_level_table_info from)
	{
		if (from == this) return;
		foreach (KeyValuePair<short, game_car_level_info> levelTable_item in from.GetLevelTable())
		{
			SetLevelTable(levelTable_item.Key, levelTable_item.Value);
		}
	}

	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		uint __levelTable_count = (uint)levelTable_.Count;
		if (!Internal.Serialize(writer, __levelTable_count)) return false;
		foreach (KeyValuePair<short, game_car_level_info> levelTable_item in levelTable_)
		{
			if (!Internal.Serialize(writer, levelTable_item.Key)) return false;
			if (!Internal.Serialize(writer, levelTable_item.Value)) return false;
		}

		return true;
	}

	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		uint __levelTable_count = 0u;
		// Entries are added to whatever the table already holds, so call Clear first for a fresh
		// read. If a read fails, the entries read so far stay in the table.
		if (!Internal.Deserialize(reader, out __levelTable_count)) return false;
		for (uint __levelTable_i = 0u; __levelTable_i < __levelTable_count; __levelTable_i++)
		{
			short levelTable_key = 0;
			if (!Internal.Deserialize(reader, out levelTable_key)) return false;
			game_car_level_info levelTable_value = new game_car_level_info();
			if (!Internal.Deserialize(reader, levelTable_value)) return false;
			SetLevelTable(levelTable_key, levelTable_value);
		}

		return true;
	}

	public Dictionary<short, game_car_level_info> GetLevelTable()
	{
		return levelTable_;
	}

	public bool GetLevelTable(short key, out game_car_level_info value)
	{
		return levelTable_.TryGetValue(key, out value);
	}

	public void SetLevelTable(short key, game_car_level_info value)
	{
		levelTable_[key] = value;
	}
}
}
