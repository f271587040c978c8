/*
 * Defines six binary-serializable record types on the SpringCat IObjectBase contract, each holding
 * one or two dictionaries keyed by a 16-bit or 32-bit integer. Two are flat records of integer and
 * text properties. One holds only integer properties, and three are tables that map a key to a
 * nested record, so serialization recurses from table to record through the Internal helpers.
 * Every type writes each dictionary as a uint entry count followed by key/value pairs, reads them
 * back in the same order, and reports from Size a byte count that follows that layout. Copying and
 * cloning both go through MergeFrom, which adds or overwrites entries key by key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
	/// <summary>
	/// Table of player_cup_reward_table_info records keyed by Int16; the records are sized and
	/// serialized through the Internal helpers, not by this class.
	/// </summary>
	public class player_cup_reward_class_table_info : IObjectBase
	{
		/// <summary>
		/// Owned dictionary; every accessor below returns or edits this same instance, so a caller
		/// holding the result of GetClassTable sees later changes.
		/// </summary>
		private Dictionary<Int16, player_cup_reward_table_info> classTable_ = new Dictionary<Int16, player_cup_reward_table_info>();

		public player_cup_reward_class_table_info() { }
		/// <summary>
		/// Starts empty and then merges, so the nested records become shared by reference with the
		/// source rather than duplicated.
		/// </summary>
		public player_cup_reward_class_table_info(player_cup_reward_class_table_info from) 
		{
			MergeFrom(from);
		}

		#region IObject interface
		/// <summary>
		/// One static descriptor per class; StaticTypeInfo and RuntimeTypeInfo both hand out this
		/// same object.
		/// </summary>
		private static TypeInfo player_cup_reward_class_table_infoTypeInfo_ = new TypeInfo(37875423, 1, "tellalix.protocol.player_cup_reward_class_table_info");
		public static TypeInfo StaticTypeInfo()
		{
			return player_cup_reward_class_table_infoTypeInfo_;
		}

		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public IObjectBase NewInstance()
		{
			return new player_cup_reward_class_table_info();
		}

		/// <summary>
		/// Goes through the copy constructor, so the new dictionary is separate but the record
		/// instances inside it are the same ones this table holds.
		/// </summary>
		public IObjectBase Clone()
		{
			return new player_cup_reward_class_table_info(this);
		}

		public void Clear()
		{
			classTable_.Clear();
		}

		/// <summary>
		/// There are no required fields to check, so any instance, including an empty one, reports
		/// true.
		/// </summary>
		public bool Initialized()
		{
			return true;
		}

		/// <summary>
		/// Follows the Serialize layout: 4 bytes for the uint count, 2 per Int16 key, plus whatever
		/// Internal.Size reports for each nested record. With 3 entries the fixed part is 4 + 2 * 3
		/// = 10 bytes before the records are added.
		/// </summary>
		public int Size()
		{
			int nSize = 0;

			nSize += 4;
			nSize += 2 * classTable_.Count;
			foreach (var iter in classTable_)
			{
				nSize += Internal.Size(iter.Value);
			}

			return nSize;
		}

		/// <summary>
		/// The cast throws InvalidCastException for any other IObjectBase type, before this object
		/// is touched.
		/// </summary>
		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_cup_reward_class_table_info)from);
		}

		/// <summary>
		/// The self check matters because Clear runs first; copying an object onto itself would
		/// otherwise empty it and then merge nothing back.
		/// </summary>
		public void CopyFrom(player_cup_reward_class_table_info from)
		{
			if (from == this)
				return;

			this.Clear();
			this.MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from)
		{
			this.MergeFrom((player_cup_reward_class_table_info)from);
		}

		/// <summary>
		/// Adds or overwrites entries by key and never removes any, so keys present only in this
		/// table survive a merge; merging an object into itself does nothing.
		/// </summary>
		public void MergeFrom(player_cup_reward_class_table_info from)
		{
			if (from == this)
				return;

			foreach (var iter in from.GetClassTable())
			{
				this.SetClassTable(iter.Key, iter.Value);
			}
		}

		/// <summary>
		/// Writes the uint entry count, then for each entry its Int16 key followed by the nested
		/// record, in the dictionary's enumeration order. It returns false at the first helper
		/// failure, leaving in the stream whatever was already written.
		/// </summary>
		public bool Serialize(Stream stream)
		{
			BinaryWriter bw = new BinaryWriter(stream);

			uint classTable_size = (uint)classTable_.Count;
			if (!Internal.Serialize(bw, classTable_size)) return false;

			foreach (var iter in classTable_)
			{
				if (!Internal.Serialize(bw, iter.Key)) return false;
				if (!Internal.Serialize(bw, iter.Value)) return false;
			}

			return true;
		}

		/// <summary>
		/// Reads the layout Serialize writes. Existing entries are not cleared first, so decoding
		/// into a populated object merges into it, a key read twice keeps the later record, and on
		/// failure the entries decoded so far remain.
		/// </summary>
		public bool Deserialize(Stream stream)
		{
			BinaryReader br = new BinaryReader(stream);

			uint classTable_size = 0;
			if (!Internal.Deserialize(br, out classTable_size)) return false;
			for (uint i = 0; i < classTable_size; ++i)
			{
				Int16 key;
				if (!Internal.Deserialize(br, out key)) return false;
				// A fresh record per entry, so each decoded key owns its own instance.
				player_cup_reward_table_info value = new player_cup_reward_table_info();
				if (!Internal.Deserialize(br, value)) return false;
				this.SetClassTable(key, value);
			}

			return true;
		}
		#endregion 

		#region Dictionary (ClassTable)
		/// <summary>
		/// Returns the live dictionary rather than a copy; MergeFrom on another table enumerates it
		/// directly.
		/// </summary>
		public Dictionary<Int16, player_cup_reward_table_info> GetClassTable()
		{
			return classTable_;
		}

		/// <summary>
		/// False, with a null value, when the key is absent.
		/// </summary>
		public bool GetClassTable(Int16 key, out player_cup_reward_table_info value)
		{
			return classTable_.TryGetValue(key, out value);
		}

		/// <summary>
		/// Indexer assignment, so an existing key is replaced instead of raising an error.
		/// </summary>
		public void SetClassTable(Int16 key, player_cup_reward_table_info value)
		{
			classTable_[key] = value;
		}

		#endregion
	}

	/// <summary>
	/// Flat record of Int32 properties addressed by Int16 keys; it is the value type stored in
	/// player_league_history_summary_table_info.
	/// </summary>
	public class player_league_history_summary_info : IObjectBase
	{
		private Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();

		public player_league_history_summary_info() { }
		public player_league_history_summary_info(player_league_history_summary_info from) 
		{
			MergeFrom(from);
		}

		#region IObject interface
		private static TypeInfo player_league_history_summary_infoTypeInfo_ = new TypeInfo(219414943, 1, "tellalix.protocol.player_league_history_summary_info");
		public static TypeInfo StaticTypeInfo()
		{
			return player_league_history_summary_infoTypeInfo_;
		}

		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public IObjectBase NewInstance()
		{
			return new player_league_history_summary_info();
		}

		public IObjectBase Clone()
		{
			return new player_league_history_summary_info(this);
		}

		public void Clear()
		{
			propTable_.Clear();
		}

		public bool Initialized()
		{
			return true;
		}

		/// <summary>
		/// Key and value both have fixed widths, so no loop is needed: 4 for the count plus 6 per
		/// entry. With 3 properties that is 4 + 2 * 3 + 4 * 3 = 22 bytes.
		/// </summary>
		public int Size()
		{
			int nSize = 0;

			nSize += 4;
			nSize += 2 * propTable_.Count;
			nSize += 4 * propTable_.Count;

			return nSize;
		}

		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_league_history_summary_info)from);
		}

		/// <summary>
		/// Clear then merge gives an exact copy of the source's properties. Values are Int32, so
		/// nothing is shared afterwards.
		/// </summary>
		public void CopyFrom(player_league_history_summary_info from)
		{
			if (from == this)
				return;

			this.Clear();
			this.MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from)
		{
			this.MergeFrom((player_league_history_summary_info)from);
		}

		public void MergeFrom(player_league_history_summary_info from)
		{
			if (from == this)
				return;

			foreach (var iter in from.GetPropTable())
			{
				this.SetPropTable(iter.Key, iter.Value);
			}
		}

		/// <summary>
		/// Each pair is written key then value, matching the 2-then-4 byte counting in Size.
		/// </summary>
		public bool Serialize(Stream stream)
		{
			BinaryWriter bw = new BinaryWriter(stream);

			uint propTable_size = (uint)propTable_.Count;
			if (!Internal.Serialize(bw, propTable_size)) return false;

			foreach (var iter in propTable_)
			{
				if (!Internal.Serialize(bw, iter.Key)) return false;
				if (!Internal.Serialize(bw, iter.Value)) return false;
			}

			return true;
		}

		/// <summary>
		/// Decodes into the existing table without clearing it, so properties already set and not
		/// present in the stream are kept.
		/// </summary>
		public bool Deserialize(Stream stream)
		{
			BinaryReader br = new BinaryReader(stream);

			uint propTable_size = 0;
			if (!Internal.Deserialize(br, out propTable_size)) return false;
			for (uint i = 0; i < propTable_size; ++i)
			{
				Int16 key;
				if (!Internal.Deserialize(br, out key)) return false;
				Int32 value;
				if (!Internal.Deserialize(br, out value)) return false;
				this.SetPropTable(key, value);
			}

			return true;
		}
		#endregion 

		#region Dictionary (PropTable)
		public Dictionary<Int16, Int32> GetPropTable()
		{
			return propTable_;
		}

		public bool GetPropTable(Int16 key, out Int32 value)
		{
			return propTable_.TryGetValue(key, out value);
		}

		/// <summary>
		/// Returns 0 for a missing key, so a stored 0 and an absent key look the same; use the out
		/// overload when the difference matters.
		/// </summary>
		public Int32 GetPropTable(Int16 key)
		{
			Int32 __a = 0;
			propTable_.TryGetValue(key, out __a);
			return __a;
		}

		public void SetPropTable(Int16 key, Int32 value)
		{
			propTable_[key] = value;
		}

		#endregion
	}

	/// <summary>
	/// Table of player_league_history_summary_info records keyed by Int16, serialized by nesting
	/// each record's own layout after its key.
	/// </summary>
	public class player_league_history_summary_table_info : IObjectBase
	{
		private Dictionary<Int16, player_league_history_summary_info> historySummaryTable_ = new Dictionary<Int16, player_league_history_summary_info>();

		public player_league_history_summary_table_info() { }
		public player_league_history_summary_table_info(player_league_history_summary_table_info from) 
		{
			MergeFrom(from);
		}

		#region IObject interface
		private static TypeInfo player_league_history_summary_table_infoTypeInfo_ = new TypeInfo(264594991, 1, "tellalix.protocol.player_league_history_summary_table_info");
		public static TypeInfo StaticTypeInfo()
		{
			return player_league_history_summary_table_infoTypeInfo_;
		}

		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public IObjectBase NewInstance()
		{
			return new player_league_history_summary_table_info();
		}

		public IObjectBase Clone()
		{
			return new player_league_history_summary_table_info(this);
		}

		public void Clear()
		{
			historySummaryTable_.Clear();
		}

		public bool Initialized()
		{
			return true;
		}

		/// <summary>
		/// Only the count and the 2-byte keys are fixed here; each record's share comes from
		/// Internal.Size, so the total grows with every property inside every record.
		/// </summary>
		public int Size()
		{
			int nSize = 0;

			nSize += 4;
			nSize += 2 * historySummaryTable_.Count;
			foreach (var iter in historySummaryTable_)
			{
				nSize += Internal.Size(iter.Value);
			}

			return nSize;
		}

		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_league_history_summary_table_info)from);
		}

		public void CopyFrom(player_league_history_summary_table_info from)
		{
			if (from == this)
				return;

			this.Clear();
			this.MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from)
		{
			this.MergeFrom((player_league_history_summary_table_info)from);
		}

		/// <summary>
		/// Stores the source's record instances directly, so a later edit to a record through
		/// either table shows in both.
		/// </summary>
		public void MergeFrom(player_league_history_summary_table_info from)
		{
			if (from == this)
				return;

			foreach (var iter in from.GetHistorySummaryTable())
			{
				this.SetHistorySummaryTable(iter.Key, iter.Value);
			}
		}

		public bool Serialize(Stream stream)
		{
			BinaryWriter bw = new BinaryWriter(stream);

			uint historySummaryTable_size = (uint)historySummaryTable_.Count;
			if (!Internal.Serialize(bw, historySummaryTable_size)) return false;

			foreach (var iter in historySummaryTable_)
			{
				if (!Internal.Serialize(bw, iter.Key)) return false;
				if (!Internal.Serialize(bw, iter.Value)) return false;
			}

			return true;
		}

		/// <summary>
		/// A record that fails to decode stops the loop at once, and keys decoded before it stay in
		/// the table.
		/// </summary>
		public bool Deserialize(Stream stream)
		{
			BinaryReader br = new BinaryReader(stream);

			uint historySummaryTable_size = 0;
			if (!Internal.Deserialize(br, out historySummaryTable_size)) return false;
			for (uint i = 0; i < historySummaryTable_size; ++i)
			{
				Int16 key;
				if (!Internal.Deserialize(br, out key)) return false;
				player_league_history_summary_info value = new player_league_history_summary_info();
				if (!Internal.Deserialize(br, value)) return false;
				this.SetHistorySummaryTable(key, value);
			}

			return true;
		}
		#endregion 

		#region Dictionary (HistorySummaryTable)
		public Dictionary<Int16, player_league_history_summary_info> GetHistorySummaryTable()
		{
			return historySummaryTable_;
		}

		public bool GetHistorySummaryTable(Int16 key, out player_league_history_summary_info value)
		{
			return historySummaryTable_.TryGetValue(key, out value);
		}

		public void SetHistorySummaryTable(Int16 key, player_league_history_summary_info value)
		{
			historySummaryTable_[key] = value;
		}

		#endregion
	}

	/// <summary>
	/// Record holding two separate dictionaries, Int16 to Int32 and Int16 to string; both are
	/// always serialized, the integer table first.
	/// </summary>
	public class player_league_history_rank_info : IObjectBase
	{
		private Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();
		private Dictionary<Int16, string> textTable_ = new Dictionary<Int16, string>();

		public player_league_history_rank_info() { }
		public player_league_history_rank_info(player_league_history_rank_info from) 
		{
			MergeFrom(from);
		}

		#region IObject interface
		private static TypeInfo player_league_history_rank_infoTypeInfo_ = new TypeInfo(158910559, 1, "tellalix.protocol.player_league_history_rank_info");
		public static TypeInfo StaticTypeInfo()
		{
			return player_league_history_rank_infoTypeInfo_;
		}

		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public IObjectBase NewInstance()
		{
			return new player_league_history_rank_info();
		}

		public IObjectBase Clone()
		{
			return new player_league_history_rank_info(this);
		}

		/// <summary>
		/// Both dictionaries are emptied, so a CopyFrom replaces the text entries as well as the
		/// integer ones.
		/// </summary>
		public void Clear()
		{
			propTable_.Clear();
			textTable_.Clear();
		}

		public bool Initialized()
		{
			return true;
		}

		/// <summary>
		/// Two counted sections, each with its own 4-byte count. With 2 properties and 1 text
		/// entry: 4 + 2 * 2 + 4 * 2 = 16 for the integer section, then 4 + 2 * 1 = 6 plus the
		/// SizeUnicodeString of the one string.
		/// </summary>
		public int Size()
		{
			int nSize = 0;

			nSize += 4;
			nSize += 2 * propTable_.Count;
			nSize += 4 * propTable_.Count;

			nSize += 4;
			nSize += 2 * textTable_.Count;
			foreach (var iter in textTable_)
			{
				nSize += Internal.SizeUnicodeString(iter.Value);
			}

			return nSize;
		}

		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_league_history_rank_info)from);
		}

		public void CopyFrom(player_league_history_rank_info from)
		{
			if (from == this)
				return;

			this.Clear();
			this.MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from)
		{
			this.MergeFrom((player_league_history_rank_info)from);
		}

		/// <summary>
		/// The two dictionaries are merged independently; an integer key and a text key with the
		/// same number do not interact.
		/// </summary>
		public void MergeFrom(player_league_history_rank_info from)
		{
			if (from == this)
				return;

			foreach (var iter in from.GetPropTable())
			{
				this.SetPropTable(iter.Key, iter.Value);
			}

			foreach (var iter in from.GetTextTable())
			{
				this.SetTextTable(iter.Key, iter.Value);
			}
		}

		/// <summary>
		/// Order matters: Deserialize expects the whole integer section before the text section's
		/// count.
		/// </summary>
		public bool Serialize(Stream stream)
		{
			BinaryWriter bw = new BinaryWriter(stream);

			uint propTable_size = (uint)propTable_.Count;
			if (!Internal.Serialize(bw, propTable_size)) return false;

			foreach (var iter in propTable_)
			{
				if (!Internal.Serialize(bw, iter.Key)) return false;
				if (!Internal.Serialize(bw, iter.Value)) return false;
			}

			uint textTable_size = (uint)textTable_.Count;
			if (!Internal.Serialize(bw, textTable_size)) return false;

			foreach (var iter in textTable_)
			{
				if (!Internal.Serialize(bw, iter.Key)) return false;
				if (!Internal.SerializeUnicodeString(bw, iter.Value)) return false;
			}

			return true;
		}

		/// <summary>
		/// The text count is read only after every integer pair, so a failure in the first section
		/// leaves the text table untouched.
		/// </summary>
		public bool Deserialize(Stream stream)
		{
			BinaryReader br = new BinaryReader(stream);

			uint propTable_size = 0;
			if (!Internal.Deserialize(br, out propTable_size)) return false;
			for (uint i = 0; i < propTable_size; ++i)
			{
				Int16 key;
				if (!Internal.Deserialize(br, out key)) return false;
				Int32 value;
				if (!Internal.Deserialize(br, out value)) return false;
				this.SetPropTable(key, value);
			}

			uint textTable_size = 0;
			if (!Internal.Deserialize(br, out textTable_size)) return false;
			for (uint i = 0; i < textTable_size; ++i)
			{
				Int16 key;
				if (!Internal.Deserialize(br, out key)) return false;
				string value;
				if (!Internal.DeserializeUnicodeString(br, out value)) return false;
				this.SetTextTable(key, value);
			}

			return true;
		}
		#endregion 

		#region Dictionary (PropTable)
		public Dictionary<Int16, Int32> GetPropTable()
		{
			return propTable_;
		}

		public bool GetPropTable(Int16 key, out Int32 value)
		{
			return propTable_.TryGetValue(key, out value);
		}

		public Int32 GetPropTable(Int16 key)
		{
			Int32 __a = 0;
			propTable_.TryGetValue(key, out __a);
			return __a;
		}

		public void SetPropTable(Int16 key, Int32 value)
		{
			propTable_[key] = value;
		}

		#endregion

		#region Dictionary (TextTable)
		public Dictionary<Int16, string> GetTextTable()
		{
			return textTable_;
		}

		public bool GetTextTable(Int16 key, out string value)
		{
			return textTable_.TryGetValue(key, out value);
		}
		
		/// <summary>
		/// Returns string.Empty for a missing key; a key stored with a null value comes back as
		/// null, because TryGetValue then succeeds.
		/// </summary>
		public string GetTextTable(Int16 key)
		{
			string __a = string.Empty;
			if (!textTable_.TryGetValue(key, out __a)) __a = string.Empty;
			return __a;
		}

		public void SetTextTable(Int16 key, string value)
		{
			textTable_[key] = value;
		}

		#endregion
	}

	/// <summary>
	/// Table of player_league_history_rank_info records keyed by Int16, each record carrying both
	/// of its dictionaries.
	/// </summary>
	public class player_league_history_rank_table_info : IObjectBase
	{
		private Dictionary<Int16, player_league_history_rank_info> historyRankTable_ = new Dictionary<Int16, player_league_history_rank_info>();

		public player_league_history_rank_table_info() { }
		public player_league_history_rank_table_info(player_league_history_rank_table_info from) 
		{
			MergeFrom(from);
		}

		#region IObject interface
		private static TypeInfo player_league_history_rank_table_infoTypeInfo_ = new TypeInfo(200159215, 1, "tellalix.protocol.player_league_history_rank_table_info");
		public static TypeInfo StaticTypeInfo()
		{
			return player_league_history_rank_table_infoTypeInfo_;
		}

		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public IObjectBase NewInstance()
		{
			return new player_league_history_rank_table_info();
		}

		public IObjectBase Clone()
		{
			return new player_league_history_rank_table_info(this);
		}

		public void Clear()
		{
			historyRankTable_.Clear();
		}

		public bool Initialized()
		{
			return true;
		}

		/// <summary>
		/// Each record's size includes both of its sections and the SizeUnicodeString of its
		/// strings, so text entries make this total depend on string contents.
		/// </summary>
		public int Size()
		{
			int nSize = 0;

			nSize += 4;
			nSize += 2 * historyRankTable_.Count;
			foreach (var iter in historyRankTable_)
			{
				nSize += Internal.Size(iter.Value);
			}

			return nSize;
		}

		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_league_history_rank_table_info)from);
		}

		public void CopyFrom(player_league_history_rank_table_info from)
		{
			if (from == this)
				return;

			this.Clear();
			this.MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from)
		{
			this.MergeFrom((player_league_history_rank_table_info)from);
		}

		/// <summary>
		/// Record instances are shared with the source, not copied, including their integer and
		/// text dictionaries.
		/// </summary>
		public void MergeFrom(player_league_history_rank_table_info from)
		{
			if (from == this)
				return;

			foreach (var iter in from.GetHistoryRankTable())
			{
				this.SetHistoryRankTable(iter.Key, iter.Value);
			}
		}

		public bool Serialize(Stream stream)
		{
			BinaryWriter bw = new BinaryWriter(stream);

			uint historyRankTable_size = (uint)historyRankTable_.Count;
			if (!Internal.Serialize(bw, historyRankTable_size)) return false;

			foreach (var iter in historyRankTable_)
			{
				if (!Internal.Serialize(bw, iter.Key)) return false;
				if (!Internal.Serialize(bw, iter.Value)) return false;
			}

			return true;
		}

		/// <summary>
		/// Each value is decoded as a full rank record, integer section then text section, before
		/// the next key is read.
		/// </summary>
		public bool Deserialize(Stream stream)
		{
			BinaryReader br = new BinaryReader(stream);

			uint historyRankTable_size = 0;
			if (!Internal.Deserialize(br, out historyRankTable_size)) return false;
			for (uint i = 0; i < historyRankTable_size; ++i)
			{
				Int16 key;
				if (!Internal.Deserialize(br, out key)) return false;
				player_league_history_rank_info value = new player_league_history_rank_info();
				if (!Internal.Deserialize(br, value)) return false;
				this.SetHistoryRankTable(key, value);
			}

			return true;
		}
		#endregion 

		#region Dictionary (HistoryRankTable)
		public Dictionary<Int16, player_league_history_rank_info> GetHistoryRankTable()
		{
			return historyRankTable_;
		}

		public bool GetHistoryRankTable(Int16 key, out player_league_history_rank_info value)
		{
			return historyRankTable_.TryGetValue(key, out value);
		}

		public void SetHistoryRankTable(Int16 key, player_league_history_rank_info value)
		{
			historyRankTable_[key] = value;
		}

		#endregion
	}

	/// <summary>
	/// Same two-dictionary shape and wire layout as player_league_history_rank_info, but a distinct
	/// type with its own TypeInfo, so the two are not interchangeable in CopyFrom or MergeFrom
	/// casts.
	/// </summary>
	public class player_message_box_info : IObjectBase
	{
		private Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();
		private Dictionary<Int16, string> textTable_ = new Dictionary<Int16, string>();

		public player_message_box_info() { }
		public player_message_box_info(player_message_box_info from) 
		{
			MergeFrom(from);
		}

		#region IObject interface
		private static TypeInfo player_message_box_infoTypeInfo_ = new TypeInfo(258730319, 1, "tellalix.protocol.player_message_box_info");
		public static TypeInfo StaticTypeInfo()
		{
			return player_message_box_infoTypeInfo_;
		}

		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public IObjectBase NewInstance()
		{
			return new player_message_box_info();
		}

		public IObjectBase Clone()
		{
			return new player_message_box_info(this);
		}

		public void Clear()
		{
			propTable_.Clear();
			textTable_.Clear();
		}

		public bool Initialized()
		{
			return true;
		}

		/// <summary>
		/// With no entries in either table the result is 4 + 4 = 8 bytes, the two zero counts.
		/// </summary>
		public int Size()
		{
			int nSize = 0;

			nSize += 4;
			nSize += 2 * propTable_.Count;
			nSize += 4 * propTable_.Count;

			nSize += 4;
			nSize += 2 * textTable_.Count;
			foreach (var iter in textTable_)
			{
				nSize += Internal.SizeUnicodeString(iter.Value);
			}

			return nSize;
		}

		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_message_box_info)from);
		}

		public void CopyFrom(player_message_box_info from)
		{
			if (from == this)
				return;

			this.Clear();
			this.MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from)
		{
			this.MergeFrom((player_message_box_info)from);
		}

		public void MergeFrom(player_message_box_info from)
		{
			if (from == this)
				return;

			foreach (var iter in from.GetPropTable())
			{
				this.SetPropTable(iter.Key, iter.Value);
			}

			foreach (var iter in from.GetTextTable())
			{
				this.SetTextTable(iter.Key, iter.Value);
			}
		}

		/// <summary>
		/// Integer section first, then text section, each prefixed by its own uint count.
		/// </summary>
		public bool Serialize(Stream stream)
		{
			BinaryWriter bw = new BinaryWriter(stream);

			uint propTable_size = (uint)propTable_.Count;
			if (!Internal.Serialize(bw, propTable_size)) return false;

			foreach (var iter in propTable_)
			{
				if (!Internal.Serialize(bw, iter.Key)) return false;
				if (!Internal.Serialize(bw, iter.Value)) return false;
			}

			uint textTable_size = (uint)textTable_.Count;
			if (!Internal.Serialize(bw, textTable_size)) return false;

			foreach (var iter in textTable_)
			{
				if (!Internal.Serialize(bw, iter.Key)) return false;
				if (!Internal.SerializeUnicodeString(bw, iter.Value)) return false;
			}

			return true;
		}

		public bool Deserialize(Stream stream)
		{
			BinaryReader br = new BinaryReader(stream);

			uint propTable_size = 0;
			if (!Internal.Deserialize(br, out propTable_size)) return false;
			for (uint i = 0; i < propTable_size; ++i)
			{
				Int16 key;
				if (!Internal.Deserialize(br, out key)) return false;
				Int32 value;
				if (!Internal.Deserialize(br, out value)) return false;
				this.SetPropTable(key, value);
			}

			uint textTable_size = 0;
			if (!Internal.Deserialize(br, out textTable_size)) return false;
			for (uint i = 0; i < textTable_size; ++i)
			{
				Int16 key;
				if (!Internal.Deserialize(br, out key)) return false;
				string value;
				if (!Internal.DeserializeUnicodeString(br, out value)) return false;
				this.SetTextTable(key, value);
			}

			return true;
		}
		#endregion 

		#region Dictionary (PropTable)
		public Dictionary<Int16, Int32> GetPropTable()
		{
			return propTable_;
		}

		public bool GetPropTable(Int16 key, out Int32 value)
		{
			return propTable_.TryGetValue(key, out value);
		}

		public Int32 GetPropTable(Int16 key)
		{
			Int32 __a = 0;
			propTable_.TryGetValue(key, out __a);
			return __a;
		}

		public void SetPropTable(Int16 key, Int32 value)
		{
			propTable_[key] = value;
		}

		#endregion

		#region Dictionary (TextTable)
		public Dictionary<Int16, string> GetTextTable()
		{
			return textTable_;
		}

		public bool GetTextTable(Int16 key, out string value)
		{
			return textTable_.TryGetValue(key, out value);
		}
		
		/// <summary>
		/// Missing keys yield string.Empty rather than null, so callers can use the result without
		/// a null check unless a null was stored.
		/// </summary>
		public string GetTextTable(Int16 key)
		{
			string __a = string.Empty;
			if (!textTable_.TryGetValue(key, out __a)) __a = string.Empty;
			return __a;
		}

		public void SetTextTable(Int16 key, string value)
		{
			textTable_[key] = value;
		}

		#endregion
	}

	/// <summary>
	/// Table of player_message_box_info records keyed by Int32 rather than Int16, the one table
	/// here with wider keys.
	/// </summary>
	public class player_message_box_table_info : IObjectBase
	{
		private Dictionary<Int32, player_message_box_info> msgTable_ = new Dictionary<Int32, player_message_box_info>();

		public player_message_box_table_info() { }
		public player_message_box_table_info(player_message_box_table_info from) 
		{
			MergeFrom(from);
		}

		#region IObject interface
		private static TypeInfo player_message_box_table_infoTypeInfo_ = new TypeInfo(232623839, 1, "tellalix.protocol.player_message_box_table_info");
		public static TypeInfo StaticTypeInfo()
		{
			return player_message_box_table_infoTypeInfo_;
		}

		public TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}

		public IObjectBase NewInstance()
		{
			return new player_message_box_table_info();
		}

		public IObjectBase Clone()
		{
			return new player_message_box_table_info(this);
		}

		public void Clear()
		{
			msgTable_.Clear();
		}

		public bool Initialized()
		{
			return true;
		}

		/// <summary>
		/// Keys are Int32, so each counts 4 bytes instead of the 2 used by the Int16-keyed tables:
		/// 2 messages give 4 + 4 * 2 = 12 before the records' own sizes.
		/// </summary>
		public int Size()
		{
			int nSize = 0;

			nSize += 4;
			nSize += 4 * msgTable_.Count;
			foreach (var iter in msgTable_)
			{
				nSize += Internal.Size(iter.Value);
			}

			return nSize;
		}

		public void CopyFrom(IObjectBase from)
		{
			CopyFrom((player_message_box_table_info)from);
		}

		public void CopyFrom(player_message_box_table_info from)
		{
			if (from == this)
				return;

			this.Clear();
			this.MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from)
		{
			this.MergeFrom((player_message_box_table_info)from);
		}

		/// <summary>
		/// Messages from the source are added or replace same-key messages here, with the instances
		/// shared between both tables.
		/// </summary>
		public void MergeFrom(player_message_box_table_info from)
		{
			if (from == this)
				return;

			foreach (var iter in from.GetMsgTable())
			{
				this.SetMsgTable(iter.Key, iter.Value);
			}
		}

		/// <summary>
		/// Each Int32 key goes out before its message record, which in turn writes its integer and
		/// text sections.
		/// </summary>
		public bool Serialize(Stream stream)
		{
			BinaryWriter bw = new BinaryWriter(stream);

			uint msgTable_size = (uint)msgTable_.Count;
			if (!Internal.Serialize(bw, msgTable_size)) return false;

			foreach (var iter in msgTable_)
			{
				if (!Internal.Serialize(bw, iter.Key)) return false;
				if (!Internal.Serialize(bw, iter.Value)) return false;
			}

			return true;
		}

		/// <summary>
		/// Keys are read as Int32 to match Serialize; reading them as Int16 would misalign every
		/// following record.
		/// </summary>
		public bool Deserialize(Stream stream)
		{
			BinaryReader br = new BinaryReader(stream);

			uint msgTable_size = 0;
			if (!Internal.Deserialize(br, out msgTable_size)) return false;
			for (uint i = 0; i < msgTable_size; ++i)
			{
				Int32 key;
				if (!Internal.Deserialize(br, out key)) return false;
				player_message_box_info value = new player_message_box_info();
				if (!Internal.Deserialize(br, value)) return false;
				this.SetMsgTable(key, value);
			}

			return true;
		}
		#endregion 

		#region Dictionary (MsgTable)
		public Dictionary<Int32, player_message_box_info> GetMsgTable()
		{
			return msgTable_;
		}

		/// <summary>
		/// False, with a null value, when no message has that key.
		/// </summary>
		public bool GetMsgTable(Int32 key, out player_message_box_info value)
		{
			return msgTable_.TryGetValue(key, out value);
		}

		public void SetMsgTable(Int32 key, player_message_box_info value)
		{
			msgTable_[key] = value;
		}

		#endregion
	}
}
