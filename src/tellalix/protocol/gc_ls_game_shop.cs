using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// Request of game_shop (sent from ShopDataManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_game_shop_req : IObjectBase
{
	private game_request_info requestInfo_ = new game_request_info();
	public gc_ls_game_shop_req() {}
	public gc_ls_game_shop_req(gc_ls_game_shop_req from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_game_shop_reqTypeInfo_ = new TypeInfo(43148513, 1, "tellalix.protocol.gc_ls_game_shop_req");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_game_shop_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_game_shop_req();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_game_shop_req(this);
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
		CopyFrom((gc_ls_game_shop_req)from);
	}
	public void CopyFrom(gc_ls_game_shop_req from)
	{
		// Guard against self-copy. Clear() would otherwise empty the request info before MergeFrom
		// reads it back.
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_game_shop_req)from);
	}
	public void MergeFrom(gc_ls_game_shop_req from)
	{
		if (from == this) return;
		// Reference assignment: the request info object is now held by both messages.
		SetRequestInfo(from.GetRequestInfo());
	}
	public bool Serialize(Stream stream)
	{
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
/// Answer to gc_ls_game_shop_req (read in ShopDataManager.cs). Fields go on the wire in the order declared.
/// </summary>
public class gc_ls_game_shop_ans : IObjectBase
{
	private short result_;
	private game_shop_product_table_info productTableInfo_ = new game_shop_product_table_info();
	public gc_ls_game_shop_ans() {}
	public gc_ls_game_shop_ans(gc_ls_game_shop_ans from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_ls_game_shop_ansTypeInfo_ = new TypeInfo(17350947, 1, "tellalix.protocol.gc_ls_game_shop_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_ls_game_shop_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_ls_game_shop_ans();
	}
	public IObjectBase Clone()
	{
		return new gc_ls_game_shop_ans(this);
	}
	public void Clear()
	{
		result_ = 0;
		// Empties the product table object itself, which may also be held by another message after
		// MergeFrom.
		productTableInfo_.Clear();
	}
	public bool Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		// The sum must match what Serialize writes, field for field.
		size += Internal.Size(result_);
		size += Internal.Size(productTableInfo_);
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_ls_game_shop_ans)from);
	}
	public void CopyFrom(gc_ls_game_shop_ans from)
	{
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_ls_game_shop_ans)from);
	}
	public void MergeFrom(gc_ls_game_shop_ans from)
	{
		if (from == this) return;
		SetResult(from.GetResult());
		// The product table is shared with the source after the merge, not duplicated.
		SetProductTableInfo(from.GetProductTableInfo());
	}
	public bool Serialize(Stream stream)
	{
		// The writer wraps the caller's stream and is not disposed, so the stream stays open after
		// return.
		BinaryWriter writer = new BinaryWriter(stream);
		if (!Internal.Serialize(writer, result_)) return false;
		if (!Internal.Serialize(writer, productTableInfo_)) return false;
		return true;
	}
	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		// Read order must match the write order in Serialize. On a false return, result_ may
		// already hold the new value.
		if (!Internal.Deserialize(reader, out result_)) return false;
		if (!Internal.Deserialize(reader, productTableInfo_)) return false;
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
	public game_shop_product_table_info GetProductTableInfo()
	{
		return productTableInfo_;
	}
	public void SetProductTableInfo(game_shop_product_table_info value)
	{
		productTableInfo_ = value;
	}
}
}
