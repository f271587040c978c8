/*
 * Holds a message made of a player_request_info and a player_money_info, and turns it to and from
 * bytes through SpringCat.NET.Wave.Internal. Serialize and Deserialize handle requestInfo_ and
 * then moneyInfo_, and Size counts the same two parts. CopyFrom clears and then merges, and Clone
 * goes through the copy constructor into MergeFrom.
 */
namespace tellalix.protocol
{
	public class gc_ls_player_mission_race_world_rank_req : SpringCat.NET.Wave.IObjectBase
	{
		/// <summary>
		/// Unlike the answer messages, this one has no result code, so the stream begins directly
		/// with requestInfo_.
		/// </summary>
		private player_request_info requestInfo_ = new player_request_info();
		private player_money_info moneyInfo_ = new player_money_info();

		public gc_ls_player_mission_race_world_rank_req() {}
		/// <summary>
		/// Replaces both initialized fields with those of from through MergeFrom.
		/// </summary>
		public gc_ls_player_mission_race_world_rank_req(gc_ls_player_mission_race_world_rank_req from)
		{
			MergeFrom(from);
		}

		private static SpringCat.NET.Wave.TypeInfo gc_ls_player_mission_race_world_rank_reqTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(90003937, 1, "tellalix.protocol.gc_ls_player_mission_race_world_rank_req");
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return gc_ls_player_mission_race_world_rank_reqTypeInfo_;
		}
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new gc_ls_player_mission_race_world_rank_req();
		}
		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new gc_ls_player_mission_race_world_rank_req(this);
		}

		/// <summary>
		/// Clears both nested objects in place.
		/// </summary>
		public void Clear()
		{
			requestInfo_.Clear();
			moneyInfo_.Clear();
		}

		public bool Initialized()
		{
			return true;
		}

		/// <summary>
		/// Two terms, matching the two parts Serialize writes.
		/// </summary>
		public int Size()
		{
			int size=0;
			size += SpringCat.NET.Wave.Internal.Size(requestInfo_);
			size += SpringCat.NET.Wave.Internal.Size(moneyInfo_);
			return size;
		}

		public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			CopyFrom((gc_ls_player_mission_race_world_rank_req)from);
		}
		public void CopyFrom(gc_ls_player_mission_race_world_rank_req from)
		{
			// Self-copy returns early so that Clear does not erase the source first.
			if(from == this) {
				return;
			}

			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			MergeFrom((gc_ls_player_mission_race_world_rank_req)from);
		}
		public void MergeFrom(gc_ls_player_mission_race_world_rank_req from)
		{
			if(from == this) {
				return;
			}

			SetRequestInfo(from.GetRequestInfo());
			SetMoneyInfo(from.GetMoneyInfo());
		}

		/// <summary>
		/// Returns false as soon as either part fails; the first part is not undone if the second
		/// fails.
		/// </summary>
		public bool Serialize(System.IO.Stream stream)
		{
			System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(stream);

			if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, requestInfo_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, moneyInfo_))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Reads requestInfo_ before moneyInfo_, the order Serialize uses; if moneyInfo_ fails,
		/// requestInfo_ already holds the new data.
		/// </summary>
		public bool Deserialize(System.IO.Stream stream)
		{
			System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(stream);

			if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, requestInfo_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, moneyInfo_))
			{
				return false;
			}

			return true;
		}

		public player_request_info GetRequestInfo()
		{
			return requestInfo_;
		}

		public void SetRequestInfo(player_request_info value)
		{
			requestInfo_ = value;
		}

		public player_money_info GetMoneyInfo()
		{
			return moneyInfo_;
		}

		public void SetMoneyInfo(player_money_info value)
		{
			moneyInfo_ = value;
		}
	}
}
