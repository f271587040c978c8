/*
 * Maps int keys to game_track_pool_info objects, each a small table of short-keyed int values, and
 * moves the whole structure over a stream. The layout is a uint count, then for each entry the int
 * key and the nested object as written by Internal.Serialize. Deserialize reads it back in the
 * same order. MergeFrom and Clone place the source's nested objects into this table by reference.
 */
using System.Collections.Generic;

namespace tellalix.protocol
{
public class game_track_pool_table_info : SpringCat.NET.Wave.IObjectBase
{
	// Constructors
	public game_track_pool_table_info() {}
	public game_track_pool_table_info(game_track_pool_table_info from) { MergeFrom(from); }

	// Static methods
	private static SpringCat.NET.Wave.TypeInfo game_track_pool_table_infoTypeInfo_ =
		new SpringCat.NET.Wave.TypeInfo(266446191u, 1, "tellalix.protocol.game_track_pool_table_info");
	public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
	{
		return game_track_pool_table_infoTypeInfo_;
	}
	public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public SpringCat.NET.Wave.IObjectBase NewInstance()
	{
		return new game_track_pool_table_info();
	}
	public SpringCat.NET.Wave.IObjectBase Clone()
	{
		return new game_track_pool_table_info(this);
	}
	public void Clear()
	{
		trackTable_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	/// <summary>
	/// Keys are int here, so each takes 4 bytes rather than 2; two entries whose pools report 16
	/// and 22 bytes give 4 + 8 + 38 = 50.
	/// </summary>
	public int Size()
	{
		int size = 0;
		size += 4;  // trackTable_.Count
		size += (4 /* size of key */) * trackTable_.Count;
		foreach (var kvp in trackTable_)
		{
			size += SpringCat.NET.Wave.Internal.Size(kvp.Value);
		}
		return size;
	}
	public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
	{
		CopyFrom((game_track_pool_table_info)from);
	}
	public void CopyFrom(game_track_pool_table_info from)
	{
		if (from == this)
			return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
	{
		MergeFrom((game_track_pool_table_info)from);
	}
	public void MergeFrom(game_track_pool_table_info from)
	{
		if (from == this)
			return;
		// A key present in both tables ends up pointing at from's pool object.
		foreach (var kvp in from.GetTrackTable())
			SetTrackTable(kvp.Key, kvp.Value);
	}
	public bool Serialize(System.IO.Stream stream)
	{
		System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);

		// The count is cast to uint to match the uint that Deserialize reads first.
		uint count = (uint)trackTable_.Count;
		if (!SpringCat.NET.Wave.Internal.Serialize(writer, count))
			return false;
		foreach (var kvp in trackTable_)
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

		uint count = 0;
		if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out count))
			return false;
		for (uint i = 0; i < count; ++i)
		{
			// The key is read as an int to match the 4-byte key counted in Size.
			int key;
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out key))
				return false;
			// Each entry gets a fresh pool, since Internal.Deserialize fills the object it is
			// given.
			game_track_pool_info value = new game_track_pool_info();
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, value))
				return false;
			SetTrackTable(key, value);
		}

		return true;
	}

	// Accessors
	public Dictionary<int, game_track_pool_info> GetTrackTable() { return trackTable_; }
	/// <summary>
	/// Returns false with value null for an unknown key.
	/// </summary>
	public bool GetTrackTable(int key, out game_track_pool_info value) { return trackTable_.TryGetValue(key, out value); }
	public void SetTrackTable(int key, game_track_pool_info value) { trackTable_[key] = value; }

	private Dictionary<int, game_track_pool_info> trackTable_ = new Dictionary<int, game_track_pool_info>();

} // game_track_pool_table_info
} // namespace tellalix.protocol
