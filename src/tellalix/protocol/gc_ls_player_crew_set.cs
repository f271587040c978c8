using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// Request of player_crew_set (sent from DataManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_player_crew_set_req : IObjectBase
{
	/// <summary>
	/// Both nested messages start as new instances, so Clear and Serialize find them non-null
	/// unless a setter stores null.
	/// </summary>
	private player_request_info requestInfo_ = new player_request_info();
	private player_money_info moneyInfo_ = new player_money_info();
	public gc_ls_player_crew_set_req() {}
	public gc_ls_player_crew_set_req(gc_ls_player_crew_set_req from)
	{
		// Fields start at their defaults, so this works as a copy. The nested objects are shared
		// with the source rather than duplicated.
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_player_crew_set_reqTypeInfo_ = new TypeInfo(260899217, 1, "tellalix.protocol.gc_ls_player_crew_set_req");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_crew_set_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_player_crew_set_req();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_player_crew_set_req(this);
	}
	public void Clear()
	{
		// Nested objects are cleared in place rather than replaced, so anyone holding them through
		// a getter sees them emptied.
		requestInfo_.Clear();
		moneyInfo_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		size += Internal.Size(requestInfo_);
		size += Internal.Size(moneyInfo_);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_player_crew_set_req)from);
	}
	public void CopyFrom(gc_ls_player_crew_set_req from)
	{
		// Without this guard, Clear would empty the source before MergeFrom reads it.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_crew_set_req)from);
	}
	public void MergeFrom(gc_ls_player_crew_set_req from)
	{
		if (from == this) return;
		// The setters store the reference, so after this call both messages hold the same
		// instances.
		SetRequestInfo(from.GetRequestInfo());
		SetMoneyInfo(from.GetMoneyInfo());
	}
	public bool Serialize(Stream stream)
	{
		// The writer is not disposed because disposing a BinaryWriter closes the caller's stream.
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, requestInfo_)) return false;
		if (!Internal.Serialize(writer, moneyInfo_)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		// Fields are filled into the existing instances. If the second read fails, the first has
		// already been overwritten.
		if (!Internal.Deserialize(reader, requestInfo_)) return false;
		if (!Internal.Deserialize(reader, moneyInfo_)) return false;
		return true;
	}
	public player_request_info GetRequestInfo()
	{
		return requestInfo_;
	}
	public void SetRequestInfo(player_request_info value)
	{
		requestInfo_ = value;
	}
	public player_money_info GetMoneyInfo()
	{
		return moneyInfo_;
	}
	public void SetMoneyInfo(player_money_info value)
	{
		moneyInfo_ = value;
	}
}
/// <summary>
/// Answer to gc_ls_player_crew_set_req (read in DataManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_player_crew_set_ans : IObjectBase
{
	private short result_;
	private player_crew_set_info crewSetInfo_ = new player_crew_set_info();
	public gc_ls_player_crew_set_ans() {}
	public gc_ls_player_crew_set_ans(gc_ls_player_crew_set_ans from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_player_crew_set_ansTypeInfo_ = new TypeInfo(202875987, 1, "tellalix.protocol.gc_ls_player_crew_set_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_crew_set_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_player_crew_set_ans();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_player_crew_set_ans(this);
	}
	public void Clear()
	{
		result_ = 0;
		// Cleared in place, so a reference taken earlier from GetCrewSetInfo sees the emptied
		// data.
		crewSetInfo_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		size += Internal.Size(result_);
		// Size, Serialize and Deserialize must name the same fields in the same order, or the byte
		// count and the stream drift apart.
		size += Internal.Size(crewSetInfo_);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_player_crew_set_ans)from);
	}
	public void CopyFrom(gc_ls_player_crew_set_ans from)
	{
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_crew_set_ans)from);
	}
	public void MergeFrom(gc_ls_player_crew_set_ans from)
	{
		if (from == this) return;
		SetResult(from.GetResult());
		// This shares the source's crew set object instead of copying it; a later change through
		// either message shows in both.
		SetCrewSetInfo(from.GetCrewSetInfo());
	}
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, result_)) return false;
		if (!Internal.Serialize(writer, crewSetInfo_)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		// Because result_ is passed as out, it is overwritten even when the call returns false.
		if (!Internal.Deserialize(reader, out result_)) return false;
		if (!Internal.Deserialize(reader, crewSetInfo_)) return false;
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
	public player_crew_set_info GetCrewSetInfo()
	{
		return crewSetInfo_;
	}
	public void SetCrewSetInfo(player_crew_set_info value)
	{
		crewSetInfo_ = value;
	}
}
}
