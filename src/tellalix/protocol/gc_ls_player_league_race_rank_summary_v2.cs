using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// Request of player_league_race_rank_summary_v2 (sent from LeagueManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_player_league_race_rank_summary_v2_req : IObjectBase
{
	private player_request_info requestInfo_ = new player_request_info();
	private player_money_info moneyInfo_ = new player_money_info();
	public gc_ls_player_league_race_rank_summary_v2_req() {}
	public gc_ls_player_league_race_rank_summary_v2_req(gc_ls_player_league_race_rank_summary_v2_req from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_player_league_race_rank_summary_v2_reqTypeInfo_ = new TypeInfo(226004305, 1, "tellalix.protocol.gc_ls_player_league_race_rank_summary_v2_req");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_league_race_rank_summary_v2_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_player_league_race_rank_summary_v2_req();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_player_league_race_rank_summary_v2_req(this);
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
		CopyFrom((gc_ls_player_league_race_rank_summary_v2_req)from);
	}
	public void CopyFrom(gc_ls_player_league_race_rank_summary_v2_req from)
	{
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_league_race_rank_summary_v2_req)from);
	}
	public void MergeFrom(gc_ls_player_league_race_rank_summary_v2_req from)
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
/// Answer to gc_ls_player_league_race_rank_summary_v2_req (read in LeagueManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_player_league_race_rank_summary_v2_ans : IObjectBase
{
	private short result_;
	private player_answer_info answerInfo_ = new player_answer_info();
	private player_money_info moneyInfo_ = new player_money_info();
	private player_league_all_race_rank_table_info allRaceRankTableInfo_ = new player_league_all_race_rank_table_info();
	private game_amateur_league_info amateurLeagueInfo_ = new game_amateur_league_info();
	private player_card_table_info cardTableInfo_ = new player_card_table_info();
	/// <summary>
	/// Several fields share a type: finalLeagueRankTable_ and leagueRankTable_, the two reward
	/// tables, the two world rank infos and the two league world rank tables. Swapping such a pair
	/// in Serialize or Deserialize still parses, but it puts each field's data into the other.
	/// </summary>
	private player_league_rank_table_info finalLeagueRankTable_ = new player_league_rank_table_info();
	private game_league_reward_table_info leagueDailyRewardTable_ = new game_league_reward_table_info();
	private game_league_reward_table_info leagueFinalRewardTable_ = new game_league_reward_table_info();
	private game_league_info leagueInfo_ = new game_league_info();
	private player_league_rank_table_info leagueRankTable_ = new player_league_rank_table_info();
	private player_world_rank_table_info surroundRankInfo_ = new player_world_rank_table_info();
	private player_league_world_rank_table_info surroundRankTableInfo_ = new player_league_world_rank_table_info();
	private player_world_rank_table_info topRankInfo_ = new player_world_rank_table_info();
	private player_league_world_rank_table_info topRankTableInfo_ = new player_league_world_rank_table_info();
	public gc_ls_player_league_race_rank_summary_v2_ans() {}
	public gc_ls_player_league_race_rank_summary_v2_ans(gc_ls_player_league_race_rank_summary_v2_ans from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_player_league_race_rank_summary_v2_ansTypeInfo_ = new TypeInfo(249702547, 1, "tellalix.protocol.gc_ls_player_league_race_rank_summary_v2_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_league_race_rank_summary_v2_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_player_league_race_rank_summary_v2_ans();
	}
	public IObjectBase Clone()
	{
		// Shallow: nested tables changed through the clone change here too.
		return new gc_ls_player_league_race_rank_summary_v2_ans(this);
	}
	public void Clear()
	{
		// Back to 0, the value a new instance starts with.
		result_ = 0;
		answerInfo_.Clear();
		moneyInfo_.Clear();
		allRaceRankTableInfo_.Clear();
		amateurLeagueInfo_.Clear();
		cardTableInfo_.Clear();
		finalLeagueRankTable_.Clear();
		leagueDailyRewardTable_.Clear();
		leagueFinalRewardTable_.Clear();
		leagueInfo_.Clear();
		leagueRankTable_.Clear();
		surroundRankInfo_.Clear();
		surroundRankTableInfo_.Clear();
		topRankInfo_.Clear();
		topRankTableInfo_.Clear();
	}
	public bool Initialized()
	{
		// Always true, so a message whose tables are all empty can still be sent.
		return true;
	}
	public int Size()
	{
		int size = 0;
		// Each term mirrors one write in Serialize, in the same order. A new field must be added
		// to Size, Serialize, Deserialize, Clear and MergeFrom alike.
		size += Internal.Size(result_);
		size += Internal.Size(answerInfo_);
		size += Internal.Size(moneyInfo_);
		size += Internal.Size(allRaceRankTableInfo_);
		size += Internal.Size(amateurLeagueInfo_);
		size += Internal.Size(cardTableInfo_);
		size += Internal.Size(finalLeagueRankTable_);
		size += Internal.Size(leagueDailyRewardTable_);
		size += Internal.Size(leagueFinalRewardTable_);
		size += Internal.Size(leagueInfo_);
		size += Internal.Size(leagueRankTable_);
		size += Internal.Size(surroundRankInfo_);
		size += Internal.Size(surroundRankTableInfo_);
		size += Internal.Size(topRankInfo_);
		size += Internal.Size(topRankTableInfo_);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		// An argument of any other message type throws InvalidCastException.
		CopyFrom((gc_ls_player_league_race_rank_summary_v2_ans)from);
	}
	public void CopyFrom(gc_ls_player_league_race_rank_summary_v2_ans from)
	{
		// Without this guard, Clear would empty this instance and MergeFrom would copy the emptied
		// state back onto itself.
		if (from == this) return;
		// Clear works on the objects this instance holds now. If they came from another message by
		// MergeFrom, that message is emptied as well, before the references are replaced.
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_league_race_rank_summary_v2_ans)from);
	}
	public void MergeFrom(gc_ls_player_league_race_rank_summary_v2_ans from)
	{
		if (from == this) return;
		// Only result_ is copied as a value. All fourteen nested objects end up shared by both
		// messages.
		SetResult(from.GetResult());
		SetAnswerInfo(from.GetAnswerInfo());
		SetMoneyInfo(from.GetMoneyInfo());
		SetAllRaceRankTableInfo(from.GetAllRaceRankTableInfo());
		SetAmateurLeagueInfo(from.GetAmateurLeagueInfo());
		SetCardTableInfo(from.GetCardTableInfo());
		SetFinalLeagueRankTable(from.GetFinalLeagueRankTable());
		SetLeagueDailyRewardTable(from.GetLeagueDailyRewardTable());
		SetLeagueFinalRewardTable(from.GetLeagueFinalRewardTable());
		SetLeagueInfo(from.GetLeagueInfo());
		SetLeagueRankTable(from.GetLeagueRankTable());
		SetSurroundRankInfo(from.GetSurroundRankInfo());
		SetSurroundRankTableInfo(from.GetSurroundRankTableInfo());
		SetTopRankInfo(from.GetTopRankInfo());
		SetTopRankTableInfo(from.GetTopRankTableInfo());
	}
	public bool Serialize(Stream stream)
	{
		// The writer is left undisposed so the caller's stream stays open.
		BinaryWriter writer = new BinaryWriter(stream);
		// Stops at the first failed write and returns false, and whatever was written before stays
		// in the stream.
		if (!Internal.Serialize(writer, result_)) return false;
		if (!Internal.Serialize(writer, answerInfo_)) return false;
		if (!Internal.Serialize(writer, moneyInfo_)) return false;
		if (!Internal.Serialize(writer, allRaceRankTableInfo_)) return false;
		if (!Internal.Serialize(writer, amateurLeagueInfo_)) return false;
		if (!Internal.Serialize(writer, cardTableInfo_)) return false;
		if (!Internal.Serialize(writer, finalLeagueRankTable_)) return false;
		if (!Internal.Serialize(writer, leagueDailyRewardTable_)) return false;
		if (!Internal.Serialize(writer, leagueFinalRewardTable_)) return false;
		if (!Internal.Serialize(writer, leagueInfo_)) return false;
		if (!Internal.Serialize(writer, leagueRankTable_)) return false;
		if (!Internal.Serialize(writer, surroundRankInfo_)) return false;
		if (!Internal.Serialize(writer, surroundRankTableInfo_)) return false;
		if (!Internal.Serialize(writer, topRankInfo_)) return false;
		if (!Internal.Serialize(writer, topRankTableInfo_)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		// Each read takes the next bytes with no name or tag to find a field by, so the order must
		// match Serialize exactly.
		BinaryReader reader = new BinaryReader(stream);
		// result_ is a plain value read through out, so it is replaced rather than filled.
		if (!Internal.Deserialize(reader, out result_)) return false;
		// Nested objects are filled in place, not replaced. A failure partway returns false with
		// earlier fields already overwritten and later ones keeping their old contents. The
		// objects being filled are the same ones any clone or merged message shares.
		if (!Internal.Deserialize(reader, answerInfo_)) return false;
		if (!Internal.Deserialize(reader, moneyInfo_)) return false;
		if (!Internal.Deserialize(reader, allRaceRankTableInfo_)) return false;
		if (!Internal.Deserialize(reader, amateurLeagueInfo_)) return false;
		if (!Internal.Deserialize(reader, cardTableInfo_)) return false;
		if (!Internal.Deserialize(reader, finalLeagueRankTable_)) return false;
		if (!Internal.Deserialize(reader, leagueDailyRewardTable_)) return false;
		if (!Internal.Deserialize(reader, leagueFinalRewardTable_)) return false;
		if (!Internal.Deserialize(reader, leagueInfo_)) return false;
		if (!Internal.Deserialize(reader, leagueRankTable_)) return false;
		if (!Internal.Deserialize(reader, surroundRankInfo_)) return false;
		if (!Internal.Deserialize(reader, surroundRankTableInfo_)) return false;
		if (!Internal.Deserialize(reader, topRankInfo_)) return false;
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
	public player_money_info GetMoneyInfo()
	{
		return moneyInfo_;
	}
	public void SetMoneyInfo(player_money_info value)
	{
		moneyInfo_ = value;
	}
	public player_league_all_race_rank_table_info GetAllRaceRankTableInfo()
	{
		return allRaceRankTableInfo_;
	}
	public void SetAllRaceRankTableInfo(player_league_all_race_rank_table_info value)
	{
		allRaceRankTableInfo_ = value;
	}
	public game_amateur_league_info GetAmateurLeagueInfo()
	{
		return amateurLeagueInfo_;
	}
	public void SetAmateurLeagueInfo(game_amateur_league_info value)
	{
		amateurLeagueInfo_ = value;
	}
	public player_card_table_info GetCardTableInfo()
	{
		return cardTableInfo_;
	}
	public void SetCardTableInfo(player_card_table_info value)
	{
		cardTableInfo_ = value;
	}
	public player_league_rank_table_info GetFinalLeagueRankTable()
	{
		return finalLeagueRankTable_;
	}
	public void SetFinalLeagueRankTable(player_league_rank_table_info value)
	{
		finalLeagueRankTable_ = value;
	}
	public game_league_reward_table_info GetLeagueDailyRewardTable()
	{
		return leagueDailyRewardTable_;
	}
	public void SetLeagueDailyRewardTable(game_league_reward_table_info value)
	{
		leagueDailyRewardTable_ = value;
	}
	public game_league_reward_table_info GetLeagueFinalRewardTable()
	{
		return leagueFinalRewardTable_;
	}
	public void SetLeagueFinalRewardTable(game_league_reward_table_info value)
	{
		leagueFinalRewardTable_ = value;
	}
	public game_league_info GetLeagueInfo()
	{
		return leagueInfo_;
	}
	public void SetLeagueInfo(game_league_info value)
	{
		leagueInfo_ = value;
	}
	public player_league_rank_table_info GetLeagueRankTable()
	{
		return leagueRankTable_;
	}
	public void SetLeagueRankTable(player_league_rank_table_info value)
	{
		leagueRankTable_ = value;
	}
	public player_world_rank_table_info GetSurroundRankInfo()
	{
		return surroundRankInfo_;
	}
	public void SetSurroundRankInfo(player_world_rank_table_info value)
	{
		surroundRankInfo_ = value;
	}
	public player_league_world_rank_table_info GetSurroundRankTableInfo()
	{
		return surroundRankTableInfo_;
	}
	public void SetSurroundRankTableInfo(player_league_world_rank_table_info value)
	{
		surroundRankTableInfo_ = value;
	}
	public player_world_rank_table_info GetTopRankInfo()
	{
		return topRankInfo_;
	}
	public void SetTopRankInfo(player_world_rank_table_info value)
	{
		topRankInfo_ = value;
	}
	public player_league_world_rank_table_info GetTopRankTableInfo()
	{
		return topRankTableInfo_;
	}
	public void SetTopRankTableInfo(player_league_world_rank_table_info value)
	{
		topRankTableInfo_ = value;
	}
}
}
