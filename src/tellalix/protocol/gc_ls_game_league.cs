using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// Request of game_league (sent from LeagueManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_game_league_req : IObjectBase
{
	/// <summary>
	/// This starts non-null. Clear acts on it in place rather than replacing it.
	/// </summary>
	private game_request_info requestInfo_ = new game_request_info();
	public gc_ls_game_league_req() {}
	public gc_ls_game_league_req(gc_ls_game_league_req from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_game_league_reqTypeInfo_ = new TypeInfo(93616401, 1, "tellalix.protocol.gc_ls_game_league_req");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_game_league_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_game_league_req();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_game_league_req(this);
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
		CopyFrom((gc_ls_game_league_req)from);
	}
	public void CopyFrom(gc_ls_game_league_req from)
	{
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_game_league_req)from);
	}
	public void MergeFrom(gc_ls_game_league_req from)
	{
		if (from == this) return;
		// This takes the reference, so this message and from share one game_request_info. from
		// must not be null.
		SetRequestInfo(from.GetRequestInfo());
	}
	public bool Serialize(Stream stream)
	{
		// The writer is not disposed, so the stream stays open for the caller.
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
/// Answer to gc_ls_game_league_req (read in LeagueManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_game_league_ans : IObjectBase
{
	/// <summary>
	/// Size, Serialize, Deserialize, Clear and MergeFrom list the fields in this order, so keep all
	/// five in step when adding one.
	/// </summary>
	private short result_;
	private game_amateur_league_info amateurLeagueInfo_ = new game_amateur_league_info();
	private game_league_info leagueInfo_ = new game_league_info();
	public gc_ls_game_league_ans() {}
	public gc_ls_game_league_ans(gc_ls_game_league_ans from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_game_league_ansTypeInfo_ = new TypeInfo(101637331, 1, "tellalix.protocol.gc_ls_game_league_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_game_league_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_game_league_ans();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_game_league_ans(this);
	}
	public void Clear()
	{
		result_ = 0;
		amateurLeagueInfo_.Clear();
		leagueInfo_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		size += Internal.Size(result_);
		size += Internal.Size(amateurLeagueInfo_);
		size += Internal.Size(leagueInfo_);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_game_league_ans)from);
	}
	public void CopyFrom(gc_ls_game_league_ans from)
	{
		if (from == this) return;
		// Clearing first acts on the old nested infos in place, which reaches any message that
		// shares them.
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_game_league_ans)from);
	}
	public void MergeFrom(gc_ls_game_league_ans from)
	{
		if (from == this) return;
		// The league infos are shared with from, not copied.
		SetResult(from.GetResult());
		SetAmateurLeagueInfo(from.GetAmateurLeagueInfo());
		SetLeagueInfo(from.GetLeagueInfo());
	}
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		// This stops at the first failure, and the bytes of earlier fields remain written.
		if (!Internal.Serialize(writer, result_)) return false;
		if (!Internal.Serialize(writer, amateurLeagueInfo_)) return false;
		if (!Internal.Serialize(writer, leagueInfo_)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		// On failure, fields before the bad one hold read values and later ones keep their old
		// values.
		if (!Internal.Deserialize(reader, out result_)) return false;
		if (!Internal.Deserialize(reader, amateurLeagueInfo_)) return false;
		if (!Internal.Deserialize(reader, leagueInfo_)) return false;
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
	/// <summary>
	/// This returns the live object, so edits show in this message.
	/// </summary>
	public game_amateur_league_info GetAmateurLeagueInfo()
	{
		return amateurLeagueInfo_;
	}
	/// <summary>
	/// null is stored as is, and Clear would then throw.
	/// </summary>
	public void SetAmateurLeagueInfo(game_amateur_league_info value)
	{
		amateurLeagueInfo_ = value;
	}
	public game_league_info GetLeagueInfo()
	{
		return leagueInfo_;
	}
	public void SetLeagueInfo(game_league_info value)
	{
		leagueInfo_ = value;
	}
}
}
