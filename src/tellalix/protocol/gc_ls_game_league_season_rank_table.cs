using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// Request of game_league_season_rank_table (sent from UILeague.cs, UILeagueSeasonRank.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_game_league_season_rank_table_req : IObjectBase
{
	private game_request_info requestInfo_ = new game_request_info();
	public gc_ls_game_league_season_rank_table_req() {}
	public gc_ls_game_league_season_rank_table_req(gc_ls_game_league_season_rank_table_req from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_game_league_season_rank_table_reqTypeInfo_ = new TypeInfo(139683889, 1, "tellalix.protocol.gc_ls_game_league_season_rank_table_req");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_game_league_season_rank_table_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_game_league_season_rank_table_req();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_game_league_season_rank_table_req(this);
	}
	public void Clear()
	{
		requestInfo_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		size += Internal.Size(requestInfo_);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_game_league_season_rank_table_req)from);
	}
	public void CopyFrom(gc_ls_game_league_season_rank_table_req from)
	{
		// Needed because Clear() runs before MergeFrom. Without it, copying a message onto itself
		// would wipe the rank table and then merge the wiped table back.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_game_league_season_rank_table_req)from);
	}
	public void MergeFrom(gc_ls_game_league_season_rank_table_req from)
	{
		if (from == this) return;
		// Stores the sender's reference rather than a copy, so changes to the shared request info
		// show in both messages.
		SetRequestInfo(from.GetRequestInfo());
	}
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, requestInfo_)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		if (!Internal.Deserialize(reader, requestInfo_)) return false;
		return true;
	}
	public game_request_info GetRequestInfo()
	{
		return requestInfo_;
	}
	public void SetRequestInfo(game_request_info value)
	{
		requestInfo_ = value;
	}
}
/// <summary>
/// Answer to gc_ls_game_league_season_rank_table_req (read in UILeague.cs, UILeagueSeasonRank.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_game_league_season_rank_table_ans : IObjectBase
{
	private short result_;
	private game_league_season_rank_reward_table_info seasonRankRewardTable_ = new game_league_season_rank_reward_table_info();
	public gc_ls_game_league_season_rank_table_ans() {}
	public gc_ls_game_league_season_rank_table_ans(gc_ls_game_league_season_rank_table_ans from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_game_league_season_rank_table_ansTypeInfo_ = new TypeInfo(197774835, 1, "tellalix.protocol.gc_ls_game_league_season_rank_table_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_game_league_season_rank_table_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_game_league_season_rank_table_ans();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_game_league_season_rank_table_ans(this);
	}
	public void Clear()
	{
		result_ = 0;
		// Clears the held table in place. Any caller that kept it from GetSeasonRankRewardTable,
		// or another message that received it through MergeFrom, sees it emptied too.
		seasonRankRewardTable_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		// Keep this sum in the same field order and count as Serialize.
		size += Internal.Size(result_);
		size += Internal.Size(seasonRankRewardTable_);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_game_league_season_rank_table_ans)from);
	}
	public void CopyFrom(gc_ls_game_league_season_rank_table_ans from)
	{
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_game_league_season_rank_table_ans)from);
	}
	public void MergeFrom(gc_ls_game_league_season_rank_table_ans from)
	{
		if (from == this) return;
		SetResult(from.GetResult());
		// The rank table is shared with the source message after this call. A Clone() made through
		// the copy constructor shares it as well.
		SetSeasonRankRewardTable(from.GetSeasonRankRewardTable());
	}
	public bool Serialize(Stream stream)
	{
		// Not disposed: disposing the writer would close the stream the caller still owns.
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, result_)) return false;
		if (!Internal.Serialize(writer, seasonRankRewardTable_)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		// Fields are read in the order Serialize wrote them. A false return leaves the fields read
		// so far already changed.
		if (!Internal.Deserialize(reader, out result_)) return false;
		if (!Internal.Deserialize(reader, seasonRankRewardTable_)) return false;
		return true;
	}
	public short GetResult()
	{
		return result_;
	}
	public void SetResult(short value)
	{
		result_ = value;
	}
	public game_league_season_rank_reward_table_info GetSeasonRankRewardTable()
	{
		return seasonRankRewardTable_;
	}
	public void SetSeasonRankRewardTable(game_league_season_rank_reward_table_info value)
	{
		seasonRankRewardTable_ = value;
	}
}
}
