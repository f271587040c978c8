/*
 * Keeps a table from short keys to game_cup_season objects and carries it over a stream as a uint
 * count followed by each key and its season's serialized table. Size, Serialize and Deserialize
 * walk the entries in the same key-then-value layout, so a change to one must be mirrored in the
 * others. Merging copies references to the season objects into this table.
 */
using System.Collections.Generic;

namespace tellalix.protocol
{
public class game_cup_season_table_info : SpringCat.NET.Wave.IObjectBase
{
	// Constructors
	public game_cup_season_table_info() {}
	public game_cup_season_table_info(game_cup_season_table_info from) { MergeFrom(from); }

	// Static methods
	private static SpringCat.NET.Wave.TypeInfo game_cup_season_table_infoTypeInfo_ =
		new SpringCat.NET.Wave.TypeInfo(137071087u, 1, "tellalix.protocol.game_cup_season_table_info");
	public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
	{
		return game_cup_season_table_infoTypeInfo_;
	}
	public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public SpringCat.NET.Wave.IObjectBase NewInstance()
	{
		return new game_cup_season_table_info();
	}
	public SpringCat.NET.Wave.IObjectBase Clone()
	{
		return new game_cup_season_table_info(this);
	}
	public void Clear()
	{
		seasonTable_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	/// <summary>
	/// Counts 4 for the count and 2 per key, plus what Internal.Size reports for each season; two
	/// keys whose seasons report 22 and 10 give 4 + 4 + 32 = 40.
	/// </summary>
	public int Size()
	{
		int size = 0;
		size += 4;  // seasonTable_.Count
		size += (2 /* size of key */) * seasonTable_.Count;
		foreach (var kvp in seasonTable_)
		{
			size += SpringCat.NET.Wave.Internal.Size(kvp.Value);
		}
		return size;
	}
	public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
	{
		CopyFrom((game_cup_season_table_info)from);
	}
	public void CopyFrom(game_cup_season_table_info from)
	{
		if (from == this)
			return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
	{
		MergeFrom((game_cup_season_table_info)from);
	}
	public void MergeFrom(game_cup_season_table_info from)
	{
		if (from == this)
			return;
		// Keys in both tables take from's season object, and keys found only in this table are
		// untouched.
		foreach (var kvp in from.GetSeasonTable())
			SetSeasonTable(kvp.Key, kvp.Value);
	}
	public bool Serialize(System.IO.Stream stream)
	{
		System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);

		uint count = (uint)seasonTable_.Count;
		if (!SpringCat.NET.Wave.Internal.Serialize(writer, count))
			return false;
		foreach (var kvp in seasonTable_)
		{
			if (!SpringCat.NET.Wave.Internal.Serialize(writer, kvp.Key))
				return false;
			if (!SpringCat.NET.Wave.Internal.Serialize(writer, kvp.Value))
				return false;
		}

		return true;
	}
	public bool Deserialize(System.IO.Stream stream)
	{
		System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);

		// A count of 0 reads no pairs and leaves the table as it was.
		uint count = 0;
		if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out count))
			return false;
		for (uint i = 0; i < count; ++i)
		{
			short key;
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out key))
				return false;
			// Each key gets its own new season, which Internal.Deserialize fills before it is
			// stored.
			game_cup_season value = new game_cup_season();
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, value))
				return false;
			SetSeasonTable(key, value);
		}

		return true;
	}

	// Accessors
	public Dictionary<short, game_cup_season> GetSeasonTable() { return seasonTable_; }
	/// <summary>
	/// Returns false and a null value when no season is stored under the key.
	/// </summary>
	public bool GetSeasonTable(short key, out game_cup_season value) { return seasonTable_.TryGetValue(key, out value); }
	public void SetSeasonTable(short key, game_cup_season value) { seasonTable_[key] = value; }

	private Dictionary<short, game_cup_season> seasonTable_ = new Dictionary<short, game_cup_season>();

} // game_cup_season_table_info
} // namespace tellalix.protocol
