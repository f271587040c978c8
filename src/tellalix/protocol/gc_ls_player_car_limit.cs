using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// Request of player_car_limit (sent from GachaDataManager.cs, GarageDataManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_player_car_limit_req : IObjectBase
{
	/// <summary>
	/// This request and the other request messages here send request info followed by money info;
	/// readers depend on that order.
	/// </summary>
	private player_request_info requestInfo_ = new player_request_info();
	private player_money_info moneyInfo_ = new player_money_info();
	public gc_ls_player_car_limit_req() {}
	public gc_ls_player_car_limit_req(gc_ls_player_car_limit_req from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_player_car_limit_reqTypeInfo_ = new TypeInfo(250537009, 1, "tellalix.protocol.gc_ls_player_car_limit_req");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_car_limit_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_player_car_limit_req();
	}
	public IObjectBase Clone()
	{
		// The copy constructor fills the clone through MergeFrom, so the clone reflects the
		// getters at the moment of the call.
		return new gc_ls_player_car_limit_req(this);
	}
	public void Clear()
	{
		requestInfo_.Clear();
		moneyInfo_.Clear();
	}
	public bool Initialized()
	{
		// No required fields, so this never blocks sending.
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
		CopyFrom((gc_ls_player_car_limit_req)from);
	}
	public void CopyFrom(gc_ls_player_car_limit_req from)
	{
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_car_limit_req)from);
	}
	public void MergeFrom(gc_ls_player_car_limit_req from)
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
/// Answer to gc_ls_player_car_limit_req (read in GachaDataManager.cs, GarageDataManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_player_car_limit_ans : IObjectBase
{
	/// <summary>
	/// Six fields go on the wire in this sequence. Inserting one in the middle shifts every field
	/// after it, so a reader expecting the old sequence misreads the rest.
	/// </summary>
	private short result_;
	private player_answer_info answerInfo_ = new player_answer_info();
	private player_level_info levelInfo_ = new player_level_info();
	private player_money_info moneyInfo_ = new player_money_info();
	private player_car_table_info carTableInfo_ = new player_car_table_info();
	private player_card_table_info cardTableInfo_ = new player_card_table_info();
	public gc_ls_player_car_limit_ans() {}
	public gc_ls_player_car_limit_ans(gc_ls_player_car_limit_ans from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_player_car_limit_ansTypeInfo_ = new TypeInfo(225722867, 1, "tellalix.protocol.gc_ls_player_car_limit_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_car_limit_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_player_car_limit_ans();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_player_car_limit_ans(this);
	}
	public void Clear()
	{
		result_ = 0;
		answerInfo_.Clear();
		levelInfo_.Clear();
		moneyInfo_.Clear();
		carTableInfo_.Clear();
		cardTableInfo_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		// Each line must match one Serialize call. Dropping or adding a line makes Size disagree
		// with the bytes actually written.
		size += Internal.Size(result_);
		size += Internal.Size(answerInfo_);
		size += Internal.Size(levelInfo_);
		size += Internal.Size(moneyInfo_);
		size += Internal.Size(carTableInfo_);
		size += Internal.Size(cardTableInfo_);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		// A null argument passes this cast, clears this answer in CopyFrom, and then throws
		// NullReferenceException in MergeFrom.
		CopyFrom((gc_ls_player_car_limit_ans)from);
	}
	public void CopyFrom(gc_ls_player_car_limit_ans from)
	{
		if (from == this) return;
		// Clear comes after the self-check so that copying onto itself leaves the data intact.
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_car_limit_ans)from);
	}
	public void MergeFrom(gc_ls_player_car_limit_ans from)
	{
		if (from == this) return;
		// Every field is overwritten, so after MergeFrom nothing from the previous state is
		// visible through the getters.
		SetResult(from.GetResult());
		SetAnswerInfo(from.GetAnswerInfo());
		SetLevelInfo(from.GetLevelInfo());
		SetMoneyInfo(from.GetMoneyInfo());
		SetCarTableInfo(from.GetCarTableInfo());
		SetCardTableInfo(from.GetCardTableInfo());
	}
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, result_)) return false;
		if (!Internal.Serialize(writer, answerInfo_)) return false;
		if (!Internal.Serialize(writer, levelInfo_)) return false;
		if (!Internal.Serialize(writer, moneyInfo_)) return false;
		if (!Internal.Serialize(writer, carTableInfo_)) return false;
		if (!Internal.Serialize(writer, cardTableInfo_)) return false;
		// Reaching here means all six fields were handed to the writer in order.
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		// If a middle field fails, the fields before it hold new values and those after it keep
		// their old ones. result_ is always overwritten through out.
		if (!Internal.Deserialize(reader, out result_)) return false;
		if (!Internal.Deserialize(reader, answerInfo_)) return false;
		if (!Internal.Deserialize(reader, levelInfo_)) return false;
		if (!Internal.Deserialize(reader, moneyInfo_)) return false;
		if (!Internal.Deserialize(reader, carTableInfo_)) return false;
		if (!Internal.Deserialize(reader, cardTableInfo_)) return false;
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
}
}
