//=============================================================================
// 自动产生的代码,请不要修改
//=============================================================================

using System;

namespace tellalix.protocol
{
	/// <summary>
	/// Defines two message classes that implement IObjectBase. The first holds a request-info
	/// object, a money-info object and a table of strings keyed by short. The second holds an Int16
	/// result, an answer-info object and a money-info object. Each class writes its fields to a
	/// binary stream in declaration order, with the text table last as a UInt32 count followed by
	/// key/string pairs, and reads them back in that same order. Size counts exactly those bytes,
	/// so the three methods must change together. Clone and the copy constructor go through
	/// MergeFrom, and CopyFrom clears the target before merging.
	/// </summary>
	public class gc_ls_player_make_clan_req : SpringCat.NET.Wave.IObjectBase
	{

		private tellalix.protocol.player_request_info requestInfo_ = new tellalix.protocol.player_request_info();
		private tellalix.protocol.player_money_info moneyInfo_ = new tellalix.protocol.player_money_info();
		/// <summary>
		/// Each short key holds one string, and setting an existing key overwrites it.
		/// </summary>
		private System.Collections.Generic.Dictionary<short, string> textTable_ = new System.Collections.Generic.Dictionary<short, string>();

		public gc_ls_player_make_clan_req()
		{
		}

		public gc_ls_player_make_clan_req(gc_ls_player_make_clan_req from)
		{
			MergeFrom(from);
		}

		/// <summary>
		/// One descriptor is shared by every instance and returned by both type-info methods.
		/// </summary>
		private static SpringCat.NET.Wave.TypeInfo gc_ls_player_make_clan_reqTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(0x252781, 1, "tellalix.protocol.gc_ls_player_make_clan_req");

		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return gc_ls_player_make_clan_reqTypeInfo_;
		}

		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new gc_ls_player_make_clan_req();
		}

		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new gc_ls_player_make_clan_req(this);
		}

		/// <summary>
		/// Clears the nested objects in place, so the references held by this object are kept.
		/// </summary>
		public void Clear()
		{
            requestInfo_.Clear();
            moneyInfo_.Clear();
			textTable_.Clear();
		}

		public bool Initialized()
		{
			return true;
		}

		/// <summary>
		/// Adds 4 bytes for the entry count and 2 per key, after the two nested objects. For
		/// example, three entries add 4 + 3 × 2 = 10 bytes plus their encoded strings.
		/// </summary>
		public int Size()
		{
			int size = 0;
			size += SpringCat.NET.Wave.Internal.Size(this.requestInfo_);
			size += SpringCat.NET.Wave.Internal.Size(this.moneyInfo_);
			size += sizeof(UInt32);
			size += sizeof(UInt16) * textTable_.Count;
			foreach (var kvp in textTable_)
			{
				size += SpringCat.NET.Wave.Internal.SizeUnicodeString(kvp.Value);
			}
			return size;
		}

		public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			CopyFrom((gc_ls_player_make_clan_req)from);
		}

		public void CopyFrom(gc_ls_player_make_clan_req from)
		{
			// This guard stops a self-copy, where Clear would otherwise wipe the only source
			// before MergeFrom reads it.
			if (from == this)
			{
				return;
			}
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			MergeFrom((gc_ls_player_make_clan_req)from);
		}

		/// <summary>
		/// The nested objects are replaced by assignment. Text entries are merged, so keys that
		/// exist only in the target survive.
		/// </summary>
		public void MergeFrom(gc_ls_player_make_clan_req from)
		{
			if (from == this)
			{
				return;
			}
			SetRequestInfo(from.GetRequestInfo());
			SetMoneyInfo(from.GetMoneyInfo());
			// Each pair goes through SetTextTable, so a key already present here takes the
			// source's string.
			foreach (var kvp in from.GetTextTable())
			{
				SetTextTable(kvp.Key, kvp.Value);
			}
		}

		/// <summary>
		/// The write order is request info, money info, entry count, then each key followed by its
		/// string. Deserialize must read in exactly this order.
		/// </summary>
		public bool Serialize(System.IO.Stream stream)
		{
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
			if (!SpringCat.NET.Wave.Internal.Serialize(writer, this.requestInfo_))
			{
				return false;
			}
			if (!SpringCat.NET.Wave.Internal.Serialize(writer, this.moneyInfo_))
			{
				return false;
			}
			// The count is cast to UInt32 to match the UInt32 that Deserialize reads.
			UInt32 textTableCount = (UInt32)textTable_.Count;
			if (!SpringCat.NET.Wave.Internal.Serialize(writer, textTableCount))
			{
				return false;
			}
			foreach (var kvp in textTable_)
			{
				if (!SpringCat.NET.Wave.Internal.Serialize(writer, kvp.Key))
				{
					return false;
				}
				if (!SpringCat.NET.Wave.Internal.SerializeUnicodeString(writer, kvp.Value))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// This method does not clear first. Nested objects are deserialized in place, and pairs
		/// are added to the current table. A false return leaves the fields read so far changed.
		/// </summary>
		public bool Deserialize(System.IO.Stream stream)
		{
			System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, this.requestInfo_))
			{
				return false;
			}
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, this.moneyInfo_))
			{
				return false;
			}
			UInt32 textTableCount;
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out textTableCount))
			{
				return false;
			}
			// A count of zero skips the loop, and the method returns true.
			for (UInt32 i = 0; i < textTableCount; i++)
			{
				Int16 textTableKey;
				if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out textTableKey))
				{
					return false;
				}
				string textTableValue;
				if (!SpringCat.NET.Wave.Internal.DeserializeUnicodeString(reader, out textTableValue))
				{
					return false;
				}
				// Writes through the indexer, so a repeated key in the stream keeps its last
				// string.
				SetTextTable(textTableKey, textTableValue);
			}
			return true;
		}

		public tellalix.protocol.player_request_info GetRequestInfo()
		{
			return requestInfo_;
		}

		public void SetRequestInfo(tellalix.protocol.player_request_info value)
		{
			this.requestInfo_ = value;
		}

		public tellalix.protocol.player_money_info GetMoneyInfo()
		{
			return moneyInfo_;
		}

		public void SetMoneyInfo(tellalix.protocol.player_money_info value)
		{
			this.moneyInfo_ = value;
		}

		/// <summary>
		/// Returns the dictionary itself, not a copy.
		/// </summary>
		public System.Collections.Generic.Dictionary<short, string> GetTextTable()
		{
			return textTable_;
		}

		/// <summary>
		/// Returns false when the key is absent, and value is then null.
		/// </summary>
		public bool GetTextTable(short key, out string value)
		{
			return textTable_.TryGetValue(key, out value);
		}

		/// <summary>
		/// Gives string.Empty for an absent key instead of the null that TryGetValue leaves.
		/// </summary>
		public string GetTextTable(short key)
		{
			string value = string.Empty;
			if (!textTable_.TryGetValue(key, out value)) value = string.Empty;
			return value;
		}

		public void SetTextTable(short key, string value)
		{
			textTable_[key] = value;
		}

	}
	// protocol gc_ls_player_make_clan_req

	public class gc_ls_player_make_clan_ans : SpringCat.NET.Wave.IObjectBase
	{

		/// <summary>
		/// The result is 0 until it is set or deserialized, and Clear sets it back to 0.
		/// </summary>
		private Int16 result_;
		private tellalix.protocol.player_answer_info answerInfo_ = new tellalix.protocol.player_answer_info();
		private tellalix.protocol.player_money_info moneyInfo_ = new tellalix.protocol.player_money_info();

		public gc_ls_player_make_clan_ans()
		{
		}

		public gc_ls_player_make_clan_ans(gc_ls_player_make_clan_ans from)
		{
			MergeFrom(from);
		}

		private static SpringCat.NET.Wave.TypeInfo gc_ls_player_make_clan_ansTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(0x251913, 1, "tellalix.protocol.gc_ls_player_make_clan_ans");

		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return gc_ls_player_make_clan_ansTypeInfo_;
		}

		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new gc_ls_player_make_clan_ans();
		}

		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new gc_ls_player_make_clan_ans(this);
		}

		/// <summary>
		/// Sets the result to 0 and clears both nested objects in place.
		/// </summary>
		public void Clear()
		{
			result_ = 0;
            answerInfo_.Clear();
            moneyInfo_.Clear();
		}

		public bool Initialized()
		{
			return true;
		}

		/// <summary>
		/// The total is the Int16 result size plus the encoded sizes of the answer and money info.
		/// </summary>
		public int Size()
		{
			int size = 0;
			size += SpringCat.NET.Wave.Internal.Size(this.result_);
			size += SpringCat.NET.Wave.Internal.Size(this.answerInfo_);
			size += SpringCat.NET.Wave.Internal.Size(this.moneyInfo_);
			return size;
		}

		public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			CopyFrom((gc_ls_player_make_clan_ans)from);
		}

		public void CopyFrom(gc_ls_player_make_clan_ans from)
		{
			if (from == this)
			{
				return;
			}
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			MergeFrom((gc_ls_player_make_clan_ans)from);
		}

		/// <summary>
		/// Overwrites all three fields with the source's values, and none of them is a collection
		/// to merge.
		/// </summary>
		public void MergeFrom(gc_ls_player_make_clan_ans from)
		{
			if (from == this)
			{
				return;
			}
			SetResult(from.GetResult());
			SetAnswerInfo(from.GetAnswerInfo());
			SetMoneyInfo(from.GetMoneyInfo());
		}

		/// <summary>
		/// Writes the result, then the answer info, then the money info, and stops at the first
		/// failure.
		/// </summary>
		public bool Serialize(System.IO.Stream stream)
		{
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
			if (!SpringCat.NET.Wave.Internal.Serialize(writer, this.result_))
			{
				return false;
			}
			if (!SpringCat.NET.Wave.Internal.Serialize(writer, this.answerInfo_))
			{
				return false;
			}
			if (!SpringCat.NET.Wave.Internal.Serialize(writer, this.moneyInfo_))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Reads into the same three fields in the order Serialize wrote them. A false return can
		/// leave earlier fields already replaced.
		/// </summary>
		public bool Deserialize(System.IO.Stream stream)
		{
			System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out this.result_))
			{
				return false;
			}
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, this.answerInfo_))
			{
				return false;
			}
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, this.moneyInfo_))
			{
				return false;
			}
			return true;
		}

		public Int16 GetResult()
		{
			return result_;
		}

		public void SetResult(Int16 value)
		{
			this.result_ = value;
		}

		public tellalix.protocol.player_answer_info GetAnswerInfo()
		{
			return answerInfo_;
		}

		public void SetAnswerInfo(tellalix.protocol.player_answer_info value)
		{
			this.answerInfo_ = value;
		}

		public tellalix.protocol.player_money_info GetMoneyInfo()
		{
			return moneyInfo_;
		}

		public void SetMoneyInfo(tellalix.protocol.player_money_info value)
		{
			this.moneyInfo_ = value;
		}
	}
	// protocol gc_ls_player_make_clan_ans
}
