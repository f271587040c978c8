/*
 * Keeps two Int16-keyed maps, one holding Int32 values and one holding strings, and implements
 * IObjectBase copying, merging, size estimation and binary (de)serialization over them. Serialize
 * writes the Int32 map as a UInt32 count plus key/value pairs, then the string map in the same
 * form with each string passed through SerializeUnicodeString. Deserialize must read the two
 * sections in that same order. Size follows that layout, taking each string's size from
 * SizeUnicodeString. CopyFrom, Clone and the copy constructor all funnel into MergeFrom.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace tellalix.protocol
{
	public class player_league_position_car_info : SpringCat.NET.Wave.IObjectBase
	{
		//////////////////////////////////////////////////////////
		// 成员变量
		//////////////////////////////////////////////////////////
		private Dictionary<System.Int16, System.Int32> propTable_ = new Dictionary<System.Int16, System.Int32>();
		private Dictionary<System.Int16, System.String> textTable_ = new Dictionary<System.Int16, System.String>();

		//////////////////////////////////////////////////////////
		// 构造析构函数
		//////////////////////////////////////////////////////////
		public player_league_position_car_info()
		{}

		public player_league_position_car_info(player_league_position_car_info from)
		{
			// Both maps start empty, so merging here copies every entry of from; ints and strings
			// are immutable, so the copy shares nothing that can change.
			MergeFrom(from);
		}

		//////////////////////////////////////////////////////////
		// 反射相关
		//////////////////////////////////////////////////////////
		private static SpringCat.NET.Wave.TypeInfo player_league_position_car_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(137726239, 1, "tellalix.protocol.player_league_position_car_info");

		//////////////////////////////////////////////////////////
		// 静态函数
		//////////////////////////////////////////////////////////
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return player_league_position_car_infoTypeInfo_;
		}

		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new player_league_position_car_info();
		}

		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new player_league_position_car_info(this);
		}

		//////////////////////////////////////////////////////////
		// IObjectBase接口
		//////////////////////////////////////////////////////////
		public void Clear()
		{
			propTable_.Clear();
			textTable_.Clear();
		}

		public bool Initialized()
		{
			return true;
		}

		public int Size()
		{
			int ret = 0;
			// Count prefix of the Int32 section.
			ret += 4;
			ret += 2 * propTable_.Count;
			// Two bytes per key plus four per value, so three entries make that section 4 + 6 + 12
			// = 22 bytes.
			ret += 4 * propTable_.Count;
			// Count prefix of the string section, followed by two bytes per key and whatever
			// SizeUnicodeString reports for each string.
			ret += 4;
			ret += 2 * textTable_.Count;
			foreach(KeyValuePair<System.Int16, System.String> kvp in textTable_) {
				ret += SpringCat.NET.Wave.Internal.SizeUnicodeString(kvp.Value);
			}
			return ret;
		}

		public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			CopyFrom((player_league_position_car_info)from);
		}
	
		public void CopyFrom(player_league_position_car_info from)
		{
			// Without this guard, Clear would empty both maps of the source itself before anything
			// was merged back.
			if (from == this)
				return;

			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			MergeFrom((player_league_position_car_info)from);
		}

		public void MergeFrom(player_league_position_car_info from)
		{
			if (from == this)
				return;
			
			// Source values replace ours on shared keys; keys found only in this object survive
			// the merge.
			foreach(KeyValuePair<System.Int16, System.Int32> kvp in from.GetPropTable())
			{
				SetPropTable(kvp.Key, kvp.Value);
			}
			foreach(KeyValuePair<System.Int16, System.String> kvp in from.GetTextTable())
			{
				SetTextTable(kvp.Key, kvp.Value);
			}
		}

		public bool Serialize(Stream stream)
		{
			System.IO.BinaryWriter bw = new System.IO.BinaryWriter(stream);
			UInt32 tmp_gen_count =(UInt32) propTable_.Count;
			if(!SpringCat.NET.Wave.Internal.Serialize(bw, tmp_gen_count))
			{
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
			// The string section follows directly after the Int32 section with its own count
			// prefix. Deserialize reads them in this order, so swapping them would break reading.
			tmp_gen_count =(UInt32) textTable_.Count;
			if(!SpringCat.NET.Wave.Internal.Serialize(bw, tmp_gen_count))
			{
				return false;
			}
			foreach(KeyValuePair<System.Int16, System.String> kvp in textTable_)
			{
				if(!SpringCat.NET.Wave.Internal.Serialize(bw, kvp.Key))
				{
					return false;
				}
				if(!SpringCat.NET.Wave.Internal.SerializeUnicodeString(bw, kvp.Value))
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
			// Entries go into the existing maps without clearing them first, so a key repeated in
			// the stream keeps the value read last.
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
					// A failed read returns false, and the pairs read up to that point stay
					// stored.
					return false;
				}
				SetPropTable(tmp_gen_key, tmp_gen_value);
			}
			tmp_gen_count = 0;
			if(!SpringCat.NET.Wave.Internal.Deserialize(br, out tmp_gen_count))
			{
				return false;
			}
			for(UInt32 i = 0; i < tmp_gen_count; i++)
			{
				System.Int16 tmp_gen_key;
				if(!SpringCat.NET.Wave.Internal.Deserialize(br, out tmp_gen_key))
				{
					return false;
				}
				System.String tmp_gen_value;
				if(!SpringCat.NET.Wave.Internal.DeserializeUnicodeString(br, out tmp_gen_value))
				{
					return false;
				}
				SetTextTable(tmp_gen_key, tmp_gen_value);
			}
			return true;
		}

		//////////////////////////////////////////////////////////
		// 成员访问函数
		//////////////////////////////////////////////////////////
		public Dictionary<System.Int16, System.Int32> GetPropTable()
		{
			// Returns the live map itself; callers that modify it change this object directly.
			return propTable_;
		}

		public bool GetPropTable(System.Int16 key, out System.Int32 value)
		{
			return propTable_.TryGetValue(key, out value);
		}

		public System.Int32 GetPropTable(System.Int16 key)
		{
			// A missing key yields 0, the same as a stored 0. The bool overload tells the two
			// cases apart.
			System.Int32 tmp_gen_data = (System.Int32)0;
			propTable_.TryGetValue(key,out tmp_gen_data);
			return tmp_gen_data;
		}

		public void SetPropTable(System.Int16 key, System.Int32 value)
		{
			propTable_[key] = value;
		}

		public Dictionary<System.Int16, System.String> GetTextTable()
		{
			return textTable_;
		}

		public bool GetTextTable(System.Int16 key, out System.String value)
		{
			return textTable_.TryGetValue(key, out value);
		}

		public System.String GetTextTable(System.Int16 key)
		{
			System.String tmp_gen_data;
			if(!textTable_.TryGetValue(key,out tmp_gen_data))
			{
				// A missing key reads as the empty string. A key stored with null still returns
				// null, because TryGetValue succeeds.
				tmp_gen_data = (System.String)"";
			}
			return tmp_gen_data;
		}

		public void SetTextTable(System.Int16 key, System.String value)
		{
			textTable_[key] = value;
		}

	}
}
