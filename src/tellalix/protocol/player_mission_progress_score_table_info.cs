using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// The score entries of a mission race by score key: a uint count, then a short key and the
/// entry's encoding each.
/// </summary>
public class player_mission_progress_score_table_info : IObjectBase
{
	/// <summary>
	/// Keyed by score key. Setting an existing key replaces its entry.
	/// </summary>
	private Dictionary<short, player_mission_progress_score_info> raceScoreInfo_ = new Dictionary<short, player_mission_progress_score_info>();
	public player_mission_progress_score_table_info() {}
	public player_mission_progress_score_table_info(player_mission_progress_score_table_info from)
	{
		MergeFrom(from);
	}
	private static TypeInfo player_mission_progress_score_table_infoTypeInfo_ = new TypeInfo(14813631, 1, "tellalix.protocol.player_mission_progress_score_table_info");
	public static TypeInfo StaticTypeInfo()
	{
		return player_mission_progress_score_table_infoTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new player_mission_progress_score_table_info();
	}
	public IObjectBase Clone()
	{
		return new player_mission_progress_score_table_info(this);
	}
	public void Clear()
	{
		raceScoreInfo_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		// Entries have Size 0, so the total is just the count and keys. For example, three entries
		// give 4 + 2 × 3 = 10 bytes.
		int size = 4 + 2 * raceScoreInfo_.Count;
		foreach (KeyValuePair<short, player_mission_progress_score_info> item in raceScoreInfo_)
			size += Internal.Size(item.Value);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((player_mission_progress_score_table_info)from);
	}
	public void CopyFrom(player_mission_progress_score_table_info from)
	{
		// Without this check, Clear would empty the source before MergeFrom reads it.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((player_mission_progress_score_table_info)from);
	}
	public void MergeFrom(player_mission_progress_score_table_info from)
	{
		if (from == this) return;
		// Entries are stored by reference, so both tables share them.
		foreach (KeyValuePair<short, player_mission_progress_score_info> item in from.GetRaceScoreInfo())
			SetRaceScoreInfo(item.Key, item.Value);
	}
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, (uint)raceScoreInfo_.Count)) return false;
		foreach (KeyValuePair<short, player_mission_progress_score_info> item in raceScoreInfo_)
		{
			if (!Internal.Serialize(writer, item.Key)) return false;
			if (!Internal.Serialize(writer, item.Value)) return false;
		}
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		uint count;
		// The table is not cleared first, so existing keys stay, and a repeated key keeps the last
		// value.
		if (!Internal.Deserialize(reader, out count)) return false;
		for (uint i = 0; i < count; i++)
		{
			short key;
			if (!Internal.Deserialize(reader, out key)) return false;
			// An entry consumes no bytes, so after each key the next key follows directly.
			player_mission_progress_score_info value = new player_mission_progress_score_info();
			if (!Internal.Deserialize(reader, value)) return false;
			SetRaceScoreInfo(key, value);
		}
		return true;
	}
	public Dictionary<short, player_mission_progress_score_info> GetRaceScoreInfo()
	{
		// This is the live dictionary, so changes to it change this object.
		return raceScoreInfo_;
	}
	public void SetRaceScoreInfo(short key, player_mission_progress_score_info value)
	{
		raceScoreInfo_[key] = value;
	}
}
}
