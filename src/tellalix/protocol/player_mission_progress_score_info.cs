using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// A score entry of a mission race; the game only tests that one is present.
/// </summary>
public class player_mission_progress_score_info : IObjectBase
{
	public player_mission_progress_score_info() {}
	public player_mission_progress_score_info(player_mission_progress_score_info from)
	{
		MergeFrom(from);
	}
	private static TypeInfo player_mission_progress_score_infoTypeInfo_ = new TypeInfo(117516399, 1, "tellalix.protocol.player_mission_progress_score_info");
	public static TypeInfo StaticTypeInfo()
	{
		return player_mission_progress_score_infoTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new player_mission_progress_score_info();
	}
	public IObjectBase Clone()
	{
		return new player_mission_progress_score_info(this);
	}
	public void Clear()
	{
	}
	public bool Initialized()
	{
		return true;
	}
	/// <summary>
	/// There are no fields, so an entry encodes to zero bytes and a table of these carries only its
	/// count and keys.
	/// </summary>
	public int Size()
	{
		int size = 0;
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((player_mission_progress_score_info)from);
	}
	public void CopyFrom(player_mission_progress_score_info from)
	{
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((player_mission_progress_score_info)from);
	}
	public void MergeFrom(player_mission_progress_score_info from)
	{
		if (from == this) return;
	}
	public bool Serialize(Stream stream)
	{
		// Nothing is written or read, so Serialize and Deserialize succeed without touching the
		// stream.
		BinaryWriter writer = new BinaryWriter(stream);
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		return true;
	}
}
}
