using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// Answer to gc_ls_game_const_table_req (read in DataManager.cs, StageManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_game_const_table_ans : IObjectBase
{
	/// <summary>
	/// Size, Serialize, Deserialize, Clear and MergeFrom each list every field. A field added here
	/// must go into all five, in this order where order matters.
	/// </summary>
	private short result_;
	private game_answer_info answerInfo_ = new game_answer_info();
	private game_car_common_info carCommonInfo_ = new game_car_common_info();
	private game_car_gasoline_table_info carGasolineTableInfo_ = new game_car_gasoline_table_info();
	private game_car_level_table_info carLevelTableInfo_ = new game_car_level_table_info();
	private game_car_table_info carTableInfo_ = new game_car_table_info();
	private game_card_table_info cardTableInfo_ = new game_card_table_info();
	private game_crew_level_table_info crewLevelTableInfo_ = new game_crew_level_table_info();
	private game_crew_table_info crewTableInfo_ = new game_crew_table_info();
	private game_player_level_table_info playerLevelTableInfo_ = new game_player_level_table_info();
	private game_scout_table_info scoutTableInfo_ = new game_scout_table_info();
	private game_stage_table_info stageTableInfo_ = new game_stage_table_info();
	private game_track_table_info trackTableInfo_ = new game_track_table_info();
	public gc_ls_game_const_table_ans() {}
	public gc_ls_game_const_table_ans(gc_ls_game_const_table_ans from)
	{
		MergeFrom(from);
	}
	/// <summary>
	/// There is one static TypeInfo, and RuntimeTypeInfo returns it for every instance.
	/// </summary>
	private static TypeInfo gc_ls_game_const_table_ansTypeInfo_ = new TypeInfo(114021987, 1, "tellalix.protocol.gc_ls_game_const_table_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_game_const_table_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_game_const_table_ans();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_game_const_table_ans(this);
	}
	public void Clear()
	{
		// This clears the nested infos in place, so objects returned earlier by the getters, or
		// shared through a clone, are cleared too.
		result_ = 0;
		answerInfo_.Clear();
		carCommonInfo_.Clear();
		carGasolineTableInfo_.Clear();
		carLevelTableInfo_.Clear();
		carTableInfo_.Clear();
		cardTableInfo_.Clear();
		crewLevelTableInfo_.Clear();
		crewTableInfo_.Clear();
		playerLevelTableInfo_.Clear();
		scoutTableInfo_.Clear();
		stageTableInfo_.Clear();
		trackTableInfo_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		// This sums each field's own size in wire order, with no header or count added here.
		size += Internal.Size(result_);
		size += Internal.Size(answerInfo_);
		size += Internal.Size(carCommonInfo_);
		size += Internal.Size(carGasolineTableInfo_);
		size += Internal.Size(carLevelTableInfo_);
		size += Internal.Size(carTableInfo_);
		size += Internal.Size(cardTableInfo_);
		size += Internal.Size(crewLevelTableInfo_);
		size += Internal.Size(crewTableInfo_);
		size += Internal.Size(playerLevelTableInfo_);
		size += Internal.Size(scoutTableInfo_);
		size += Internal.Size(stageTableInfo_);
		size += Internal.Size(trackTableInfo_);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_game_const_table_ans)from);
	}
	public void CopyFrom(gc_ls_game_const_table_ans from)
	{
		if (from == this) return;
		// Clearing first acts on the current nested infos, which may be shared with another
		// message, before MergeFrom points the fields at from's.
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_game_const_table_ans)from);
	}
	public void MergeFrom(gc_ls_game_const_table_ans from)
	{
		// from must not be null, and merging into itself does nothing.
		if (from == this) return;
		// Nested infos are taken by reference, not copied, so after Clone or MergeFrom both
		// messages share them.
		SetResult(from.GetResult());
		SetAnswerInfo(from.GetAnswerInfo());
		SetCarCommonInfo(from.GetCarCommonInfo());
		SetCarGasolineTableInfo(from.GetCarGasolineTableInfo());
		SetCarLevelTableInfo(from.GetCarLevelTableInfo());
		SetCarTableInfo(from.GetCarTableInfo());
		SetCardTableInfo(from.GetCardTableInfo());
		SetCrewLevelTableInfo(from.GetCrewLevelTableInfo());
		SetCrewTableInfo(from.GetCrewTableInfo());
		SetPlayerLevelTableInfo(from.GetPlayerLevelTableInfo());
		SetScoutTableInfo(from.GetScoutTableInfo());
		SetStageTableInfo(from.GetStageTableInfo());
		SetTrackTableInfo(from.GetTrackTableInfo());
	}
	public bool Serialize(Stream stream)
	{
		// The writer is not disposed, because disposing it would close the caller's stream.
		BinaryWriter writer = new BinaryWriter(stream);
		// This returns false at the first field that fails, and bytes already written stay in the
		// stream.
		if (!Internal.Serialize(writer, result_)) return false;
		if (!Internal.Serialize(writer, answerInfo_)) return false;
		if (!Internal.Serialize(writer, carCommonInfo_)) return false;
		if (!Internal.Serialize(writer, carGasolineTableInfo_)) return false;
		if (!Internal.Serialize(writer, carLevelTableInfo_)) return false;
		if (!Internal.Serialize(writer, carTableInfo_)) return false;
		if (!Internal.Serialize(writer, cardTableInfo_)) return false;
		if (!Internal.Serialize(writer, crewLevelTableInfo_)) return false;
		if (!Internal.Serialize(writer, crewTableInfo_)) return false;
		if (!Internal.Serialize(writer, playerLevelTableInfo_)) return false;
		if (!Internal.Serialize(writer, scoutTableInfo_)) return false;
		if (!Internal.Serialize(writer, stageTableInfo_)) return false;
		if (!Internal.Serialize(writer, trackTableInfo_)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		// On failure, the fields before the bad one hold read values and the rest keep their old
		// ones.
		if (!Internal.Deserialize(reader, out result_)) return false;
		if (!Internal.Deserialize(reader, answerInfo_)) return false;
		if (!Internal.Deserialize(reader, carCommonInfo_)) return false;
		if (!Internal.Deserialize(reader, carGasolineTableInfo_)) return false;
		if (!Internal.Deserialize(reader, carLevelTableInfo_)) return false;
		if (!Internal.Deserialize(reader, carTableInfo_)) return false;
		if (!Internal.Deserialize(reader, cardTableInfo_)) return false;
		if (!Internal.Deserialize(reader, crewLevelTableInfo_)) return false;
		if (!Internal.Deserialize(reader, crewTableInfo_)) return false;
		if (!Internal.Deserialize(reader, playerLevelTableInfo_)) return false;
		if (!Internal.Deserialize(reader, scoutTableInfo_)) return false;
		if (!Internal.Deserialize(reader, stageTableInfo_)) return false;
		if (!Internal.Deserialize(reader, trackTableInfo_)) return false;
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
	public game_answer_info GetAnswerInfo()
	{
		return answerInfo_;
	}
	/// <summary>
	/// This keeps the given reference. null is stored as is, and Clear would then throw.
	/// </summary>
	public void SetAnswerInfo(game_answer_info value)
	{
		answerInfo_ = value;
	}
	public game_car_common_info GetCarCommonInfo()
	{
		return carCommonInfo_;
	}
	public void SetCarCommonInfo(game_car_common_info value)
	{
		carCommonInfo_ = value;
	}
	public game_car_gasoline_table_info GetCarGasolineTableInfo()
	{
		return carGasolineTableInfo_;
	}
	public void SetCarGasolineTableInfo(game_car_gasoline_table_info value)
	{
		carGasolineTableInfo_ = value;
	}
	public game_car_level_table_info GetCarLevelTableInfo()
	{
		return carLevelTableInfo_;
	}
	public void SetCarLevelTableInfo(game_car_level_table_info value)
	{
		carLevelTableInfo_ = value;
	}
	public game_car_table_info GetCarTableInfo()
	{
		return carTableInfo_;
	}
	public void SetCarTableInfo(game_car_table_info value)
	{
		carTableInfo_ = value;
	}
	public game_card_table_info GetCardTableInfo()
	{
		return cardTableInfo_;
	}
	public void SetCardTableInfo(game_card_table_info value)
	{
		cardTableInfo_ = value;
	}
	public game_crew_level_table_info GetCrewLevelTableInfo()
	{
		return crewLevelTableInfo_;
	}
	public void SetCrewLevelTableInfo(game_crew_level_table_info value)
	{
		crewLevelTableInfo_ = value;
	}
	public game_crew_table_info GetCrewTableInfo()
	{
		return crewTableInfo_;
	}
	public void SetCrewTableInfo(game_crew_table_info value)
	{
		crewTableInfo_ = value;
	}
	public game_player_level_table_info GetPlayerLevelTableInfo()
	{
		return playerLevelTableInfo_;
	}
	public void SetPlayerLevelTableInfo(game_player_level_table_info value)
	{
		playerLevelTableInfo_ = value;
	}
	public game_scout_table_info GetScoutTableInfo()
	{
		return scoutTableInfo_;
	}
	public void SetScoutTableInfo(game_scout_table_info value)
	{
		scoutTableInfo_ = value;
	}
	public game_stage_table_info GetStageTableInfo()
	{
		return stageTableInfo_;
	}
	public void SetStageTableInfo(game_stage_table_info value)
	{
		stageTableInfo_ = value;
	}
	public game_track_table_info GetTrackTableInfo()
	{
		return trackTableInfo_;
	}
	public void SetTrackTableInfo(game_track_table_info value)
	{
		trackTableInfo_ = value;
	}
}
}
