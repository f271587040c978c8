//=============================================================================
// 自动产生的代码,请不要修改
//=============================================================================

using System;

namespace tellalix.protocol
{
	/// <summary>
	/// Defines two message classes that implement IObjectBase. The first holds a request-info
	/// object, a table of strings keyed by short, and a money-info object. The second holds an
	/// Int16 result, an answer-info object and a clan-list object. Each class writes its fields to
	/// a binary stream in declaration order and reads them back in that same order, and Size counts
	/// exactly those bytes, so the three methods must change together. Clone and the copy
	/// constructor both build fresh fields and then call MergeFrom, while CopyFrom clears the
	/// target before merging.
	/// </summary>
	public class gc_ls_player_recommend_clan_req : SpringCat.NET.Wave.IObjectBase
	{

		private tellalix.protocol.player_request_info requestInfo_ = new tellalix.protocol.player_request_info();
		/// <summary>
		/// Each key maps to one string, so setting a key that is already present replaces its
		/// string.
		/// </summary>
		private System.Collections.Generic.Dictionary<short, string> textTable_ = new System.Collections.Generic.Dictionary<short, string>();
		private tellalix.protocol.player_money_info moneyInfo_ = new tellalix.protocol.player_money_info();

		public gc_ls_player_recommend_clan_req()
		{
		}

		public gc_ls_player_recommend_clan_req(gc_ls_player_recommend_clan_req from)
		{
			MergeFrom(from);
		}

		/// <summary>
		/// One descriptor is shared by every instance, and StaticTypeInfo and RuntimeTypeInfo both
		/// return it.
		/// </summary>
		private static SpringCat.NET.Wave.TypeInfo gc_ls_player_recommend_clan_reqTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(0xB5EC081, 1, "tellalix.protocol.gc_ls_player_recommend_clan_req");

		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return gc_ls_player_recommend_clan_reqTypeInfo_;
		}

		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new gc_ls_player_recommend_clan_req();
		}

		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new gc_ls_player_recommend_clan_req(this);
		}

		/// <summary>
		/// Empties the nested objects in place instead of replacing them, then empties the text
		/// table.
		/// </summary>
		public void Clear()
		{
            requestInfo_.Clear();
			textTable_.Clear();
            moneyInfo_.Clear();
		}

		/// <summary>
		/// There are no required fields to check, so this reports true in every state.
		/// </summary>
		public bool Initialized()
		{
			return true;
		}

		/// <summary>
		/// Sums what Serialize writes: the request info, a 4-byte entry count, 2 bytes per key,
		/// each string's encoded size, then the money info. For example, two entries add 4 + 2 × 2
		/// = 8 bytes plus the sizes of both strings.
		/// </summary>
		public int Size()
		{
			int size = 0;
			size += SpringCat.NET.Wave.Internal.Size(this.requestInfo_);
			size += sizeof(UInt32);
			size += sizeof(UInt16) * textTable_.Count;
			foreach (var kvp in textTable_)
			{
				size += SpringCat.NET.Wave.Internal.SizeUnicodeString(kvp.Value);
			}
			size += SpringCat.NET.Wave.Internal.Size(this.moneyInfo_);
			return size;
		}

		public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			CopyFrom((gc_ls_player_recommend_clan_req)from);
		}

		public void CopyFrom(gc_ls_player_recommend_clan_req from)
		{
			// Without this check, Clear would empty the object before MergeFrom could read from
			// it, and every field would be lost.
			if (from == this)
			{
				return;
			}
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			MergeFrom((gc_ls_player_recommend_clan_req)from);
		}

		/// <summary>
		/// Replaces the request and money info with the source's values and adds the source's text
		/// entries on top of the existing ones. A key held by both objects takes the source's
		/// string, and keys found only here stay as they are.
		/// </summary>
		public void MergeFrom(gc_ls_player_recommend_clan_req from)
		{
			if (from == this)
			{
				return;
			}
			// Assigns whatever the getter returns, and this method makes no deep copy.
			SetRequestInfo(from.GetRequestInfo());
			foreach (var kvp in from.GetTextTable())
			{
				SetTextTable(kvp.Key, kvp.Value);
			}
			SetMoneyInfo(from.GetMoneyInfo());
		}

		/// <summary>
		/// Returns false at the first write that fails, and anything already written stays in the
		/// stream.
		/// </summary>
		public bool Serialize(System.IO.Stream stream)
		{
			System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
			if (!SpringCat.NET.Wave.Internal.Serialize(writer, this.requestInfo_))
			{
				return false;
			}
			// The count is written ahead of the pairs so Deserialize knows how many key/string
			// pairs to read before the money info.
			UInt32 textTableCount = (UInt32)textTable_.Count;
			if (!SpringCat.NET.Wave.Internal.Serialize(writer, textTableCount))
			{
				return false;
			}
			// Pairs are written in the dictionary's enumeration order, and the reader does not
			// depend on that order.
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
			if (!SpringCat.NET.Wave.Internal.Serialize(writer, this.moneyInfo_))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Nested objects are filled in place, and new pairs are added to whatever the table
		/// already holds. On a failed read it returns false, and the fields read so far stay
		/// changed.
		/// </summary>
		public bool Deserialize(System.IO.Stream stream)
		{
			System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, this.requestInfo_))
			{
				return false;
			}
			UInt32 textTableCount;
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out textTableCount))
			{
				return false;
			}
			// A count of zero reads no pairs and goes straight on to the money info.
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
				// A key that appears twice in the stream keeps the last string read.
				SetTextTable(textTableKey, textTableValue);
			}
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, this.moneyInfo_))
			{
				return false;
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

		/// <summary>
		/// Returns the live dictionary, so edits made through it change this message.
		/// </summary>
		public System.Collections.Generic.Dictionary<short, string> GetTextTable()
		{
			return textTable_;
		}

		public bool GetTextTable(short key, out string value)
		{
			return textTable_.TryGetValue(key, out value);
		}

		/// <summary>
		/// A missing key gives string.Empty, never null. For example, with only key 3 stored,
		/// asking for key 4 returns "".
		/// </summary>
		public string GetTextTable(short key)
		{
			string value = string.Empty;
			// TryGetValue leaves null in value on a miss, so value is reset to empty here.
			if (!textTable_.TryGetValue(key, out value)) value = string.Empty;
			return value;
		}

		public void SetTextTable(short key, string value)
		{
			textTable_[key] = value;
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
	// protocol gc_ls_player_recommend_clan_req

	public class gc_ls_player_recommend_clan_ans : SpringCat.NET.Wave.IObjectBase
	{

		/// <summary>
		/// The result is 0 after construction or Clear, and changes only through SetResult or
		/// Deserialize.
		/// </summary>
		private Int16 result_;
		private tellalix.protocol.player_answer_info answerInfo_ = new tellalix.protocol.player_answer_info();
		private tellalix.protocol.clan_list_info listInfo_ = new tellalix.protocol.clan_list_info();

		public gc_ls_player_recommend_clan_ans()
		{
		}

		public gc_ls_player_recommend_clan_ans(gc_ls_player_recommend_clan_ans from)
		{
			MergeFrom(from);
		}

		private static SpringCat.NET.Wave.TypeInfo gc_ls_player_recommend_clan_ansTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(0xB5F0013, 1, "tellalix.protocol.gc_ls_player_recommend_clan_ans");

		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return gc_ls_player_recommend_clan_ansTypeInfo_;
		}

		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new gc_ls_player_recommend_clan_ans();
		}

		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new gc_ls_player_recommend_clan_ans(this);
		}

		/// <summary>
		/// Resets the result to 0 and empties both nested objects in place.
		/// </summary>
		public void Clear()
		{
			result_ = 0;
            answerInfo_.Clear();
            listInfo_.Clear();
		}

		public bool Initialized()
		{
			return true;
		}

		/// <summary>
		/// Counts the bytes of the Int16 result plus the encoded sizes of the answer info and the
		/// clan list.
		/// </summary>
		public int Size()
		{
			int size = 0;
			size += SpringCat.NET.Wave.Internal.Size(this.result_);
			size += SpringCat.NET.Wave.Internal.Size(this.answerInfo_);
			size += SpringCat.NET.Wave.Internal.Size(this.listInfo_);
			return size;
		}

		public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			CopyFrom((gc_ls_player_recommend_clan_ans)from);
		}

		public void CopyFrom(gc_ls_player_recommend_clan_ans from)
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
			MergeFrom((gc_ls_player_recommend_clan_ans)from);
		}

		/// <summary>
		/// All three fields are overwritten with the source's values, so none of the old state
		/// survives a merge.
		/// </summary>
		public void MergeFrom(gc_ls_player_recommend_clan_ans from)
		{
			if (from == this)
			{
				return;
			}
			SetResult(from.GetResult());
			SetAnswerInfo(from.GetAnswerInfo());
			SetListInfo(from.GetListInfo());
		}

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
			if (!SpringCat.NET.Wave.Internal.Serialize(writer, this.listInfo_))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// The result is read straight into its field, so if a later read fails, the new result is
		/// kept.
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
			if (!SpringCat.NET.Wave.Internal.Deserialize(reader, this.listInfo_))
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

		public tellalix.protocol.clan_list_info GetListInfo()
		{
			return listInfo_;
		}

		public void SetListInfo(tellalix.protocol.clan_list_info value)
		{
			this.listInfo_ = value;
		}
	}
	// protocol gc_ls_player_recommend_clan_ans
}
