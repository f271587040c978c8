using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// Request of player_stage_race_finish (sent from GameUIHandler.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_player_stage_race_finish_req : IObjectBase
{
	/// <summary>
	/// The layout is the same as the other player requests: requestInfo_, then moneyInfo_.
	/// </summary>
	private player_request_info requestInfo_ = new player_request_info();
	private player_money_info moneyInfo_ = new player_money_info();
	public gc_ls_player_stage_race_finish_req() {}
	/// <summary>
	/// The copy shares both nested objects with the source rather than duplicating them.
	/// </summary>
	public gc_ls_player_stage_race_finish_req(gc_ls_player_stage_race_finish_req from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_player_stage_race_finish_reqTypeInfo_ = new TypeInfo(40709633, 1, "tellalix.protocol.gc_ls_player_stage_race_finish_req");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_stage_race_finish_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_player_stage_race_finish_req();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_player_stage_race_finish_req(this);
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
		CopyFrom((gc_ls_player_stage_race_finish_req)from);
	}
	public void CopyFrom(gc_ls_player_stage_race_finish_req from)
	{
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_stage_race_finish_req)from);
	}
	public void MergeFrom(gc_ls_player_stage_race_finish_req from)
	{
		if (from == this) return;
		SetRequestInfo(from.GetRequestInfo());
		SetMoneyInfo(from.GetMoneyInfo());
	}
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, requestInfo_)) return false;
		if (!Internal.Serialize(writer, moneyInfo_)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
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
/// Answer to gc_ls_player_stage_race_finish_req (read in GameUIHandler.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_player_stage_race_finish_ans : IObjectBase
{
	/// <summary>
	/// The twelve fields have a fixed wire order. Clear, Size, MergeFrom, Serialize and Deserialize
	/// each list them in this same order.
	/// </summary>
	private short result_;
	private player_answer_info answerInfo_ = new player_answer_info();
	private player_level_info levelInfo_ = new player_level_info();
	private player_money_info moneyInfo_ = new player_money_info();
	/// <summary>
	/// carTableInfo_ and rewardCarTableInfo_ share a type, as do surroundRankTableInfo_ and
	/// topRankTableInfo_. Swapping either pair in Serialize or Deserialize would still read without
	/// error but put the data in the wrong field.
	/// </summary>
	private player_car_table_info carTableInfo_ = new player_car_table_info();
	private player_card_table_info cardTableInfo_ = new player_card_table_info();
	private game_limited_item_info limitedItemInfo_ = new game_limited_item_info();
	private player_car_table_info rewardCarTableInfo_ = new player_car_table_info();
	private player_stage_current_table_info stageCurTableInfo_ = new player_stage_current_table_info();
	private player_stage_table_info stageTableInfo_ = new player_stage_table_info();
	private player_world_rank_table_info surroundRankTableInfo_ = new player_world_rank_table_info();
	private player_world_rank_table_info topRankTableInfo_ = new player_world_rank_table_info();
	public gc_ls_player_stage_race_finish_ans() {}
	/// <summary>
	/// Only result_ is copied by value. All eleven nested objects end up shared with the source.
	/// </summary>
	public gc_ls_player_stage_race_finish_ans(gc_ls_player_stage_race_finish_ans from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_player_stage_race_finish_ansTypeInfo_ = new TypeInfo(33000387, 1, "tellalix.protocol.gc_ls_player_stage_race_finish_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_stage_race_finish_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_player_stage_race_finish_ans();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_player_stage_race_finish_ans(this);
	}
	/// <summary>
	/// Each nested object is cleared in place rather than replaced, so one shared with another
	/// message through a setter is emptied there too.
	/// </summary>
	public void Clear()
	{
		result_ = 0;
		answerInfo_.Clear();
		levelInfo_.Clear();
		moneyInfo_.Clear();
		carTableInfo_.Clear();
		cardTableInfo_.Clear();
		limitedItemInfo_.Clear();
		rewardCarTableInfo_.Clear();
		stageCurTableInfo_.Clear();
		stageTableInfo_.Clear();
		surroundRankTableInfo_.Clear();
		topRankTableInfo_.Clear();
	}
	/// <summary>
	/// No field is checked, so this is always true.
	/// </summary>
	public bool Initialized()
	{
		return true;
	}
	/// <summary>
	/// This is the sum of the twelve field sizes in wire order. It must be kept in step with
	/// Serialize when fields change.
	/// </summary>
	public int Size()
	{
		int size = 0;
		size += Internal.Size(result_);
		size += Internal.Size(answerInfo_);
		size += Internal.Size(levelInfo_);
		size += Internal.Size(moneyInfo_);
		size += Internal.Size(carTableInfo_);
		size += Internal.Size(cardTableInfo_);
		size += Internal.Size(limitedItemInfo_);
		size += Internal.Size(rewardCarTableInfo_);
		size += Internal.Size(stageCurTableInfo_);
		size += Internal.Size(stageTableInfo_);
		size += Internal.Size(surroundRankTableInfo_);
		size += Internal.Size(topRankTableInfo_);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_player_stage_race_finish_ans)from);
	}
	public void CopyFrom(gc_ls_player_stage_race_finish_ans from)
	{
		// Without the guard, Clear would empty all twelve fields before MergeFrom read them from
		// this same object.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_stage_race_finish_ans)from);
	}
	/// <summary>
	/// Editing a nested object afterwards through either message changes both, since the setters
	/// keep the source's references.
	/// </summary>
	public void MergeFrom(gc_ls_player_stage_race_finish_ans from)
	{
		if (from == this) return;
		SetResult(from.GetResult());
		SetAnswerInfo(from.GetAnswerInfo());
		SetLevelInfo(from.GetLevelInfo());
		SetMoneyInfo(from.GetMoneyInfo());
		SetCarTableInfo(from.GetCarTableInfo());
		SetCardTableInfo(from.GetCardTableInfo());
		SetLimitedItemInfo(from.GetLimitedItemInfo());
		SetRewardCarTableInfo(from.GetRewardCarTableInfo());
		SetStageCurTableInfo(from.GetStageCurTableInfo());
		SetStageTableInfo(from.GetStageTableInfo());
		SetSurroundRankTableInfo(from.GetSurroundRankTableInfo());
		SetTopRankTableInfo(from.GetTopRankTableInfo());
	}
	/// <summary>
	/// Writing stops at the first field that fails. The stream then holds a partial message, and
	/// the method returns false.
	/// </summary>
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, result_)) return false;
		if (!Internal.Serialize(writer, answerInfo_)) return false;
		if (!Internal.Serialize(writer, levelInfo_)) return false;
		if (!Internal.Serialize(writer, moneyInfo_)) return false;
		if (!Internal.Serialize(writer, carTableInfo_)) return false;
		if (!Internal.Serialize(writer, cardTableInfo_)) return false;
		if (!Internal.Serialize(writer, limitedItemInfo_)) return false;
		if (!Internal.Serialize(writer, rewardCarTableInfo_)) return false;
		if (!Internal.Serialize(writer, stageCurTableInfo_)) return false;
		if (!Internal.Serialize(writer, stageTableInfo_)) return false;
		if (!Internal.Serialize(writer, surroundRankTableInfo_)) return false;
		if (!Internal.Serialize(writer, topRankTableInfo_)) return false;
		return true;
	}
	/// <summary>
	/// No field is reset first. On a failed read, fields up to the break hold new data and the rest
	/// keep their old values.
	/// </summary>
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		if (!Internal.Deserialize(reader, out result_)) return false;
		if (!Internal.Deserialize(reader, answerInfo_)) return false;
		if (!Internal.Deserialize(reader, levelInfo_)) return false;
		if (!Internal.Deserialize(reader, moneyInfo_)) return false;
		if (!Internal.Deserialize(reader, carTableInfo_)) return false;
		if (!Internal.Deserialize(reader, cardTableInfo_)) return false;
		if (!Internal.Deserialize(reader, limitedItemInfo_)) return false;
		// rewardCarTableInfo_ uses the same reader as carTableInfo_, so only its position after
		// limitedItemInfo_ tells them apart.
		if (!Internal.Deserialize(reader, rewardCarTableInfo_)) return false;
		if (!Internal.Deserialize(reader, stageCurTableInfo_)) return false;
		if (!Internal.Deserialize(reader, stageTableInfo_)) return false;
		// The surround rank table comes before the top rank table. Both are the same type, so only
		// this order separates them.
		if (!Internal.Deserialize(reader, surroundRankTableInfo_)) return false;
		if (!Internal.Deserialize(reader, topRankTableInfo_)) return false;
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
	public player_answer_info GetAnswerInfo()
	{
		return answerInfo_;
	}
	public void SetAnswerInfo(player_answer_info value)
	{
		answerInfo_ = value;
	}
	public player_level_info GetLevelInfo()
	{
		return levelInfo_;
	}
	public void SetLevelInfo(player_level_info value)
	{
		levelInfo_ = value;
	}
	public player_money_info GetMoneyInfo()
	{
		return moneyInfo_;
	}
	public void SetMoneyInfo(player_money_info value)
	{
		moneyInfo_ = value;
	}
	/// <summary>
	/// This returns the live object, and changes made through it are serialized with this answer.
	/// </summary>
	public player_car_table_info GetCarTableInfo()
	{
		return carTableInfo_;
	}
	public void SetCarTableInfo(player_car_table_info value)
	{
		carTableInfo_ = value;
	}
	public player_card_table_info GetCardTableInfo()
	{
		return cardTableInfo_;
	}
	public void SetCardTableInfo(player_card_table_info value)
	{
		cardTableInfo_ = value;
	}
	public game_limited_item_info GetLimitedItemInfo()
	{
		return limitedItemInfo_;
	}
	public void SetLimitedItemInfo(game_limited_item_info value)
	{
		limitedItemInfo_ = value;
	}
	/// <summary>
	/// This getter and GetCarTableInfo return different objects of the same type. Mixing them up
	/// compiles and runs unnoticed.
	/// </summary>
	public player_car_table_info GetRewardCarTableInfo()
	{
		return rewardCarTableInfo_;
	}
	public void SetRewardCarTableInfo(player_car_table_info value)
	{
		rewardCarTableInfo_ = value;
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
	public player_world_rank_table_info GetSurroundRankTableInfo()
	{
		return surroundRankTableInfo_;
	}
	public void SetSurroundRankTableInfo(player_world_rank_table_info value)
	{
		surroundRankTableInfo_ = value;
	}
	public player_world_rank_table_info GetTopRankTableInfo()
	{
		return topRankTableInfo_;
	}
	public void SetTopRankTableInfo(player_world_rank_table_info value)
	{
		topRankTableInfo_ = value;
	}
}
}
