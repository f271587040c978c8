using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// Request of player_event_polling (sent from UIMain.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_player_event_polling_req : IObjectBase
{
	/// <summary>
	/// These two fields make up the whole request body, in this wire order.
	/// </summary>
	private player_request_info requestInfo_ = new player_request_info();
	private player_money_info moneyInfo_ = new player_money_info();
	public gc_ls_player_event_polling_req() {}
	public gc_ls_player_event_polling_req(gc_ls_player_event_polling_req from)
	{
		// The nested objects are shared with the source, not duplicated.
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_player_event_polling_reqTypeInfo_ = new TypeInfo(267126209, 1, "tellalix.protocol.gc_ls_player_event_polling_req");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_event_polling_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_player_event_polling_req();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_player_event_polling_req(this);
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
		CopyFrom((gc_ls_player_event_polling_req)from);
	}
	public void CopyFrom(gc_ls_player_event_polling_req from)
	{
		// Without this check, Clear would empty this object first, and MergeFrom would then copy
		// nothing back.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_event_polling_req)from);
	}
	public void MergeFrom(gc_ls_player_event_polling_req from)
	{
		if (from == this) return;
		SetRequestInfo(from.GetRequestInfo());
		SetMoneyInfo(from.GetMoneyInfo());
	}
	public bool Serialize(Stream stream)
	{
		// The writer is not disposed. Disposing a BinaryWriter closes the underlying stream, which
		// the caller owns.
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
/// Answer to gc_ls_player_event_polling_req (read in UIMain.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_player_event_polling_ans : IObjectBase
{
	/// <summary>
	/// result_ is read first, before the seven nested objects that follow it.
	/// </summary>
	private short result_;
	private player_answer_info answerInfo_ = new player_answer_info();
	private player_money_info moneyInfo_ = new player_money_info();
	private player_card_table_info cardTableInfo_ = new player_card_table_info();
	private game_cup_no_table_info cupNoInfo_ = new game_cup_no_table_info();
	private game_daily_mission_info dailyMissionInfo_ = new game_daily_mission_info();
	private game_daily_reward_table_info dailyRewardTable_ = new game_daily_reward_table_info();
	/// <summary>
	/// obtainedRewards_ is the last field on the wire. A field added after it must also be added to
	/// Clear, Size, MergeFrom, Serialize and Deserialize.
	/// </summary>
	private game_item_info obtainedRewards_ = new game_item_info();
	public gc_ls_player_event_polling_ans() {}
	public gc_ls_player_event_polling_ans(gc_ls_player_event_polling_ans from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_player_event_polling_ansTypeInfo_ = new TypeInfo(209100803, 1, "tellalix.protocol.gc_ls_player_event_polling_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_event_polling_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_player_event_polling_ans();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_player_event_polling_ans(this);
	}
	public void Clear()
	{
		result_ = 0;
		answerInfo_.Clear();
		moneyInfo_.Clear();
		cardTableInfo_.Clear();
		cupNoInfo_.Clear();
		dailyMissionInfo_.Clear();
		dailyRewardTable_.Clear();
		// Each nested object is emptied in place. Objects shared with another message through
		// Clone or MergeFrom are emptied there too.
		obtainedRewards_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		// The sum must follow the same fields as Serialize, or the computed size will not match
		// the bytes written.
		int size = 0;
		size += Internal.Size(result_);
		size += Internal.Size(answerInfo_);
		size += Internal.Size(moneyInfo_);
		size += Internal.Size(cardTableInfo_);
		size += Internal.Size(cupNoInfo_);
		size += Internal.Size(dailyMissionInfo_);
		size += Internal.Size(dailyRewardTable_);
		size += Internal.Size(obtainedRewards_);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_player_event_polling_ans)from);
	}
	public void CopyFrom(gc_ls_player_event_polling_ans from)
	{
		// If from is null it gets past this check, and it throws in MergeFrom only after Clear has
		// run.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_event_polling_ans)from);
	}
	public void MergeFrom(gc_ls_player_event_polling_ans from)
	{
		if (from == this) return;
		// Every field is replaced by the source's reference. The two messages then share all seven
		// nested objects.
		SetResult(from.GetResult());
		SetAnswerInfo(from.GetAnswerInfo());
		SetMoneyInfo(from.GetMoneyInfo());
		SetCardTableInfo(from.GetCardTableInfo());
		SetCupNoInfo(from.GetCupNoInfo());
		SetDailyMissionInfo(from.GetDailyMissionInfo());
		SetDailyRewardTable(from.GetDailyRewardTable());
		SetObtainedRewards(from.GetObtainedRewards());
	}
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		// Writing stops at the first failing field, and bytes already written stay in the stream.
		if (!Internal.Serialize(writer, result_)) return false;
		if (!Internal.Serialize(writer, answerInfo_)) return false;
		if (!Internal.Serialize(writer, moneyInfo_)) return false;
		if (!Internal.Serialize(writer, cardTableInfo_)) return false;
		if (!Internal.Serialize(writer, cupNoInfo_)) return false;
		if (!Internal.Serialize(writer, dailyMissionInfo_)) return false;
		if (!Internal.Serialize(writer, dailyRewardTable_)) return false;
		if (!Internal.Serialize(writer, obtainedRewards_)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		// An out argument is always assigned on return, so result_ is overwritten even when this
		// read fails.
		if (!Internal.Deserialize(reader, out result_)) return false;
		// Each nested object is filled in place. A failure partway leaves earlier fields already
		// updated and later ones unchanged.
		if (!Internal.Deserialize(reader, answerInfo_)) return false;
		if (!Internal.Deserialize(reader, moneyInfo_)) return false;
		if (!Internal.Deserialize(reader, cardTableInfo_)) return false;
		if (!Internal.Deserialize(reader, cupNoInfo_)) return false;
		if (!Internal.Deserialize(reader, dailyMissionInfo_)) return false;
		if (!Internal.Deserialize(reader, dailyRewardTable_)) return false;
		if (!Internal.Deserialize(reader, obtainedRewards_)) return false;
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
	public player_money_info GetMoneyInfo()
	{
		return moneyInfo_;
	}
	public void SetMoneyInfo(player_money_info value)
	{
		moneyInfo_ = value;
	}
	public player_card_table_info GetCardTableInfo()
	{
		return cardTableInfo_;
	}
	public void SetCardTableInfo(player_card_table_info value)
	{
		cardTableInfo_ = value;
	}
	public game_cup_no_table_info GetCupNoInfo()
	{
		return cupNoInfo_;
	}
	public void SetCupNoInfo(game_cup_no_table_info value)
	{
		cupNoInfo_ = value;
	}
	public game_daily_mission_info GetDailyMissionInfo()
	{
		return dailyMissionInfo_;
	}
	public void SetDailyMissionInfo(game_daily_mission_info value)
	{
		dailyMissionInfo_ = value;
	}
	public game_daily_reward_table_info GetDailyRewardTable()
	{
		return dailyRewardTable_;
	}
	public void SetDailyRewardTable(game_daily_reward_table_info value)
	{
		dailyRewardTable_ = value;
	}
	public game_item_info GetObtainedRewards()
	{
		return obtainedRewards_;
	}
	public void SetObtainedRewards(game_item_info value)
	{
		obtainedRewards_ = value;
	}
}
}
