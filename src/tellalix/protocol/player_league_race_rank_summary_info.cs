/*
 * Keeps a single map from Int16 keys to Int32 values and implements IObjectBase copy, merge, size
 * and binary (de)serialization for it. The wire form is a UInt32 entry count followed by each key
 * and value. Objects of this type are the nested values of
 * player_league_race_rank_summary_table_info. Since every field has a fixed width, Size depends
 * only on the entry count.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace tellalix.protocol
{
	public class player_league_race_rank_summary_info : SpringCat.NET.Wave.IObjectBase
	{
		//////////////////////////////////////////////////////////
		// 成员变量
		//////////////////////////////////////////////////////////
		private Dictionary<System.Int16, System.Int32> propTable_ = new Dictionary<System.Int16, System.Int32>();

		//////////////////////////////////////////////////////////
		// 构造析构函数
		//////////////////////////////////////////////////////////
		public player_league_race_rank_summary_info()
		{}

		public player_league_race_rank_summary_info(player_league_race_rank_summary_info from)
		{
			// Merging into an empty map copies every pair of from; the values are ints, so nothing
			// is shared afterwards.
			MergeFrom(from);
		}

		//////////////////////////////////////////////////////////
		// 反射相关
		//////////////////////////////////////////////////////////
		private static SpringCat.NET.Wave.TypeInfo player_league_race_rank_summary_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(10868175, 1, "tellalix.protocol.player_league_race_rank_summary_info");

		//////////////////////////////////////////////////////////
		// 静态函数
		//////////////////////////////////////////////////////////
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return player_league_race_rank_summary_infoTypeInfo_;
		}

		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new player_league_race_rank_summary_info();
		}

		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new player_league_race_rank_summary_info(this);
		}

		//////////////////////////////////////////////////////////
		// IObjectBase接口
		//////////////////////////////////////////////////////////
		public void Clear()
		{
			propTable_.Clear();
		}

		public bool Initialized()
		{
			return true;
		}

		public int Size()
		{
			int ret = 0;
			// Four bytes for the count plus six per entry (2-byte key, 4-byte value). Five entries
			// therefore give 4 + 10 + 20 = 34.
			ret += 4;
			ret += 2 * propTable_.Count;
			ret += 4 * propTable_.Count;
			return ret;
		}

		public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			CopyFrom((player_league_race_rank_summary_info)from);
		}
	
		public void CopyFrom(player_league_race_rank_summary_info from)
		{
			// Clear would empty the source too if it were this same object, so self-copy returns
			// early.
			if (from == this)
				return;

			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			MergeFrom((player_league_race_rank_summary_info)from);
		}

		public void MergeFrom(player_league_race_rank_summary_info from)
		{
			if (from == this)
				return;
			
			// Values from the source replace ours on shared keys; keys only we hold are kept.
			foreach(KeyValuePair<System.Int16, System.Int32> kvp in from.GetPropTable())
			{
				SetPropTable(kvp.Key, kvp.Value);
			}
		}

		public bool Serialize(Stream stream)
		{
			System.IO.BinaryWriter bw = new System.IO.BinaryWriter(stream);
			// The count goes first so Deserialize knows how many pairs follow.
			UInt32 tmp_gen_count =(UInt32) propTable_.Count;
			if(!SpringCat.NET.Wave.Internal.Serialize(bw, tmp_gen_count))
			{
				// Any failed write returns false at once, with earlier bytes already on the
				// stream.
				return false;
			}
			foreach(KeyValuePair<System.Int16, System.Int32> kvp in propTable_)
			{
				if(!SpringCat.NET.Wave.Internal.Serialize(bw, kvp.Key))
				{
					return false;
				}
				if(!SpringCat.NET.Wave.Internal.Serialize(bw, kvp.Value))
				{
					return false;
				}
			}
			return true;
		}

		public bool Deserialize(Stream stream)
		{
			System.IO.BinaryReader br = new System.IO.BinaryReader(stream);
			UInt32 tmp_gen_count = 0;
			if(!SpringCat.NET.Wave.Internal.Deserialize(br, out tmp_gen_count))
			{
				return false;
			}
			// Pairs are added to the current map without clearing it, and a repeated key keeps the
			// value read last.
			for(UInt32 i = 0; i < tmp_gen_count; i++)
			{
				System.Int16 tmp_gen_key;
				if(!SpringCat.NET.Wave.Internal.Deserialize(br, out tmp_gen_key))
				{
					return false;
				}
				System.Int32 tmp_gen_value;
				if(!SpringCat.NET.Wave.Internal.Deserialize(br, out tmp_gen_value))
				{
					// A failed read returns false, and pairs read before it remain stored.
					return false;
				}
				SetPropTable(tmp_gen_key, tmp_gen_value);
			}
			return true;
		}

		//////////////////////////////////////////////////////////
		// 成员访问函数
		//////////////////////////////////////////////////////////
		public Dictionary<System.Int16, System.Int32> GetPropTable()
		{
			// The internal dictionary itself, so changes made through it alter this object.
			return propTable_;
		}

		public bool GetPropTable(System.Int16 key, out System.Int32 value)
		{
			return propTable_.TryGetValue(key, out value);
		}

		public System.Int32 GetPropTable(System.Int16 key)
		{
			// A missing key returns 0, the same as a stored 0. The bool overload distinguishes the
			// two.
			System.Int32 tmp_gen_data = (System.Int32)0;
			propTable_.TryGetValue(key,out tmp_gen_data);
			return tmp_gen_data;
		}

		public void SetPropTable(System.Int16 key, System.Int32 value)
		{
			propTable_[key] = value;
		}

	}
}
