/*
 * Holds one message made of a short result code and nine nested info objects, and turns it to and
 * from bytes through SpringCat.NET.Wave.Internal. Serialize writes result_ first and then the
 * nested objects in field order. Deserialize reads them back in that same order, and Size adds up
 * the same ten parts, so all three must list the fields identically. MergeFrom copies every field
 * through the setters, CopyFrom clears first and then merges, and the copy constructor and Clone
 * both go through MergeFrom.
 */
namespace tellalix.protocol
{
	public class gc_ls_player_mission_race_finish_ans : SpringCat.NET.Wave.IObjectBase
	{
		/// <summary>
		/// Result code of the answer; Clear resets it to 0 and it is the first value on the wire.
		/// </summary>
		private short result_;
		private player_answer_info answerInfo_ = new player_answer_info();
		private player_level_info levelInfo_ = new player_level_info();
		private player_money_info moneyInfo_ = new player_money_info();
		private player_car_table_info carTableInfo_ = new player_car_table_info();
		private player_card_table_info cardTableInfo_ = new player_card_table_info();
		private player_mission_progress_info progressInfo_ = new player_mission_progress_info();
		/// <summary>
		/// The two rank table fields share one type and differ only by position: top comes before
		/// surround, so swapping their order in only one of Serialize or Deserialize would swap
		/// their contents after a round trip.
		/// </summary>
		private player_world_rank_table_info topRankTableInfo_ = new player_world_rank_table_info();
		private player_world_rank_table_info surroundRankTableInfo_ = new player_world_rank_table_info();
		private game_limited_item_info limitedItemInfo_ = new game_limited_item_info();

		/// <summary>
		/// The field initializers already give every nested field its own new instance, so a
		/// default-constructed message can be serialized without setting anything.
		/// </summary>
		public gc_ls_player_mission_race_finish_ans() {}
		/// <summary>
		/// Used by Clone: the fields start as the initializers made them and are then replaced one
		/// by one through MergeFrom.
		/// </summary>
		public gc_ls_player_mission_race_finish_ans(gc_ls_player_mission_race_finish_ans from)
		{
			MergeFrom(from);
		}

		/// <summary>
		/// One TypeInfo instance serves every object of this class; StaticTypeInfo and
		/// RuntimeTypeInfo both return it.
		/// </summary>
		private static SpringCat.NET.Wave.TypeInfo gc_ls_player_mission_race_finish_ansTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(237689875, 1, "tellalix.protocol.gc_ls_player_mission_race_finish_ans");
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return gc_ls_player_mission_race_finish_ansTypeInfo_;
		}
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new gc_ls_player_mission_race_finish_ans();
		}
		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new gc_ls_player_mission_race_finish_ans(this);
		}

		/// <summary>
		/// Resets result_ and clears each nested object in place rather than replacing it with a
		/// new one.
		/// </summary>
		public void Clear()
		{
			result_ = 0;
			answerInfo_.Clear();
			levelInfo_.Clear();
			moneyInfo_.Clear();
			carTableInfo_.Clear();
			cardTableInfo_.Clear();
			progressInfo_.Clear();
			topRankTableInfo_.Clear();
			surroundRankTableInfo_.Clear();
			limitedItemInfo_.Clear();
		}

		/// <summary>
		/// No field is checked, so this always reports true.
		/// </summary>
		public bool Initialized()
		{
			return true;
		}

		/// <summary>
		/// Byte count of the serialized form, summed over the same ten parts Serialize writes;
		/// adding a field means adding it here, in Clear, MergeFrom, Serialize and Deserialize
		/// alike.
		/// </summary>
		public int Size()
		{
			int size=0;
			size += SpringCat.NET.Wave.Internal.Size(result_);
			size += SpringCat.NET.Wave.Internal.Size(answerInfo_);
			size += SpringCat.NET.Wave.Internal.Size(levelInfo_);
			size += SpringCat.NET.Wave.Internal.Size(moneyInfo_);
			size += SpringCat.NET.Wave.Internal.Size(carTableInfo_);
			size += SpringCat.NET.Wave.Internal.Size(cardTableInfo_);
			size += SpringCat.NET.Wave.Internal.Size(progressInfo_);
			size += SpringCat.NET.Wave.Internal.Size(topRankTableInfo_);
			size += SpringCat.NET.Wave.Internal.Size(surroundRankTableInfo_);
			size += SpringCat.NET.Wave.Internal.Size(limitedItemInfo_);
			return size;
		}

		/// <summary>
		/// The cast throws InvalidCastException when from is a different message type.
		/// </summary>
		public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			CopyFrom((gc_ls_player_mission_race_finish_ans)from);
		}
		public void CopyFrom(gc_ls_player_mission_race_finish_ans from)
		{
			// Copying from itself returns early, since Clear would otherwise wipe the data before
			// MergeFrom could read it.
			if(from == this) {
				return;
			}

			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			MergeFrom((gc_ls_player_mission_race_finish_ans)from);
		}
		/// <summary>
		/// Sets every field from the matching getter of from, so after a merge no field keeps its
		/// previous value; a null from throws NullReferenceException at the first getter.
		/// </summary>
		public void MergeFrom(gc_ls_player_mission_race_finish_ans from)
		{
			if(from == this) {
				return;
			}

			SetResult(from.GetResult());
			SetAnswerInfo(from.GetAnswerInfo());
			SetLevelInfo(from.GetLevelInfo());
			SetMoneyInfo(from.GetMoneyInfo());
			SetCarTableInfo(from.GetCarTableInfo());
			SetCardTableInfo(from.GetCardTableInfo());
			SetProgressInfo(from.GetProgressInfo());
			SetTopRankTableInfo(from.GetTopRankTableInfo());
			SetSurroundRankTableInfo(from.GetSurroundRankTableInfo());
			SetLimitedItemInfo(from.GetLimitedItemInfo());
		}

		/// <summary>
		/// Writes each part in declaration order and returns false at the first part that fails;
		/// parts written before the failure are not undone.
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

			if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, levelInfo_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, moneyInfo_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, carTableInfo_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, cardTableInfo_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, progressInfo_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, topRankTableInfo_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, surroundRankTableInfo_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, limitedItemInfo_))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Reads into the existing nested objects in exactly the order Serialize wrote them; on a
		/// false return, the parts read before the failing one already hold their new values.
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

			if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, levelInfo_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, moneyInfo_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, carTableInfo_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, cardTableInfo_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, progressInfo_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, topRankTableInfo_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, surroundRankTableInfo_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, limitedItemInfo_))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Plain accessors with no checks; MergeFrom copies every field through these setters.
		/// </summary>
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

		public player_level_info GetLevelInfo()
		{
			return levelInfo_;
		}

		public void SetLevelInfo(player_level_info value)
		{
			levelInfo_ = value;
		}

		public player_money_info GetMoneyInfo()
		{
			return moneyInfo_;
		}

		public void SetMoneyInfo(player_money_info value)
		{
			moneyInfo_ = value;
		}

		public player_car_table_info GetCarTableInfo()
		{
			return carTableInfo_;
		}

		public void SetCarTableInfo(player_car_table_info value)
		{
			carTableInfo_ = value;
		}

		public player_card_table_info GetCardTableInfo()
		{
			return cardTableInfo_;
		}

		public void SetCardTableInfo(player_card_table_info value)
		{
			cardTableInfo_ = value;
		}

		public player_mission_progress_info GetProgressInfo()
		{
			return progressInfo_;
		}

		public void SetProgressInfo(player_mission_progress_info value)
		{
			progressInfo_ = value;
		}

		public player_world_rank_table_info GetTopRankTableInfo()
		{
			return topRankTableInfo_;
		}

		public void SetTopRankTableInfo(player_world_rank_table_info value)
		{
			topRankTableInfo_ = value;
		}

		public player_world_rank_table_info GetSurroundRankTableInfo()
		{
			return surroundRankTableInfo_;
		}

		public void SetSurroundRankTableInfo(player_world_rank_table_info value)
		{
			surroundRankTableInfo_ = value;
		}

		public game_limited_item_info GetLimitedItemInfo()
		{
			return limitedItemInfo_;
		}

		public void SetLimitedItemInfo(game_limited_item_info value)
		{
			limitedItemInfo_ = value;
		}
	}
}
