using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// Request of player_clan_match_record_race_start (sent from GarageUIManager.RaceInit.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_player_clan_match_record_race_start_req : IObjectBase
{
	private player_request_info requestInfo_ = new player_request_info();
	private player_money_info moneyInfo_ = new player_money_info();
	/// <summary>
	/// Starts as an empty array so Length is readable before any items are set.
	/// </summary>
	private short[] gameItems_ = new short[0];
	public gc_ls_player_clan_match_record_race_start_req() {}
	/// <summary>
	/// Copies by assignment, so the new request shares the source's gameItems array.
	/// </summary>
	public gc_ls_player_clan_match_record_race_start_req(gc_ls_player_clan_match_record_race_start_req from)
	{
		MergeFrom(from);
	}
	/// <summary>
	/// Shared by every instance of this request. StaticTypeInfo and RuntimeTypeInfo return it.
	/// </summary>
	private static TypeInfo gc_ls_player_clan_match_record_race_start_reqTypeInfo_ = new TypeInfo(124831169, 1, "tellalix.protocol.gc_ls_player_clan_match_record_race_start_req");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_clan_match_record_race_start_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_player_clan_match_record_race_start_req();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_player_clan_match_record_race_start_req(this);
	}
	public void Clear()
	{
		requestInfo_.Clear();
		moneyInfo_.Clear();
		// Replaced with a new array, so an array obtained earlier through GetGameItems is left
		// unchanged.
		gameItems_ = new short[0];
	}
	public bool Initialized()
	{
		// No field is validated, so any state is ready to send.
		return true;
	}
	public int Size()
	{
		int size = 0;
		size += Internal.Size(requestInfo_);
		size += Internal.Size(moneyInfo_);
		// Four bytes for the unsigned count, then two per short. For example, five items give 4 +
		// 5 * 2 = 14 bytes.
		size += 4 + 2 * gameItems_.Length;
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_player_clan_match_record_race_start_req)from);
	}
	public void CopyFrom(gc_ls_player_clan_match_record_race_start_req from)
	{
		// Without this check, Clear would empty the source before MergeFrom reads it.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_clan_match_record_race_start_req)from);
	}
	public void MergeFrom(gc_ls_player_clan_match_record_race_start_req from)
	{
		// Overwrites every field, so after Clear this acts as a copy.
		if (from == this) return;
		SetRequestInfo(from.GetRequestInfo());
		SetMoneyInfo(from.GetMoneyInfo());
		SetGameItems(from.GetGameItems());
	}
	public bool Serialize(Stream stream)
	{
		// Not disposed, because disposing a BinaryWriter closes the stream, which the caller owns.
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, requestInfo_)) return false;
		if (!Internal.Serialize(writer, moneyInfo_)) return false;
		// The count must precede the items so Deserialize knows how many shorts follow. Length is
		// never negative, so the cast keeps its value.
		if (!Internal.Serialize(writer, (uint)gameItems_.Length)) return false;
		foreach (short item in gameItems_) if (!Internal.Serialize(writer, item)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		uint count = 0;
		// Reads into the nested objects already held. A false return leaves them partly filled.
		if (!Internal.Deserialize(reader, requestInfo_)) return false;
		if (!Internal.Deserialize(reader, moneyInfo_)) return false;
		if (!Internal.Deserialize(reader, out count)) return false;
		List<short> gameItemsItems = new List<short>();
		for (uint i = 0; i < count; ++i)
		{
			short item;
			if (!Internal.Deserialize(reader, out item)) return false;
			gameItemsItems.Add(item);
		}
		// Assigned only after the whole list is read, so a failed item keeps the previous array. A
		// count of zero gives an empty array.
		gameItems_ = gameItemsItems.ToArray();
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
	public short[] GetGameItems()
	{
		return gameItems_;
	}
	public void SetGameItems(short[] value)
	{
		// Stored as given. A null array makes Size and Serialize throw on Length.
		gameItems_ = value;
	}
}
/// <summary>
/// Answer to gc_ls_player_clan_match_record_race_start_req (read in GarageUIManager.RaceInit.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_player_clan_match_record_race_start_ans : IObjectBase
{
	private short result_;
	private player_answer_info answerInfo_ = new player_answer_info();
	private player_money_info moneyInfo_ = new player_money_info();
	private game_car_level_stat_info carLevelStatInfo_ = new game_car_level_stat_info();
	private player_car_table_info carTableInfo_ = new player_car_table_info();
	private short[] gameItems_ = new short[0];
	private player_ghost_play_table_info ghostTableInfo_ = new player_ghost_play_table_info();
	public gc_ls_player_clan_match_record_race_start_ans() {}
	public gc_ls_player_clan_match_record_race_start_ans(gc_ls_player_clan_match_record_race_start_ans from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_player_clan_match_record_race_start_ansTypeInfo_ = new TypeInfo(82468867, 1, "tellalix.protocol.gc_ls_player_clan_match_record_race_start_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_clan_match_record_race_start_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_player_clan_match_record_race_start_ans();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_player_clan_match_record_race_start_ans(this);
	}
	public void Clear()
	{
		result_ = 0;
		answerInfo_.Clear();
		moneyInfo_.Clear();
		carLevelStatInfo_.Clear();
		carTableInfo_.Clear();
		gameItems_ = new short[0];
		ghostTableInfo_.Clear();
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
		size += Internal.Size(moneyInfo_);
		size += Internal.Size(carLevelStatInfo_);
		size += Internal.Size(carTableInfo_);
		// Count prefix plus items. For example, one item gives 4 + 1 * 2 = 6 bytes.
		size += 4 + 2 * gameItems_.Length;
		size += Internal.Size(ghostTableInfo_);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_player_clan_match_record_race_start_ans)from);
	}
	public void CopyFrom(gc_ls_player_clan_match_record_race_start_ans from)
	{
		// Guards against Clear wiping the source during a self copy.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_clan_match_record_race_start_ans)from);
	}
	public void MergeFrom(gc_ls_player_clan_match_record_race_start_ans from)
	{
		if (from == this) return;
		SetResult(from.GetResult());
		SetAnswerInfo(from.GetAnswerInfo());
		SetMoneyInfo(from.GetMoneyInfo());
		SetCarLevelStatInfo(from.GetCarLevelStatInfo());
		SetCarTableInfo(from.GetCarTableInfo());
		SetGameItems(from.GetGameItems());
		SetGhostTableInfo(from.GetGhostTableInfo());
	}
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, result_)) return false;
		if (!Internal.Serialize(writer, answerInfo_)) return false;
		if (!Internal.Serialize(writer, moneyInfo_)) return false;
		if (!Internal.Serialize(writer, carLevelStatInfo_)) return false;
		if (!Internal.Serialize(writer, carTableInfo_)) return false;
		// The list lies between carTableInfo_ and ghostTableInfo_, so the ghost table is only
		// readable after exactly count shorts.
		if (!Internal.Serialize(writer, (uint)gameItems_.Length)) return false;
		foreach (short item in gameItems_) if (!Internal.Serialize(writer, item)) return false;
		if (!Internal.Serialize(writer, ghostTableInfo_)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		uint count = 0;
		// Same order as Serialize, starting with result_.
		if (!Internal.Deserialize(reader, out result_)) return false;
		if (!Internal.Deserialize(reader, answerInfo_)) return false;
		if (!Internal.Deserialize(reader, moneyInfo_)) return false;
		if (!Internal.Deserialize(reader, carLevelStatInfo_)) return false;
		if (!Internal.Deserialize(reader, carTableInfo_)) return false;
		if (!Internal.Deserialize(reader, out count)) return false;
		List<short> gameItemsItems = new List<short>();
		for (uint i = 0; i < count; ++i)
		{
			short item;
			if (!Internal.Deserialize(reader, out item)) return false;
			gameItemsItems.Add(item);
		}
		// Replaced before the ghost table is read, so a failure there leaves the new items
		// alongside a partly filled ghost table.
		gameItems_ = gameItemsItems.ToArray();
		if (!Internal.Deserialize(reader, ghostTableInfo_)) return false;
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
	public game_car_level_stat_info GetCarLevelStatInfo()
	{
		return carLevelStatInfo_;
	}
	public void SetCarLevelStatInfo(game_car_level_stat_info value)
	{
		carLevelStatInfo_ = value;
	}
	public player_car_table_info GetCarTableInfo()
	{
		return carTableInfo_;
	}
	public void SetCarTableInfo(player_car_table_info value)
	{
		carTableInfo_ = value;
	}
	public short[] GetGameItems()
	{
		return gameItems_;
	}
	public void SetGameItems(short[] value)
	{
		gameItems_ = value;
	}
	public player_ghost_play_table_info GetGhostTableInfo()
	{
		return ghostTableInfo_;
	}
	public void SetGhostTableInfo(player_ghost_play_table_info value)
	{
		ghostTableInfo_ = value;
	}
}
}
