using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// Request of player_invite_list (sent from FriendDataManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_player_invite_list_req : IObjectBase
{
	private player_request_info requestInfo_ = new player_request_info();
	private player_money_info moneyInfo_ = new player_money_info();
	/// <summary>
	/// Never null unless SetPlayerNoList is given null. Size and Serialize both read its Length, so
	/// a null array throws there. It starts empty, so a fresh request sends a count of zero and no
	/// ids.
	/// </summary>
	private long[] playerNoList_ = new long[0];
	public gc_ls_player_invite_list_req() {}
	public gc_ls_player_invite_list_req(gc_ls_player_invite_list_req from)
	{
		MergeFrom(from);
	}
	/// <summary>
	/// StaticTypeInfo and RuntimeTypeInfo both return this one shared instance for every object of
	/// the class.
	/// </summary>
	private static TypeInfo gc_ls_player_invite_list_reqTypeInfo_ = new TypeInfo(151504593, 1, "tellalix.protocol.gc_ls_player_invite_list_req");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_invite_list_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_player_invite_list_req();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_player_invite_list_req(this);
	}
	public void Clear()
	{
		requestInfo_.Clear();
		moneyInfo_.Clear();
		playerNoList_ = new long[0];
	}
	public bool Initialized()
	{
		// Always true: no field is checked, so any instance counts as ready to send.
		return true;
	}
	public int Size()
	{
		int size = 0;
		size += Internal.Size(requestInfo_);
		size += Internal.Size(moneyInfo_);
		// Four bytes for the uint count, then eight per long id. Three ids give 4 + 3 * 8 = 28
		// bytes. This must stay in step with what Serialize writes.
		size += 4 + 8 * playerNoList_.Length;
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_player_invite_list_req)from);
	}
	public void CopyFrom(gc_ls_player_invite_list_req from)
	{
		// Without this check, Clear would empty the source before it is merged back in.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_invite_list_req)from);
	}
	public void MergeFrom(gc_ls_player_invite_list_req from)
	{
		// The setters store the references they are given. After a merge or a Clone, both messages
		// share the same nested objects and the same id array.
		if (from == this) return;
		SetRequestInfo(from.GetRequestInfo());
		SetMoneyInfo(from.GetMoneyInfo());
		SetPlayerNoList(from.GetPlayerNoList());
	}
	public bool Serialize(Stream stream)
	{
		// The writer is not disposed, because disposing a BinaryWriter would close the caller's
		// stream.
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, requestInfo_)) return false;
		if (!Internal.Serialize(writer, moneyInfo_)) return false;
		// The count goes out as uint ahead of the items, so Deserialize knows how many longs
		// follow.
		if (!Internal.Serialize(writer, (uint)playerNoList_.Length)) return false;
		// A failed write returns false with the earlier fields already in the stream.
		foreach (long item in playerNoList_) if (!Internal.Serialize(writer, item)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		uint count = 0;
		// Nested objects are filled in place, in the order Serialize wrote them. A failure partway
		// leaves the earlier ones already replaced.
		if (!Internal.Deserialize(reader, requestInfo_)) return false;
		if (!Internal.Deserialize(reader, moneyInfo_)) return false;
		if (!Internal.Deserialize(reader, out count)) return false;
		// Ids are collected separately and assigned only after every item reads. A truncated list
		// keeps the previous array, and a count of zero yields an empty array.
		List<long> playerNoListItems = new List<long>();
		for (uint i = 0; i < count; ++i)
		{
			long item;
			if (!Internal.Deserialize(reader, out item)) return false;
			playerNoListItems.Add(item);
		}
		playerNoList_ = playerNoListItems.ToArray();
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
	public long[] GetPlayerNoList()
	{
		// Returns the live array, not a copy, so changing its items changes what is sent.
		return playerNoList_;
	}
	public void SetPlayerNoList(long[] value)
	{
		playerNoList_ = value;
	}
}
/// <summary>
/// Answer to gc_ls_player_invite_list_req (read in FriendDataManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_player_invite_list_ans : IObjectBase
{
	private short result_;
	private player_answer_info answerInfo_ = new player_answer_info();
	private player_money_info moneyInfo_ = new player_money_info();
	private player_invite_table_info inviteTableInfo_ = new player_invite_table_info();
	public gc_ls_player_invite_list_ans() {}
	public gc_ls_player_invite_list_ans(gc_ls_player_invite_list_ans from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_player_invite_list_ansTypeInfo_ = new TypeInfo(178086675, 1, "tellalix.protocol.gc_ls_player_invite_list_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_player_invite_list_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_player_invite_list_ans();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_player_invite_list_ans(this);
	}
	public void Clear()
	{
		result_ = 0;
		answerInfo_.Clear();
		moneyInfo_.Clear();
		inviteTableInfo_.Clear();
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
		size += Internal.Size(inviteTableInfo_);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_player_invite_list_ans)from);
	}
	public void CopyFrom(gc_ls_player_invite_list_ans from)
	{
		// Without this check, Clear would wipe the source's nested data before the merge reads it.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_player_invite_list_ans)from);
	}
	public void MergeFrom(gc_ls_player_invite_list_ans from)
	{
		if (from == this) return;
		SetResult(from.GetResult());
		SetAnswerInfo(from.GetAnswerInfo());
		SetMoneyInfo(from.GetMoneyInfo());
		SetInviteTableInfo(from.GetInviteTableInfo());
	}
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		// The short result goes first, then the nested objects in declared order. Deserialize must
		// read in this same sequence.
		if (!Internal.Serialize(writer, result_)) return false;
		if (!Internal.Serialize(writer, answerInfo_)) return false;
		if (!Internal.Serialize(writer, moneyInfo_)) return false;
		if (!Internal.Serialize(writer, inviteTableInfo_)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		// The result is read straight into the field. A later nested read that fails returns false
		// with this value already overwritten.
		if (!Internal.Deserialize(reader, out result_)) return false;
		if (!Internal.Deserialize(reader, answerInfo_)) return false;
		if (!Internal.Deserialize(reader, moneyInfo_)) return false;
		if (!Internal.Deserialize(reader, inviteTableInfo_)) return false;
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
	public player_invite_table_info GetInviteTableInfo()
	{
		return inviteTableInfo_;
	}
	public void SetInviteTableInfo(player_invite_table_info value)
	{
		inviteTableInfo_ = value;
	}
}
}
