using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// Request of player_clan_match (sent from UIClanDetail.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_player_clan_match_req : IObjectBase
{
	/// <summary>
	/// Each nested field starts as an empty object, so a new request serializes as two empty
	/// objects. The getters return null only if a setter was given null.
	/// </summary>
	private player_request_info requestInfo_ = new player_request_info();
	private player_money_info moneyInfo_ = new player_money_info();
	public gc_ls_player_clan_match_req() {}
	public gc_ls_player_clan_match_req(gc_ls_player_clan_match_req from)
	{
		// The copy constructor merges, so the new message holds the same nested objects as from,
		// not copies. A change made through either message shows in both. Clone comes through here
		// too.
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_player_clan_match_reqTypeInfo_ = new TypeInfo(26568145, 1, "tellalix.protocol.gc_ls_player_clan_match_req");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_clan_match_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_player_clan_match_req();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_player_clan_match_req(this);
	}
	public void Clear()
	{
		requestInfo_.Clear();
		moneyInfo_.Clear();
	}
	public bool Initialized()
	{
		// No field is required, so this always returns true and nothing is checked before
		// Serialize.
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
		// A message of another type throws InvalidCastException here. A null from gets past the
		// cast, but then fails inside MergeFrom after Clear has already emptied this message.
		CopyFrom((gc_ls_player_clan_match_req)from);
	}
	public void CopyFrom(gc_ls_player_clan_match_req from)
	{
		// Without this guard, copying onto itself would first empty every field through Clear and
		// then merge the emptied objects back.
		if (from == this) return;
		// Clear empties the current nested objects in place before they are replaced. Any message
		// that shares them through an earlier merge or clone sees them emptied as well.
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_clan_match_req)from);
	}
	public void MergeFrom(gc_ls_player_clan_match_req from)
	{
		if (from == this) return;
		// Each setter stores the reference it is given, so merging replaces whole fields instead
		// of combining their contents.
		SetRequestInfo(from.GetRequestInfo());
		SetMoneyInfo(from.GetMoneyInfo());
	}
	public bool Serialize(Stream stream)
	{
		// The writer is not disposed, because disposing it would close the caller's stream. A
		// false return can leave the earlier fields already written.
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, requestInfo_)) return false;
		if (!Internal.Serialize(writer, moneyInfo_)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		// Reads must follow the exact order of Serialize. Changing one method without the other
		// misreads every field after the change. On failure, the fields read so far keep their new
		// values.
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
/// Answer to gc_ls_player_clan_match_req (read in UIClanDetail.cs, UIClanRace.cs and UIClanPracticeRace.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_player_clan_match_ans : IObjectBase
{
	/// <summary>
	/// result_ is a plain short with no presence flag. Both a new message and Clear leave it 0.
	/// </summary>
	private short result_;
	private player_answer_info answerInfo_ = new player_answer_info();
	private clan_simple_info clan1Info_ = new clan_simple_info();
	private clan_simple_info clan2Info_ = new clan_simple_info();
	private clan_match_odds_list_info odds1List_ = new clan_match_odds_list_info();
	private clan_match_odds_list_info odds2List_ = new clan_match_odds_list_info();
	private game_clan_match_race_table_info raceTable_ = new game_clan_match_race_table_info();
	private clan_match_attack_list_info attackList_ = new clan_match_attack_list_info();
	private clan_match_defence_list_info defenceList_ = new clan_match_defence_list_info();
	private clan_match_record_list_info recordList_ = new clan_match_record_list_info();
	public gc_ls_player_clan_match_ans() {}
	public gc_ls_player_clan_match_ans(gc_ls_player_clan_match_ans from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_player_clan_match_ansTypeInfo_ = new TypeInfo(34586643, 1, "tellalix.protocol.gc_ls_player_clan_match_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_clan_match_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_player_clan_match_ans();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_player_clan_match_ans(this);
	}
	public void Clear()
	{
		result_ = 0;
		answerInfo_.Clear();
		clan1Info_.Clear();
		clan2Info_.Clear();
		odds1List_.Clear();
		odds2List_.Clear();
		raceTable_.Clear();
		attackList_.Clear();
		defenceList_.Clear();
		recordList_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		size += Internal.Size(result_);
		size += Internal.Size(answerInfo_);
		size += Internal.Size(clan1Info_);
		size += Internal.Size(clan2Info_);
		size += Internal.Size(odds1List_);
		size += Internal.Size(odds2List_);
		size += Internal.Size(raceTable_);
		size += Internal.Size(attackList_);
		size += Internal.Size(defenceList_);
		size += Internal.Size(recordList_);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_player_clan_match_ans)from);
	}
	public void CopyFrom(gc_ls_player_clan_match_ans from)
	{
		// Without this guard, copying onto itself would clear all ten fields and then merge the
		// emptied objects back.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_clan_match_ans)from);
	}
	public void MergeFrom(gc_ls_player_clan_match_ans from)
	{
		if (from == this) return;
		// All ten fields are taken by reference. Afterwards, both clan infos, both odds lists and
		// the race, attack, defence and record lists are shared with from.
		SetResult(from.GetResult());
		SetAnswerInfo(from.GetAnswerInfo());
		SetClan1Info(from.GetClan1Info());
		SetClan2Info(from.GetClan2Info());
		SetOdds1List(from.GetOdds1List());
		SetOdds2List(from.GetOdds2List());
		SetRaceTable(from.GetRaceTable());
		SetAttackList(from.GetAttackList());
		SetDefenceList(from.GetDefenceList());
		SetRecordList(from.GetRecordList());
	}
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		// Serialize stops at the first failing field and leaves what it has already written in the
		// stream.
		if (!Internal.Serialize(writer, result_)) return false;
		if (!Internal.Serialize(writer, answerInfo_)) return false;
		if (!Internal.Serialize(writer, clan1Info_)) return false;
		if (!Internal.Serialize(writer, clan2Info_)) return false;
		if (!Internal.Serialize(writer, odds1List_)) return false;
		if (!Internal.Serialize(writer, odds2List_)) return false;
		if (!Internal.Serialize(writer, raceTable_)) return false;
		if (!Internal.Serialize(writer, attackList_)) return false;
		if (!Internal.Serialize(writer, defenceList_)) return false;
		if (!Internal.Serialize(writer, recordList_)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		// result_ is read first, so a failure at any later field still leaves the new result set.
		if (!Internal.Deserialize(reader, out result_)) return false;
		if (!Internal.Deserialize(reader, answerInfo_)) return false;
		if (!Internal.Deserialize(reader, clan1Info_)) return false;
		if (!Internal.Deserialize(reader, clan2Info_)) return false;
		if (!Internal.Deserialize(reader, odds1List_)) return false;
		if (!Internal.Deserialize(reader, odds2List_)) return false;
		if (!Internal.Deserialize(reader, raceTable_)) return false;
		if (!Internal.Deserialize(reader, attackList_)) return false;
		if (!Internal.Deserialize(reader, defenceList_)) return false;
		if (!Internal.Deserialize(reader, recordList_)) return false;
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
	public clan_simple_info GetClan1Info()
	{
		// This returns the live object, so edits made through it change what this message sends.
		return clan1Info_;
	}
	public void SetClan1Info(clan_simple_info value)
	{
		clan1Info_ = value;
	}
	public clan_simple_info GetClan2Info()
	{
		return clan2Info_;
	}
	public void SetClan2Info(clan_simple_info value)
	{
		clan2Info_ = value;
	}
	public clan_match_odds_list_info GetOdds1List()
	{
		return odds1List_;
	}
	public void SetOdds1List(clan_match_odds_list_info value)
	{
		odds1List_ = value;
	}
	public clan_match_odds_list_info GetOdds2List()
	{
		return odds2List_;
	}
	public void SetOdds2List(clan_match_odds_list_info value)
	{
		odds2List_ = value;
	}
	/// <summary>
	/// The season's clan match races by their number (uniq_no); the entries below name theirs.
	/// </summary>
	public game_clan_match_race_table_info GetRaceTable()
	{
		return raceTable_;
	}
	public void SetRaceTable(game_clan_match_race_table_info value)
	{
		raceTable_ = value;
	}
	/// <summary>
	/// The player's attack entries: a race of a member of the opposing clan to beat.
	/// </summary>
	public clan_match_attack_list_info GetAttackList()
	{
		return attackList_;
	}
	public void SetAttackList(clan_match_attack_list_info value)
	{
		attackList_ = value;
	}
	/// <summary>
	/// The player's defence entries: a race of the player's that a member of the opposing clan attacks.
	/// </summary>
	public clan_match_defence_list_info GetDefenceList()
	{
		return defenceList_;
	}
	public void SetDefenceList(clan_match_defence_list_info value)
	{
		defenceList_ = value;
	}
	/// <summary>
	/// The clan's record entries: its best time on each race's course.
	/// </summary>
	public clan_match_record_list_info GetRecordList()
	{
		return recordList_;
	}
	public void SetRecordList(clan_match_record_list_info value)
	{
		recordList_ = value;
	}
}
}
