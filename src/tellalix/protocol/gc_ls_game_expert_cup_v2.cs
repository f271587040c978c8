using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// Request of game_expert_cup_v2 (sent from CupManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_game_expert_cup_v2_req : IObjectBase
{
	/// <summary>
	/// This starts non-null. Clear acts on it in place, which reaches any message that shares it.
	/// </summary>
	private game_request_info requestInfo_ = new game_request_info();
	public gc_ls_game_expert_cup_v2_req() {}
	public gc_ls_game_expert_cup_v2_req(gc_ls_game_expert_cup_v2_req from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_game_expert_cup_v2_reqTypeInfo_ = new TypeInfo(111386721, 1, "tellalix.protocol.gc_ls_game_expert_cup_v2_req");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_game_expert_cup_v2_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_game_expert_cup_v2_req();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_game_expert_cup_v2_req(this);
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
		CopyFrom((gc_ls_game_expert_cup_v2_req)from);
	}
	public void CopyFrom(gc_ls_game_expert_cup_v2_req from)
	{
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_game_expert_cup_v2_req)from);
	}
	public void MergeFrom(gc_ls_game_expert_cup_v2_req from)
	{
		if (from == this) return;
		// This takes from's requestInfo_ by reference, so a clone shares it with the original.
		// from must not be null.
		SetRequestInfo(from.GetRequestInfo());
	}
	public bool Serialize(Stream stream)
	{
		// The writer is not disposed, so the caller's stream stays open.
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
/// Answer to gc_ls_game_expert_cup_v2_req (read in CupManager.cs, ExpertCupManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_game_expert_cup_v2_ans : IObjectBase
{
	/// <summary>
	/// Size, Serialize, Deserialize, Clear and MergeFrom each list all four fields, so keep them in
	/// step with this order.
	/// </summary>
	private short result_;
	private game_cup_class_table_info classTableInfo_ = new game_cup_class_table_info();
	private game_cup_season_info cupSeasonInfo_ = new game_cup_season_info();
	private game_expert_cup_class_table_info expertClassTableInfo_ = new game_expert_cup_class_table_info();
	public gc_ls_game_expert_cup_v2_ans() {}
	public gc_ls_game_expert_cup_v2_ans(gc_ls_game_expert_cup_v2_ans from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_game_expert_cup_v2_ansTypeInfo_ = new TypeInfo(87623075, 1, "tellalix.protocol.gc_ls_game_expert_cup_v2_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_game_expert_cup_v2_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_game_expert_cup_v2_ans();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_game_expert_cup_v2_ans(this);
	}
	public void Clear()
	{
		result_ = 0;
		classTableInfo_.Clear();
		cupSeasonInfo_.Clear();
		expertClassTableInfo_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		size += Internal.Size(result_);
		size += Internal.Size(classTableInfo_);
		size += Internal.Size(cupSeasonInfo_);
		size += Internal.Size(expertClassTableInfo_);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_game_expert_cup_v2_ans)from);
	}
	public void CopyFrom(gc_ls_game_expert_cup_v2_ans from)
	{
		if (from == this) return;
		// Clear acts on the current nested infos in place, and they may be shared, before
		// MergeFrom replaces them with from's.
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_game_expert_cup_v2_ans)from);
	}
	public void MergeFrom(gc_ls_game_expert_cup_v2_ans from)
	{
		if (from == this) return;
		// Nested infos are shared with from, not copied. from must not be null.
		SetResult(from.GetResult());
		SetClassTableInfo(from.GetClassTableInfo());
		SetCupSeasonInfo(from.GetCupSeasonInfo());
		SetExpertClassTableInfo(from.GetExpertClassTableInfo());
	}
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, result_)) return false;
		if (!Internal.Serialize(writer, classTableInfo_)) return false;
		if (!Internal.Serialize(writer, cupSeasonInfo_)) return false;
		if (!Internal.Serialize(writer, expertClassTableInfo_)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		// This stops at the first field that fails, leaving earlier fields read and later ones as
		// they were.
		if (!Internal.Deserialize(reader, out result_)) return false;
		if (!Internal.Deserialize(reader, classTableInfo_)) return false;
		if (!Internal.Deserialize(reader, cupSeasonInfo_)) return false;
		if (!Internal.Deserialize(reader, expertClassTableInfo_)) return false;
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
	/// This returns the live object, so changes to it show in this message.
	/// </summary>
	public game_cup_class_table_info GetClassTableInfo()
	{
		return classTableInfo_;
	}
	/// <summary>
	/// null is kept as given, and Clear would then throw.
	/// </summary>
	public void SetClassTableInfo(game_cup_class_table_info value)
	{
		classTableInfo_ = value;
	}
	public game_cup_season_info GetCupSeasonInfo()
	{
		return cupSeasonInfo_;
	}
	public void SetCupSeasonInfo(game_cup_season_info value)
	{
		cupSeasonInfo_ = value;
	}
	public game_expert_cup_class_table_info GetExpertClassTableInfo()
	{
		return expertClassTableInfo_;
	}
	public void SetExpertClassTableInfo(game_expert_cup_class_table_info value)
	{
		expertClassTableInfo_ = value;
	}
}
}
