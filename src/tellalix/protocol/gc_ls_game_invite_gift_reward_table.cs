using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// Request of game_invite_gift_reward_table (sent from FriendDataManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_game_invite_gift_reward_table_req : IObjectBase
{
	/// <summary>
	/// Clear acts on this in place. A clone made by the copy constructor shares it, so clearing one
	/// reaches both.
	/// </summary>
	private game_request_info requestInfo_ = new game_request_info();
	public gc_ls_game_invite_gift_reward_table_req() {}
	public gc_ls_game_invite_gift_reward_table_req(gc_ls_game_invite_gift_reward_table_req from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_game_invite_gift_reward_table_reqTypeInfo_ = new TypeInfo(107883041, 1, "tellalix.protocol.gc_ls_game_invite_gift_reward_table_req");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_game_invite_gift_reward_table_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_game_invite_gift_reward_table_req();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_game_invite_gift_reward_table_req(this);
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
		CopyFrom((gc_ls_game_invite_gift_reward_table_req)from);
	}
	public void CopyFrom(gc_ls_game_invite_gift_reward_table_req from)
	{
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_game_invite_gift_reward_table_req)from);
	}
	public void MergeFrom(gc_ls_game_invite_gift_reward_table_req from)
	{
		if (from == this) return;
		// from must not be null. A self-merge is skipped.
		SetRequestInfo(from.GetRequestInfo());
	}
	public bool Serialize(Stream stream)
	{
		// The writer is left undisposed, since disposing a BinaryWriter closes the underlying
		// stream.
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
/// Answer to gc_ls_game_invite_gift_reward_table_req (read in FriendDataManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_game_invite_gift_reward_table_ans : IObjectBase
{
	/// <summary>
	/// Size, Serialize, Deserialize, Clear and MergeFrom each list these three fields, so a new
	/// field must be added to all of them.
	/// </summary>
	private short result_;
	private game_answer_info answerInfo_ = new game_answer_info();
	private game_invite_gift_reward_table_info giftRewardTable_ = new game_invite_gift_reward_table_info();
	public gc_ls_game_invite_gift_reward_table_ans() {}
	public gc_ls_game_invite_gift_reward_table_ans(gc_ls_game_invite_gift_reward_table_ans from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_game_invite_gift_reward_table_ansTypeInfo_ = new TypeInfo(99913699, 1, "tellalix.protocol.gc_ls_game_invite_gift_reward_table_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_game_invite_gift_reward_table_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_game_invite_gift_reward_table_ans();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_game_invite_gift_reward_table_ans(this);
	}
	public void Clear()
	{
		result_ = 0;
		answerInfo_.Clear();
		giftRewardTable_.Clear();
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
		size += Internal.Size(giftRewardTable_);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_game_invite_gift_reward_table_ans)from);
	}
	public void CopyFrom(gc_ls_game_invite_gift_reward_table_ans from)
	{
		if (from == this) return;
		// This clears the current nested infos in place before MergeFrom swaps in from's, so a
		// message sharing them is cleared too.
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_game_invite_gift_reward_table_ans)from);
	}
	public void MergeFrom(gc_ls_game_invite_gift_reward_table_ans from)
	{
		if (from == this) return;
		SetResult(from.GetResult());
		// answerInfo_ and giftRewardTable_ become the same objects as from's, not copies.
		SetAnswerInfo(from.GetAnswerInfo());
		SetGiftRewardTable(from.GetGiftRewardTable());
	}
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		// This returns false at the first failing field, with earlier bytes already in the stream.
		if (!Internal.Serialize(writer, result_)) return false;
		if (!Internal.Serialize(writer, answerInfo_)) return false;
		if (!Internal.Serialize(writer, giftRewardTable_)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		// A failure partway leaves earlier fields read and later fields unchanged.
		if (!Internal.Deserialize(reader, out result_)) return false;
		if (!Internal.Deserialize(reader, answerInfo_)) return false;
		if (!Internal.Deserialize(reader, giftRewardTable_)) return false;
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
	public game_answer_info GetAnswerInfo()
	{
		return answerInfo_;
	}
	public void SetAnswerInfo(game_answer_info value)
	{
		answerInfo_ = value;
	}
	/// <summary>
	/// This returns the live object, not a copy.
	/// </summary>
	public game_invite_gift_reward_table_info GetGiftRewardTable()
	{
		return giftRewardTable_;
	}
	/// <summary>
	/// A null value is stored, and Clear would then throw.
	/// </summary>
	public void SetGiftRewardTable(game_invite_gift_reward_table_info value)
	{
		giftRewardTable_ = value;
	}
}
}
