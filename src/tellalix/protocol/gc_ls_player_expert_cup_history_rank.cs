using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// Request of player_expert_cup_history_rank (sent from ExpertCupManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_player_expert_cup_history_rank_req : IObjectBase
{
	/// <summary>
	/// Both fields start as fresh objects and Clear empties them in place, so a cleared request
	/// still serializes two nested values.
	/// </summary>
	private player_request_info requestInfo_ = new player_request_info();
	private player_money_info moneyInfo_ = new player_money_info();
	public gc_ls_player_expert_cup_history_rank_req() {}
	public gc_ls_player_expert_cup_history_rank_req(gc_ls_player_expert_cup_history_rank_req from)
	{
		// Only references are copied, so after construction this request and from share their
		// nested objects. A null from throws.
		MergeFrom(from);
	}
	/// <summary>
	/// RuntimeTypeInfo hands back this single static object for every instance.
	/// </summary>
	private static TypeInfo gc_ls_player_expert_cup_history_rank_reqTypeInfo_ = new TypeInfo(135984513, 1, "tellalix.protocol.gc_ls_player_expert_cup_history_rank_req");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_expert_cup_history_rank_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_player_expert_cup_history_rank_req();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_player_expert_cup_history_rank_req(this);
	}
	public void Clear()
	{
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
		CopyFrom((gc_ls_player_expert_cup_history_rank_req)from);
	}
	public void CopyFrom(gc_ls_player_expert_cup_history_rank_req from)
	{
		// On a self-copy, Clear would wipe the nested data that MergeFrom is about to reassign to
		// itself. This check keeps the contents.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_expert_cup_history_rank_req)from);
	}
	public void MergeFrom(gc_ls_player_expert_cup_history_rank_req from)
	{
		// Merging into itself would only reassign the same references, so it returns early.
		if (from == this) return;
		SetRequestInfo(from.GetRequestInfo());
		SetMoneyInfo(from.GetMoneyInfo());
	}
	public bool Serialize(Stream stream)
	{
		// The stream stays open for the caller because the writer is never disposed.
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, requestInfo_)) return false;
		if (!Internal.Serialize(writer, moneyInfo_)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		// Deserialize must mirror Serialize's order. A false return can leave requestInfo_
		// overwritten while moneyInfo_ is only partly read.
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
/// Answer to gc_ls_player_expert_cup_history_rank_req (read in ExpertCupManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_player_expert_cup_history_rank_ans : IObjectBase
{
	private short result_;
	/// <summary>
	/// historyTable_ follows result_ on the wire, and readers rely on that order.
	/// </summary>
	private player_expert_cup_history_rank_table_info historyTable_ = new player_expert_cup_history_rank_table_info();
	public gc_ls_player_expert_cup_history_rank_ans() {}
	public gc_ls_player_expert_cup_history_rank_ans(gc_ls_player_expert_cup_history_rank_ans from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_player_expert_cup_history_rank_ansTypeInfo_ = new TypeInfo(192958531, 1, "tellalix.protocol.gc_ls_player_expert_cup_history_rank_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_expert_cup_history_rank_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_player_expert_cup_history_rank_ans();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_player_expert_cup_history_rank_ans(this);
	}
	public void Clear()
	{
		// The table is emptied in place. A table shared with another answer through MergeFrom or
		// the copy constructor is emptied there too.
		result_ = 0;
		historyTable_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		// Size sums the same fields Serialize writes. Adding a field means updating Size,
		// Serialize and Deserialize together.
		size += Internal.Size(result_);
		size += Internal.Size(historyTable_);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_player_expert_cup_history_rank_ans)from);
	}
	public void CopyFrom(gc_ls_player_expert_cup_history_rank_ans from)
	{
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_expert_cup_history_rank_ans)from);
	}
	public void MergeFrom(gc_ls_player_expert_cup_history_rank_ans from)
	{
		if (from == this) return;
		SetResult(from.GetResult());
		SetHistoryTable(from.GetHistoryTable());
	}
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, result_)) return false;
		if (!Internal.Serialize(writer, historyTable_)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		// result_ is read before the table, so a false return can leave result_ set while the
		// table is partly filled.
		if (!Internal.Deserialize(reader, out result_)) return false;
		if (!Internal.Deserialize(reader, historyTable_)) return false;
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
	public player_expert_cup_history_rank_table_info GetHistoryTable()
	{
		return historyTable_;
	}
	public void SetHistoryTable(player_expert_cup_history_rank_table_info value)
	{
		historyTable_ = value;
	}
}
}
