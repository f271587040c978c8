/*
 * Maps short keys to game_cup_season_reward_info objects and writes them as a uint count followed
 * by the key and value of each entry. Each value is sized, written and read through Internal, so
 * the byte length varies with the contents. Deserialize builds a fresh value object for every
 * entry it reads. MergeFrom and Clone copy references to the value objects, not the objects
 * themselves.
 */
using System.Collections.Generic;

namespace tellalix.protocol
{
public class game_cup_season_point_reward_info : SpringCat.NET.Wave.IObjectBase
{
	// Constructors
	public game_cup_season_point_reward_info() {}
	public game_cup_season_point_reward_info(game_cup_season_point_reward_info from) { MergeFrom(from); }

	// Static methods
	private static SpringCat.NET.Wave.TypeInfo game_cup_season_point_reward_infoTypeInfo_ =
		new SpringCat.NET.Wave.TypeInfo(187227839u, 1, "tellalix.protocol.game_cup_season_point_reward_info");
	public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
	{
		return game_cup_season_point_reward_infoTypeInfo_;
	}
	public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public SpringCat.NET.Wave.IObjectBase NewInstance()
	{
		return new game_cup_season_point_reward_info();
	}
	public SpringCat.NET.Wave.IObjectBase Clone()
	{
		return new game_cup_season_point_reward_info(this);
	}
	public void Clear()
	{
		pointTable_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	/// <summary>
	/// Adds 4 for the count and 2 per short key, then each value's size from Internal.Size; two
	/// entries whose values take 10 and 12 bytes give 4 + 4 + 22 = 30.
	/// </summary>
	public int Size()
	{
		int size = 0;
		size += 4;  // pointTable_.Count
		size += (2 /* size of key */) * pointTable_.Count;
		foreach (var kvp in pointTable_)
		{
			size += SpringCat.NET.Wave.Internal.Size(kvp.Value);
		}
		return size;
	}
	public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
	{
		CopyFrom((game_cup_season_point_reward_info)from);
	}
	public void CopyFrom(game_cup_season_point_reward_info from)
	{
		if (from == this)
			return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
	{
		MergeFrom((game_cup_season_point_reward_info)from);
	}
	public void MergeFrom(game_cup_season_point_reward_info from)
	{
		if (from == this)
			return;
		// Keys already present are overwritten with from's value, and keys found only here stay.
		foreach (var kvp in from.GetPointTable())
			SetPointTable(kvp.Key, kvp.Value);
	}
	public bool Serialize(System.IO.Stream stream)
	{
		System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);

		uint count = (uint)pointTable_.Count;
		if (!SpringCat.NET.Wave.Internal.Serialize(writer, count))
			return false;
		foreach (var kvp in pointTable_)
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
			short key;
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out key))
				return false;
			// A new object per entry keeps the entries from sharing one instance that the next
			// read would overwrite.
			game_cup_season_reward_info value = new game_cup_season_reward_info();
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, value))
				return false;
			// A repeated key in the stream replaces the earlier value.
			SetPointTable(key, value);
		}

		return true;
	}

	// Accessors
	public Dictionary<short, game_cup_season_reward_info> GetPointTable() { return pointTable_; }
	/// <summary>
	/// Returns false and sets value to null when the key is missing.
	/// </summary>
	public bool GetPointTable(short key, out game_cup_season_reward_info value) { return pointTable_.TryGetValue(key, out value); }
	public void SetPointTable(short key, game_cup_season_reward_info value) { pointTable_[key] = value; }

	private Dictionary<short, game_cup_season_reward_info> pointTable_ = new Dictionary<short, game_cup_season_reward_info>();

} // game_cup_season_point_reward_info
} // namespace tellalix.protocol
