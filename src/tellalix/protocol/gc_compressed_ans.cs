using System;
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
/// <summary>
/// The wrapper of every server answer: the compressed bytes of the inner answer, which carries no
/// type id of its own, since the handler knows which answer it waits for.
/// </summary>
public class gc_compressed_ans : IObjectBase
{
	/// <summary>
	/// The constructor, Clear and SetData keep this non-null by putting in an empty array.
	/// </summary>
	private byte[] data_ = new byte[0];
	public gc_compressed_ans() {}
	public gc_compressed_ans(gc_compressed_ans from)
	{
		MergeFrom(from);
	}
	private static TypeInfo gc_compressed_ansTypeInfo_ =  new TypeInfo(66161443, 1,"tellalix.protocol.gc_compressed_ans");
	public static TypeInfo StaticTypeInfo()
	{
		return gc_compressed_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance()
	{
		return new gc_compressed_ans();
	}
	public IObjectBase Clone()
	{
		return new gc_compressed_ans(this);
	}
	public void Clear()
	{
		this.data_ = new byte[0];
	}
	public Boolean Initialized()
	{
		return true;
	}
	public int Size()
	{
		int size = 0;
		// This is 4 bytes ahead of the data plus one per byte, so 10 data bytes give 14.
		size += 4;
		size += 1 * this.data_.Length;
		return size;
	}
	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((gc_compressed_ans)from);
	}
	public void CopyFrom(gc_compressed_ans from)
	{
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((gc_compressed_ans)from);
	}
	public void MergeFrom(gc_compressed_ans from)
	{
		if (from == this) return;
		// This is a copy, so later changes to from's bytes do not reach this message.
		this.data_ = (byte[])from.data_.Clone();
	}
	public Boolean Serialize(Stream stream)
	{
		BinaryWriter bw = new BinaryWriter(stream);
		if (!Internal.Serialize(bw, this.data_)) return false;
		return true;
	}
	public Boolean Deserialize(Stream stream)
	{
		BinaryReader br = new BinaryReader(stream);
		if (!Internal.Deserialize(br, out this.data_)) return false;
		return true;
	}
	public byte[] GetData()
	{
		// This is the live array, not a copy, so writes to it change this message.
		return this.data_;
	}
	public void SetData(byte[] data)
	{
		this.data_ = data ?? new byte[0];
	}
}
}
