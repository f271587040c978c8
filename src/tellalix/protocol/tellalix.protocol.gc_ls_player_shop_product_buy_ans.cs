/*
 * Holds a message made of a short result code, a player_answer_info, a player_money_info and a
 * player_card_table_info, and turns it to and from bytes through SpringCat.NET.Wave.Internal.
 * Serialize, Deserialize and Size all follow the field order result_, answerInfo_, moneyInfo_,
 * cardTableInfo_. CopyFrom clears and then merges, and MergeFrom sets all four fields through the
 * setters, so the copy constructor and Clone produce an object whose fields match the source.
 */
namespace tellalix.protocol
{
	public class gc_ls_player_shop_product_buy_ans : SpringCat.NET.Wave.IObjectBase
	{
		/// <summary>
		/// Result code; Clear sets it to 0 and it is the first value on the wire.
		/// </summary>
		private short result_;
		private player_answer_info answerInfo_ = new player_answer_info();
		private player_money_info moneyInfo_ = new player_money_info();
		private player_card_table_info cardTableInfo_ = new player_card_table_info();

		public gc_ls_player_shop_product_buy_ans() {}
		/// <summary>
		/// Replaces each initialized field through MergeFrom.
		/// </summary>
		public gc_ls_player_shop_product_buy_ans(gc_ls_player_shop_product_buy_ans from)
		{
			MergeFrom(from);
		}

		/// <summary>
		/// One TypeInfo instance shared by all objects of this class.
		/// </summary>
		private static SpringCat.NET.Wave.TypeInfo gc_ls_player_shop_product_buy_ansTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(24720147, 1, "tellalix.protocol.gc_ls_player_shop_product_buy_ans");
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return gc_ls_player_shop_product_buy_ansTypeInfo_;
		}
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new gc_ls_player_shop_product_buy_ans();
		}
		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new gc_ls_player_shop_product_buy_ans(this);
		}

		/// <summary>
		/// Resets result_ and clears the nested objects in place.
		/// </summary>
		public void Clear()
		{
			result_ = 0;
			answerInfo_.Clear();
			moneyInfo_.Clear();
			cardTableInfo_.Clear();
		}

		/// <summary>
		/// No field is checked, so this always returns true.
		/// </summary>
		public bool Initialized()
		{
			return true;
		}

		/// <summary>
		/// Adds the four parts in the same order Serialize writes them.
		/// </summary>
		public int Size()
		{
			int size=0;
			size += SpringCat.NET.Wave.Internal.Size(result_);
			size += SpringCat.NET.Wave.Internal.Size(answerInfo_);
			size += SpringCat.NET.Wave.Internal.Size(moneyInfo_);
			size += SpringCat.NET.Wave.Internal.Size(cardTableInfo_);
			return size;
		}

		/// <summary>
		/// The cast throws InvalidCastException for any other message type.
		/// </summary>
		public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			CopyFrom((gc_ls_player_shop_product_buy_ans)from);
		}
		public void CopyFrom(gc_ls_player_shop_product_buy_ans from)
		{
			// Self-copy returns early; Clear would otherwise erase the source before the merge.
			if(from == this) {
				return;
			}

			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			MergeFrom((gc_ls_player_shop_product_buy_ans)from);
		}
		/// <summary>
		/// Sets all four fields from from; a null from throws NullReferenceException at the first
		/// getter.
		/// </summary>
		public void MergeFrom(gc_ls_player_shop_product_buy_ans from)
		{
			if(from == this) {
				return;
			}

			SetResult(from.GetResult());
			SetAnswerInfo(from.GetAnswerInfo());
			SetMoneyInfo(from.GetMoneyInfo());
			SetCardTableInfo(from.GetCardTableInfo());
		}

		/// <summary>
		/// Returns false on the first failing part, leaving earlier parts written.
		/// </summary>
		public bool Serialize(System.IO.Stream stream)
		{
			System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(stream);

			if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, result_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, answerInfo_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, moneyInfo_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, cardTableInfo_))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Reads in the same order as Serialize; earlier fields keep their new values if a later
		/// part fails.
		/// </summary>
		public bool Deserialize(System.IO.Stream stream)
		{
			System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(stream);

			if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, out result_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, answerInfo_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, moneyInfo_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, cardTableInfo_))
			{
				return false;
			}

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

		public player_card_table_info GetCardTableInfo()
		{
			return cardTableInfo_;
		}

		public void SetCardTableInfo(player_card_table_info value)
		{
			cardTableInfo_ = value;
		}
	}
}
