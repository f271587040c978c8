/*
 * Holds a message made of a short result code, a player_answer_info and two
 * player_world_rank_table_info tables, and turns it to and from bytes through
 * SpringCat.NET.Wave.Internal. Serialize, Deserialize and Size all walk the fields in one fixed
 * order: result_, answerInfo_, topRankTableInfo_, then surroundRankTableInfo_. CopyFrom clears and
 * then calls MergeFrom, which sets every field through the setters, and Clone goes through the
 * copy constructor into MergeFrom.
 */
namespace tellalix.protocol
{
	public class gc_ls_player_mission_race_world_rank_ans : SpringCat.NET.Wave.IObjectBase
	{
		/// <summary>
		/// Result code, reset to 0 by Clear and written before everything else.
		/// </summary>
		private short result_;
		private player_answer_info answerInfo_ = new player_answer_info();
		/// <summary>
		/// Both tables have the same type, so only their order on the wire keeps them apart.
		/// </summary>
		private player_world_rank_table_info topRankTableInfo_ = new player_world_rank_table_info();
		private player_world_rank_table_info surroundRankTableInfo_ = new player_world_rank_table_info();

		public gc_ls_player_mission_race_world_rank_ans() {}
		/// <summary>
		/// Starts from the initialized fields and replaces each one through MergeFrom.
		/// </summary>
		public gc_ls_player_mission_race_world_rank_ans(gc_ls_player_mission_race_world_rank_ans from)
		{
			MergeFrom(from);
		}

		/// <summary>
		/// Shared by every object of the class and returned by both type-info methods.
		/// </summary>
		private static SpringCat.NET.Wave.TypeInfo gc_ls_player_mission_race_world_rank_ansTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(90007411, 1, "tellalix.protocol.gc_ls_player_mission_race_world_rank_ans");
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return gc_ls_player_mission_race_world_rank_ansTypeInfo_;
		}
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new gc_ls_player_mission_race_world_rank_ans();
		}
		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new gc_ls_player_mission_race_world_rank_ans(this);
		}

		/// <summary>
		/// Clears the nested objects in place instead of allocating new ones.
		/// </summary>
		public void Clear()
		{
			result_ = 0;
			answerInfo_.Clear();
			topRankTableInfo_.Clear();
			surroundRankTableInfo_.Clear();
		}

		public bool Initialized()
		{
			return true;
		}

		/// <summary>
		/// Sum of the four parts Serialize writes, in the same order.
		/// </summary>
		public int Size()
		{
			int size=0;
			size += SpringCat.NET.Wave.Internal.Size(result_);
			size += SpringCat.NET.Wave.Internal.Size(answerInfo_);
			size += SpringCat.NET.Wave.Internal.Size(topRankTableInfo_);
			size += SpringCat.NET.Wave.Internal.Size(surroundRankTableInfo_);
			return size;
		}

		public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			CopyFrom((gc_ls_player_mission_race_world_rank_ans)from);
		}
		public void CopyFrom(gc_ls_player_mission_race_world_rank_ans from)
		{
			// Returning early on self-copy keeps Clear from erasing the source before it is read.
			if(from == this) {
				return;
			}

			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			MergeFrom((gc_ls_player_mission_race_world_rank_ans)from);
		}
		/// <summary>
		/// Every field is overwritten, so nothing from the previous state survives a merge.
		/// </summary>
		public void MergeFrom(gc_ls_player_mission_race_world_rank_ans from)
		{
			if(from == this) {
				return;
			}

			SetResult(from.GetResult());
			SetAnswerInfo(from.GetAnswerInfo());
			SetTopRankTableInfo(from.GetTopRankTableInfo());
			SetSurroundRankTableInfo(from.GetSurroundRankTableInfo());
		}

		/// <summary>
		/// Stops at the first part that fails and returns false without undoing what was already
		/// written.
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

			if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, topRankTableInfo_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, surroundRankTableInfo_))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Must read in the order Serialize writes; a failure leaves the earlier fields already
		/// filled.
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

			if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, topRankTableInfo_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, surroundRankTableInfo_))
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
	}
}
