//=============================================================================
// 自动产生的代码,请不要修改
//=============================================================================

using System;

namespace tellalix.protocol
{
	/// <summary>
	/// Defines two message classes that implement IObjectBase. The first holds a request-info
	/// object, a money-info object and a table of strings keyed by short. The second holds an Int16
	/// result, an answer-info object and a clan-list object. Both classes write their fields to a
	/// binary stream in declaration order and read them back in the same order, with the text table
	/// encoded last as a UInt32 count and then key/string pairs. Size must stay in step with that
	/// layout. Copies are built through MergeFrom, and CopyFrom clears the target before merging.
	/// </summary>
	public class gc_ls_player_clan_rank_list_req : SpringCat.NET.Wave.IObjectBase
	{

		private tellalix.protocol.player_request_info requestInfo_ = new tellalix.protocol.player_request_info();
		private tellalix.protocol.player_money_info moneyInfo_ = new tellalix.protocol.player_money_info();
		/// <summary>
		/// Each short key maps to a single string, and setting a present key replaces its string.
		/// </summary>
		private System.Collections.Generic.Dictionary<short, string> textTable_ = new System.Collections.Generic.Dictionary<short, string>();

		public gc_ls_player_clan_rank_list_req()
		{
		}

		public gc_ls_player_clan_rank_list_req(gc_ls_player_clan_rank_list_req from)
		{
			MergeFrom(from);
		}

		/// <summary>
		/// A single static descriptor serves every instance and is returned by both type-info
		/// methods.
		/// </summary>
		private static SpringCat.NET.Wave.TypeInfo gc_ls_player_clan_rank_list_reqTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(0x15D5731, 1, "tellalix.protocol.gc_ls_player_clan_rank_list_req");

		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return gc_ls_player_clan_rank_list_reqTypeInfo_;
		}

		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new gc_ls_player_clan_rank_list_req();
		}

		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new gc_ls_player_clan_rank_list_req(this);
		}

		/// <summary>
		/// The nested objects are cleared in place, not swapped for new ones.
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
		/// Matches Serialize byte for byte: the two nested objects, 4 bytes of count, then 2 bytes
		/// per key plus each encoded string. For example, an empty table adds just the 4 count
		/// bytes.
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
			CopyFrom((gc_ls_player_clan_rank_list_req)from);
		}

		public void CopyFrom(gc_ls_player_clan_rank_list_req from)
		{
			// Without this check, copying an object onto itself would clear it first and leave it
			// empty.
			if (from == this)
			{
				return;
			}
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			MergeFrom((gc_ls_player_clan_rank_list_req)from);
		}

		/// <summary>
		/// Request and money info are replaced by assignment, with no deep copy here. Text entries
		/// are added to the existing ones, and the source wins on shared keys.
		/// </summary>
		public void MergeFrom(gc_ls_player_clan_rank_list_req from)
		{
			if (from == this)
			{
				return;
			}
			SetRequestInfo(from.GetRequestInfo());
			SetMoneyInfo(from.GetMoneyInfo());
			foreach (var kvp in from.GetTextTable())
			{
				SetTextTable(kvp.Key, kvp.Value);
			}
		}

		/// <summary>
		/// The layout is request info, money info, UInt32 count, then key/string pairs in
		/// enumeration order. The method returns false at the first failed write.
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
			// The count precedes the pairs so the reader can tell where the table ends.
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
		/// Fills the existing objects and table without clearing them first, so earlier pairs
		/// remain. On failure it returns false with the fields read up to that point already
		/// changed.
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
			// The loop runs exactly as many times as the count read from the stream, and zero
			// reads nothing.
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
				// A key repeated in the stream ends up with the last string read for it.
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
		/// The live dictionary is returned, so callers edit this message directly.
		/// </summary>
		public System.Collections.Generic.Dictionary<short, string> GetTextTable()
		{
			return textTable_;
		}

		/// <summary>
		/// On a miss this returns false and sets value to null.
		/// </summary>
		public bool GetTextTable(short key, out string value)
		{
			return textTable_.TryGetValue(key, out value);
		}

		/// <summary>
		/// A missing key yields string.Empty, never null. For example, an empty table returns ""
		/// for any key.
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
	// protocol gc_ls_player_clan_rank_list_req

	public class gc_ls_player_clan_rank_list_ans : SpringCat.NET.Wave.IObjectBase
	{

		/// <summary>
		/// Starts at 0, and Clear sets it back to 0.
		/// </summary>
		private Int16 result_;
		private tellalix.protocol.player_answer_info answerInfo_ = new tellalix.protocol.player_answer_info();
		private tellalix.protocol.clan_list_info listInfo_ = new tellalix.protocol.clan_list_info();

		public gc_ls_player_clan_rank_list_ans()
		{
		}

		public gc_ls_player_clan_rank_list_ans(gc_ls_player_clan_rank_list_ans from)
		{
			MergeFrom(from);
		}

		private static SpringCat.NET.Wave.TypeInfo gc_ls_player_clan_rank_list_ansTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(0x15D69A3, 1, "tellalix.protocol.gc_ls_player_clan_rank_list_ans");

		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return gc_ls_player_clan_rank_list_ansTypeInfo_;
		}

		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new gc_ls_player_clan_rank_list_ans();
		}

		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new gc_ls_player_clan_rank_list_ans(this);
		}

		/// <summary>
		/// Resets the result and empties the answer info and clan list in place.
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
		/// Sums the Int16 result size and the encoded sizes of the answer info and clan list.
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
			CopyFrom((gc_ls_player_clan_rank_list_ans)from);
		}

		public void CopyFrom(gc_ls_player_clan_rank_list_ans from)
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
			MergeFrom((gc_ls_player_clan_rank_list_ans)from);
		}

		/// <summary>
		/// Each of the three fields takes the source's value, so nothing from the earlier state is
		/// left.
		/// </summary>
		public void MergeFrom(gc_ls_player_clan_rank_list_ans from)
		{
			if (from == this)
			{
				return;
			}
			SetResult(from.GetResult());
			SetAnswerInfo(from.GetAnswerInfo());
			SetListInfo(from.GetListInfo());
		}

		/// <summary>
		/// The order is result, answer info, clan list, and Deserialize reads them in that order.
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
			if (!SpringCat.NET.Wave.Internal.Serialize(writer, this.listInfo_))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// The result is read straight into its field, so a later failure leaves the new result in
		/// place.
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
	// protocol gc_ls_player_clan_rank_list_ans
}
