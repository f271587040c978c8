using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// Request of game_gacha_table (sent from DataManager.cs, GachaDataManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_game_gacha_table_req : IObjectBase
{
	/// <summary>
	/// This is the only field. A clone shares this object with its source, since MergeFrom takes it
	/// by reference.
	/// </summary>
	private game_request_info requestInfo_ = new game_request_info();
	public gc_ls_game_gacha_table_req() {}
	public gc_ls_game_gacha_table_req(gc_ls_game_gacha_table_req from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_game_gacha_table_reqTypeInfo_ = new TypeInfo(28377665, 1, "tellalix.protocol.gc_ls_game_gacha_table_req");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_game_gacha_table_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_game_gacha_table_req();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_game_gacha_table_req(this);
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
		CopyFrom((gc_ls_game_gacha_table_req)from);
	}
	public void CopyFrom(gc_ls_game_gacha_table_req from)
	{
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_game_gacha_table_req)from);
	}
	public void MergeFrom(gc_ls_game_gacha_table_req from)
	{
		if (from == this) return;
		SetRequestInfo(from.GetRequestInfo());
	}
	public bool Serialize(Stream stream)
	{
		// The writer is left undisposed so the caller's stream stays open.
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
/// Answer to gc_ls_game_gacha_table_req (read in DataManager.cs, GachaDataManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_game_gacha_table_ans : IObjectBase
{
	/// <summary>
	/// Size, Serialize, Deserialize, Clear and MergeFrom must all keep both fields, result_ first.
	/// </summary>
	private short result_;
	private game_gacha_table_info gachaTableInfo_ = new game_gacha_table_info();
	public gc_ls_game_gacha_table_ans() {}
	public gc_ls_game_gacha_table_ans(gc_ls_game_gacha_table_ans from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_game_gacha_table_ansTypeInfo_ = new TypeInfo(36415363, 1, "tellalix.protocol.gc_ls_game_gacha_table_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_game_gacha_table_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_game_gacha_table_ans();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_game_gacha_table_ans(this);
	}
	public void Clear()
	{
		result_ = 0;
		gachaTableInfo_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		size += Internal.Size(result_);
		size += Internal.Size(gachaTableInfo_);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_game_gacha_table_ans)from);
	}
	public void CopyFrom(gc_ls_game_gacha_table_ans from)
	{
		if (from == this) return;
		// Clear acts on the current gachaTableInfo_ in place, which reaches anyone sharing it,
		// before MergeFrom replaces it.
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_game_gacha_table_ans)from);
	}
	public void MergeFrom(gc_ls_game_gacha_table_ans from)
	{
		if (from == this) return;
		// from must not be null. The table is shared with from, not copied.
		SetResult(from.GetResult());
		SetGachaTableInfo(from.GetGachaTableInfo());
	}
	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, result_)) return false;
		if (!Internal.Serialize(writer, gachaTableInfo_)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		// If the table then fails to read, result_ keeps the value already read.
		if (!Internal.Deserialize(reader, out result_)) return false;
		if (!Internal.Deserialize(reader, gachaTableInfo_)) return false;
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
	/// This is the live table, so edits show in this message.
	/// </summary>
	public game_gacha_table_info GetGachaTableInfo()
	{
		return gachaTableInfo_;
	}
	/// <summary>
	/// null is kept, and Clear would then throw.
	/// </summary>
	public void SetGachaTableInfo(game_gacha_table_info value)
	{
		gachaTableInfo_ = value;
	}
}
}
