/*
 * Bundles a short-to-int table with two nested objects, a point reward table and a class rank
 * record. It writes them to a stream in a fixed order: entry count, key/value pairs, the reward
 * object, then the rank object. Deserialize must read them in that same order. Size adds the
 * table's fixed-width bytes to the nested objects' sizes from Internal.Size. MergeFrom copies
 * table entries one by one but hands over the nested objects by reference.
 */
using System.Collections.Generic;

namespace tellalix.protocol
{
public class game_cup_season_info : SpringCat.NET.Wave.IObjectBase
{
	// Constructors
	public game_cup_season_info() {}
	public game_cup_season_info(game_cup_season_info from) { MergeFrom(from); }

	// Static methods
	private static SpringCat.NET.Wave.TypeInfo game_cup_season_infoTypeInfo_ =
		new SpringCat.NET.Wave.TypeInfo(180219487u, 1, "tellalix.protocol.game_cup_season_info");
	public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
	{
		return game_cup_season_infoTypeInfo_;
	}
	public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public SpringCat.NET.Wave.IObjectBase NewInstance()
	{
		return new game_cup_season_info();
	}
	public SpringCat.NET.Wave.IObjectBase Clone()
	{
		return new game_cup_season_info(this);
	}
	public void Clear()
	{
		propTable_.Clear();
		// The nested objects are emptied in place, not replaced, so any other holder of the same
		// instances sees them emptied too.
		pointRewardTableInfo_.Clear();
		pointClassRankInfo_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		// The table part is 4 + 6 per entry, for example 2 entries give 16, and the two nested
		// objects' sizes are added to that.
		size += 4;  // propTable_.Count
		size += (2 /* size of key */ + 4 /* size of value */) * propTable_.Count;
		size += SpringCat.NET.Wave.Internal.Size(pointRewardTableInfo_);
		size += SpringCat.NET.Wave.Internal.Size(pointClassRankInfo_);
		return size;
	}
	public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
	{
		CopyFrom((game_cup_season_info)from);
	}
	public void CopyFrom(game_cup_season_info from)
	{
		if (from == this)
			return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
	{
		MergeFrom((game_cup_season_info)from);
	}
	public void MergeFrom(game_cup_season_info from)
	{
		if (from == this)
			return;
		foreach (var kvp in from.GetPropTable())
			SetPropTable(kvp.Key, kvp.Value);
		// These setters store from's own instances, so after a merge or Clone both objects share
		// the nested reward and rank data, and a change through either shows in both.
		SetPointRewardTableInfo(from.GetPointRewardTableInfo());
		SetPointClassRankInfo(from.GetPointClassRankInfo());
	}
	public bool Serialize(System.IO.Stream stream)
	{
		System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);

		uint count = (uint)propTable_.Count;
		if (!SpringCat.NET.Wave.Internal.Serialize(writer, count))
			return false;
		foreach (var kvp in propTable_)
		{
			if (!SpringCat.NET.Wave.Internal.Serialize(writer, kvp.Key))
				return false;
			if (!SpringCat.NET.Wave.Internal.Serialize(writer, kvp.Value))
				return false;
		}
		// The nested objects must follow the table in this order, because Deserialize reads them
		// back in the same sequence.
		if (!SpringCat.NET.Wave.Internal.Serialize(writer, pointRewardTableInfo_))
			return false;
		if (!SpringCat.NET.Wave.Internal.Serialize(writer, pointClassRankInfo_))
			return false;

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
			int value;
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out value))
				return false;
			SetPropTable(key, value);
		}
		// The existing member objects are filled in place rather than replaced. A false return
		// here leaves the table entries already read in place.
		if (!SpringCat.NET.Wave.Internal.Deserialize(reader, pointRewardTableInfo_))
			return false;
		if (!SpringCat.NET.Wave.Internal.Deserialize(reader, pointClassRankInfo_))
			return false;

		return true;
	}

	// Accessors
	public Dictionary<short, int> GetPropTable() { return propTable_; }
	public bool GetPropTable(short key, out int value) { return propTable_.TryGetValue(key, out value); }
	/// <summary>
	/// Returns 0 when the key is missing, the same as for a stored 0.
	/// </summary>
	public int GetPropTable(short key) { int tempValue = 0; propTable_.TryGetValue(key, out tempValue); return tempValue; }
	public void SetPropTable(short key, int value) { propTable_[key] = value; }
	public game_cup_season_point_reward_info GetPointRewardTableInfo() { return pointRewardTableInfo_; }
	public void SetPointRewardTableInfo(game_cup_season_point_reward_info value) { pointRewardTableInfo_ = value; }
	public game_cup_season_point_class_rank_info GetPointClassRankInfo() { return pointClassRankInfo_; }
	public void SetPointClassRankInfo(game_cup_season_point_class_rank_info value) { pointClassRankInfo_ = value; }

	private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
	private game_cup_season_point_reward_info pointRewardTableInfo_ = new game_cup_season_point_reward_info();
	private game_cup_season_point_class_rank_info pointClassRankInfo_ = new game_cup_season_point_class_rank_info();

} // game_cup_season_info
} // namespace tellalix.protocol
