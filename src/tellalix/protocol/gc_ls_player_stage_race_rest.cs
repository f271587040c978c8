using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// Request of player_stage_race_rest (sent from StageManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_player_stage_race_rest_req : IObjectBase
{
	/// <summary>
	/// Clear empties these nested objects in place rather than replacing them. A message that
	/// shares them through MergeFrom sees them emptied too.
	/// </summary>
	private player_request_info requestInfo_ = new player_request_info();
	private player_money_info moneyInfo_ = new player_money_info();
	public gc_ls_player_stage_race_rest_req() {}
	public gc_ls_player_stage_race_rest_req(gc_ls_player_stage_race_rest_req from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_player_stage_race_rest_reqTypeInfo_ = new TypeInfo(176776961, 1, "tellalix.protocol.gc_ls_player_stage_race_rest_req");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_stage_race_rest_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_player_stage_race_rest_req();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_player_stage_race_rest_req(this);
	}
	public void Clear()
	{
		requestInfo_.Clear();
		moneyInfo_.Clear();
	}
	/// <summary>
	/// Always true, so no field is checked before sending.
	/// </summary>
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
		CopyFrom((gc_ls_player_stage_race_rest_req)from);
	}
	public void CopyFrom(gc_ls_player_stage_race_rest_req from)
	{
		// Without this check, Clear would empty the source before MergeFrom reads it. A null from
		// is not rejected: Clear runs, then MergeFrom throws, leaving this message emptied.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_stage_race_rest_req)from);
	}
	public void MergeFrom(gc_ls_player_stage_race_rest_req from)
	{
		// The setters store the source's references. Afterwards both messages hold the same nested
		// objects, and a change through either shows in both.
		if (from == this) return;
		SetRequestInfo(from.GetRequestInfo());
		SetMoneyInfo(from.GetMoneyInfo());
	}
	public bool Serialize(Stream stream)
	{
		// The writer is not disposed, because disposing a BinaryWriter also closes the stream it
		// wraps. On a false return, the bytes of earlier fields stay in the stream.
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, requestInfo_)) return false;
		if (!Internal.Serialize(writer, moneyInfo_)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		// Nested objects are filled in place. A false return can leave requestInfo_ already
		// overwritten and moneyInfo_ partly read.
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
/// Answer to gc_ls_player_stage_race_rest_req (read in StageManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_player_stage_race_rest_ans : IObjectBase
{
	private short result_;
	private player_stage_current_table_info stageCurTableInfo_ = new player_stage_current_table_info();
	private player_stage_table_info stageTableInfo_ = new player_stage_table_info();
	public gc_ls_player_stage_race_rest_ans() {}
	public gc_ls_player_stage_race_rest_ans(gc_ls_player_stage_race_rest_ans from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_player_stage_race_rest_ansTypeInfo_ = new TypeInfo(152289987, 1, "tellalix.protocol.gc_ls_player_stage_race_rest_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_stage_race_rest_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_player_stage_race_rest_ans();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_player_stage_race_rest_ans(this);
	}
	public void Clear()
	{
		result_ = 0;
		stageCurTableInfo_.Clear();
		stageTableInfo_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		size += Internal.Size(result_);
		size += Internal.Size(stageCurTableInfo_);
		size += Internal.Size(stageTableInfo_);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_player_stage_race_rest_ans)from);
	}
	public void CopyFrom(gc_ls_player_stage_race_rest_ans from)
	{
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_stage_race_rest_ans)from);
	}
	public void MergeFrom(gc_ls_player_stage_race_rest_ans from)
	{
		if (from == this) return;
		SetResult(from.GetResult());
		SetStageCurTableInfo(from.GetStageCurTableInfo());
		SetStageTableInfo(from.GetStageTableInfo());
	}
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, result_)) return false;
		if (!Internal.Serialize(writer, stageCurTableInfo_)) return false;
		if (!Internal.Serialize(writer, stageTableInfo_)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		// Fields are read in the order Serialize writes them, and the peer must use the same
		// order. A false return leaves the fields read so far overwritten.
		if (!Internal.Deserialize(reader, out result_)) return false;
		if (!Internal.Deserialize(reader, stageCurTableInfo_)) return false;
		if (!Internal.Deserialize(reader, stageTableInfo_)) return false;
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
	public player_stage_current_table_info GetStageCurTableInfo()
	{
		return stageCurTableInfo_;
	}
	public void SetStageCurTableInfo(player_stage_current_table_info value)
	{
		stageCurTableInfo_ = value;
	}
	public player_stage_table_info GetStageTableInfo()
	{
		return stageTableInfo_;
	}
	public void SetStageTableInfo(player_stage_table_info value)
	{
		stageTableInfo_ = value;
	}
}
}
