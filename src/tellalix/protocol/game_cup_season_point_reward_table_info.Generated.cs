/*
 * Holds a two-level table: each short key leads to a game_cup_season_point_reward_info, which
 * itself maps short keys to reward objects. Serialize writes a uint count and then each key
 * followed by its whole nested table. Deserialize rebuilds the same shape, creating a new nested
 * table per key. Copying is shallow, because MergeFrom and the copy constructor reuse the source's
 * nested table instances.
 */
using System.Collections.Generic;

namespace tellalix.protocol
{
public class game_cup_season_point_reward_table_info : SpringCat.NET.Wave.IObjectBase
{
	// Constructors
	public game_cup_season_point_reward_table_info() {}
	public game_cup_season_point_reward_table_info(game_cup_season_point_reward_table_info from) { MergeFrom(from); }

	// Static methods
	private static SpringCat.NET.Wave.TypeInfo game_cup_season_point_reward_table_infoTypeInfo_ =
		new SpringCat.NET.Wave.TypeInfo(161381071u, 1, "tellalix.protocol.game_cup_season_point_reward_table_info");
	public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
	{
		return game_cup_season_point_reward_table_infoTypeInfo_;
	}
	public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public SpringCat.NET.Wave.IObjectBase NewInstance()
	{
		return new game_cup_season_point_reward_table_info();
	}
	public SpringCat.NET.Wave.IObjectBase Clone()
	{
		return new game_cup_season_point_reward_table_info(this);
	}
	public void Clear()
	{
		rewardTable_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	/// <summary>
	/// Size is 4 for the count and 2 per key, plus the nested tables' sizes from Internal.Size; one
	/// key whose nested table Internal.Size reports as 28 gives 4 + 2 + 28 = 34.
	/// </summary>
	public int Size()
	{
		int size = 0;
		size += 4;  // rewardTable_.Count
		size += (2 /* size of key */) * rewardTable_.Count;
		foreach (var kvp in rewardTable_)
		{
			size += SpringCat.NET.Wave.Internal.Size(kvp.Value);
		}
		return size;
	}
	public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
	{
		CopyFrom((game_cup_season_point_reward_table_info)from);
	}
	public void CopyFrom(game_cup_season_point_reward_table_info from)
	{
		// Returning early keeps Clear from wiping the source table before it is read back in.
		if (from == this)
			return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
	{
		MergeFrom((game_cup_season_point_reward_table_info)from);
	}
	public void MergeFrom(game_cup_season_point_reward_table_info from)
	{
		if (from == this)
			return;
		foreach (var kvp in from.GetRewardTable())
			SetRewardTable(kvp.Key, kvp.Value);
	}
	public bool Serialize(System.IO.Stream stream)
	{
		System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);

		uint count = (uint)rewardTable_.Count;
		if (!SpringCat.NET.Wave.Internal.Serialize(writer, count))
			return false;
		foreach (var kvp in rewardTable_)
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

		// Entries already in the table are kept and decoded entries are added over them, so Clear
		// must come first to get an exact copy.
		uint count = 0;
		if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out count))
			return false;
		for (uint i = 0; i < count; ++i)
		{
			short key;
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out key))
				return false;
			game_cup_season_point_reward_info value = new game_cup_season_point_reward_info();
			// On failure the method stops and returns false, with the earlier entries already
			// stored.
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, value))
				return false;
			SetRewardTable(key, value);
		}

		return true;
	}

	// Accessors
	public Dictionary<short, game_cup_season_point_reward_info> GetRewardTable() { return rewardTable_; }
	/// <summary>
	/// Returns false with value null when the key is absent.
	/// </summary>
	public bool GetRewardTable(short key, out game_cup_season_point_reward_info value) { return rewardTable_.TryGetValue(key, out value); }
	public void SetRewardTable(short key, game_cup_season_point_reward_info value) { rewardTable_[key] = value; }

	private Dictionary<short, game_cup_season_point_reward_info> rewardTable_ = new Dictionary<short, game_cup_season_point_reward_info>();

} // game_cup_season_point_reward_table_info
} // namespace tellalix.protocol
