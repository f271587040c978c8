/*
 * Defines the binary message types for player stage progress and world ranking, each able to copy,
 * size, write and read itself. Most state sits in dictionaries keyed by Int16 (Int32 in the rank
 * table) that hold Int32 properties, strings or nested message objects, and every field is reached
 * through Get/Set accessors. The nesting runs player_stage_info into player_stage_table_info,
 * player_stage_current_info into player_stage_current_table_info into
 * player_stage_all_current_table_info, and player_world_rank_info into
 * player_world_rank_table_info. Serialize writes fields in declaration order as a UInt32 count
 * followed by key/value pairs, and Deserialize must read them back in that same order, handing
 * nested values to Internal. Copying through the copy constructor, Clone, CopyFrom or MergeFrom
 * duplicates ints and strings but shares nested objects by reference.
 */
#pragma warning disable 0219
#pragma warning disable 0414

using System;
using System.Collections.Generic;

using System.IO;

using SpringCat.NET.Wave;

namespace tellalix.protocol {
	/// <summary>
	/// A flat set of Int32 properties keyed by Int16, also used as the per-entry value of
	/// player_stage_table_info.
	/// </summary>
	public class player_stage_info : IObjectBase {
		/// <summary>
		/// Gives a name to a property key by reusing a prop constant. The members are int-based, so
		/// callers must cast them to short before passing them to GetPropTable or SetPropTable.
		/// </summary>
		public enum KEYS {
			STAGE_ACHIEVE_NO_KEY = prop.achieve_no,
		}
		/// <summary>
		/// The class's only state. Being a dictionary, it holds each key at most once, and a second
		/// set on the same key overwrites the first.
		/// </summary>
		private Dictionary<short, int> propTable_ = new Dictionary<short, int>();

		public player_stage_info() {

		}

		/// <summary>
		/// The new table starts empty, so merging here amounts to a full copy; the values are
		/// Int32, so the copy does not change when the source does.
		/// </summary>
		public player_stage_info(player_stage_info from) {
			MergeFrom(from);
		}

		// ----- TypeInfo ------
		private static TypeInfo player_stage_infoTypeInfo_ = new TypeInfo(224717551, 1, "tellalix.protocol.player_stage_info");
		/// <summary>
		/// One static TypeInfo per class, returned by both the static and the instance accessor, so
		/// every instance reports the same object.
		/// </summary>
		public static TypeInfo StaticTypeInfo() { return player_stage_infoTypeInfo_; }
		public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
		// ---------------------

		public IObjectBase NewInstance() { return new player_stage_info(); }
		/// <summary>
		/// Built on the copy constructor; for this class the clone shares nothing with the source,
		/// because it holds only ints.
		/// </summary>
		public IObjectBase Clone() { return new player_stage_info(this); }

		public void Clear() {
			propTable_.Clear();
		}

		/// <summary>
		/// No field is required, so an empty instance counts as initialized too.
		/// </summary>
		public bool Initialized() {
			return true;
		}

		/// <summary>
		/// Counts 4 for the UInt32 entry count, 2 for each Int16 key and 4 for each Int32 value.
		/// With 3 entries that is 4 + 6 + 12 = 22, and an empty table gives 4.
		/// </summary>
		public int Size() {
			var size = 0;
			size += 4;
			size += 2 * this.propTable_.Count;
			size += 4 * this.propTable_.Count;
			return size;
		}
		public void CopyFrom(IObjectBase from) {
			CopyFrom((player_stage_info)from);
		}
		public void CopyFrom(player_stage_info from) {
			// Without this check, copying onto itself would first Clear the shared table and then
			// merge from that empty table, losing every entry.
			if (from == this) {
				return;
			}
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from) {
			MergeFrom((player_stage_info)from);
		}
		/// <summary>
		/// Keys found in from overwrite the same keys here, and keys found only here are kept. A
		/// null from gets past the self check and throws NullReferenceException at
		/// from.GetPropTable(); through CopyFrom, Clear has already run by then.
		/// </summary>
		public void MergeFrom(player_stage_info from) {
			if (from == this) {
				return;
			}

			foreach (var item in from.GetPropTable()) {
				SetPropTable(item.Key, item.Value);
			}
		}

		/// <summary>
		/// Writes the count, then each key followed by its value, in the dictionary's enumeration
		/// order. It stops at the first write Internal reports as failed and returns false, so part
		/// of the data may already be in the stream.
		/// </summary>
		public bool Serialize(Stream stream) {
			var writer = new BinaryWriter(stream);
			// serialize propTable_
			UInt32 propTableSize = (UInt32)this.propTable_.Count;
			if (!Internal.Serialize(writer, propTableSize)) {
				return false;
			}
			foreach (var item in this.propTable_) {
				if (!Internal.Serialize(writer, item.Key)) {
					return false;
				}
				if (!Internal.Serialize(writer, item.Value)) {
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Entries are added with SetPropTable and the table is not cleared first, so reading into
		/// a used instance merges with its old contents. A key repeated in the stream keeps its
		/// last value. On failure it returns false and keeps the entries read so far.
		/// </summary>
		public bool Deserialize(Stream stream) {
			var reader = new BinaryReader(stream);
			// deserialize propTable_
			UInt32 propTableSize = 0;
			if (!Internal.Deserialize(reader, out propTableSize)) {
				return false;
			}
			// The loop bound comes straight from the stream, so it runs until that many pairs are
			// read or a read fails.
			for(UInt32 i = 0; i < propTableSize; ++i) {
				Int16 propTableKey;
				if (!Internal.Deserialize(reader, out propTableKey)) {
					return false;
				}
				Int32 propTableValue;
				if (!Internal.Deserialize(reader, out propTableValue)) {
					return false;
				}
				SetPropTable(propTableKey, propTableValue);
			}
			return true;
		}

		// propTable
		public Dictionary<Int16, Int32> GetPropTable() {
			// Hands out the live dictionary rather than a copy, so a caller's changes alter this
			// object and what Serialize writes next.
			return propTable_;
		}
		/// <summary>
		/// Unlike the single-argument overload, this tells a missing key (false) apart from a key
		/// that holds 0.
		/// </summary>
		public bool GetPropTable(Int16 key, out Int32 value) {
			return propTable_.TryGetValue(key, out value);
		}
		/// <summary>
		/// A missing key yields 0, the same result as a key stored with 0.
		/// </summary>
		public Int32 GetPropTable(Int16 key) {
			Int32 value = 0;
			propTable_.TryGetValue(key, out value);
			return value;
		}
		/// <summary>
		/// Inserts the key or replaces its value; it never throws for a duplicate key.
		/// </summary>
		public void SetPropTable(Int16 key, Int32 value) {
			propTable_[key] = value;
		}
	};

	/// <summary>
	/// Maps Int16 keys to player_stage_info objects.
	/// </summary>
	public class player_stage_table_info : IObjectBase {
		private Dictionary<Int16, player_stage_info> stageTable_ = new Dictionary<Int16, player_stage_info>();

		public player_stage_table_info() {

		}

		/// <summary>
		/// Through MergeFrom, the new table holds the same player_stage_info references as from,
		/// not copies of them.
		/// </summary>
		public player_stage_table_info(player_stage_table_info from) {
			MergeFrom(from);
		}

		// ----- TypeInfo ------
		private static TypeInfo player_stage_table_infoTypeInfo_ = new TypeInfo(265457023, 1, "tellalix.protocol.player_stage_table_info");
		public static TypeInfo StaticTypeInfo() { return player_stage_table_infoTypeInfo_; }
		public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
		// ---------------------

		public IObjectBase NewInstance() { return new player_stage_table_info(); }
		/// <summary>
		/// Only the outer dictionary is new. A change made to a nested player_stage_info through
		/// the clone shows up in the source as well.
		/// </summary>
		public IObjectBase Clone() { return new player_stage_table_info(this); }

		public void Clear() {
			stageTable_.Clear();
		}

		public bool Initialized() {
			return true;
		}

		/// <summary>
		/// Counts 4 for the entry count and 2 for each Int16 key, then adds whatever Internal.Size
		/// reports for each nested value.
		/// </summary>
		public int Size() {
			var size = 0;
			size += 4;
			size += 2 * this.stageTable_.Count;
			foreach (var item in this.stageTable_) {
				size += Internal.Size(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from) {
			CopyFrom((player_stage_table_info)from);
		}
		public void CopyFrom(player_stage_table_info from) {
			if (from == this) {
				return;
			}
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from) {
			MergeFrom((player_stage_table_info)from);
		}
		/// <summary>
		/// Stores from's nested objects by reference, replacing any object that was under the same
		/// key here rather than merging into it.
		/// </summary>
		public void MergeFrom(player_stage_table_info from) {
			if (from == this) {
				return;
			}

			foreach (var item in from.GetStageTable()) {
				SetStageTable(item.Key, item.Value);
			}
		}

		public bool Serialize(Stream stream) {
			var writer = new BinaryWriter(stream);
			// serialize stageTable_
			UInt32 stageTableSize = (UInt32)this.stageTable_.Count;
			if (!Internal.Serialize(writer, stageTableSize)) {
				return false;
			}
			foreach (var item in this.stageTable_) {
				if (!Internal.Serialize(writer, item.Key)) {
					return false;
				}
				if (!Internal.Serialize(writer, item.Value)) {
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// A fresh player_stage_info is made for every entry, so decoded entries share no objects.
		/// An existing key is replaced by the new object, not merged.
		/// </summary>
		public bool Deserialize(Stream stream) {
			var reader = new BinaryReader(stream);
			// deserialize stageTable_
			UInt32 stageTableSize = 0;
			if (!Internal.Deserialize(reader, out stageTableSize)) {
				return false;
			}
			for(UInt32 i = 0; i < stageTableSize; ++i) {
				Int16 stageTableKey;
				if (!Internal.Deserialize(reader, out stageTableKey)) {
					return false;
				}
				var stageTableValue = new player_stage_info();
				if (!Internal.Deserialize(reader, stageTableValue)) {
					return false;
				}
				SetStageTable(stageTableKey, stageTableValue);
			}
			return true;
		}

		// stageTable
		public Dictionary<Int16, player_stage_info> GetStageTable() {
			return stageTable_;
		}
		/// <summary>
		/// When the key is missing, value comes back null, as TryGetValue does for reference types.
		/// </summary>
		public bool GetStageTable(Int16 key, out player_stage_info value) {
			return stageTable_.TryGetValue(key, out value);
		}
		/// <summary>
		/// Stores the given reference itself, so later changes to that object show up in this
		/// table.
		/// </summary>
		public void SetStageTable(Int16 key, player_stage_info value) {
			stageTable_[key] = value;
		}
	};

	/// <summary>
	/// Laid out like player_stage_info, a flat Int16 to Int32 property table, but as its own type
	/// with its own TypeInfo and a wider KEYS enum.
	/// </summary>
	public class player_stage_current_info : IObjectBase {
		/// <summary>
		/// STAGE_ACHIEVE_NO_KEY uses the same prop constant as the key of the same name in
		/// player_stage_info. All three members must be cast to Int16 before they can be used as
		/// keys.
		/// </summary>
		public enum KEYS {
			NEW_STAGE_NO_KEY = prop.stage_no,
			STAGE_ACHIEVE_NO_KEY = prop.achieve_no,
			STAGE_CURRENT_RACE_COMPLETE_KEY = prop.race_complete,
		}
		private Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();

		public player_stage_current_info() {

		}

		/// <summary>
		/// Same as a full copy, because the new table starts empty and the values are plain ints.
		/// </summary>
		public player_stage_current_info(player_stage_current_info from) {
			MergeFrom(from);
		}

		// ----- TypeInfo ------
		private static TypeInfo player_stage_current_infoTypeInfo_ = new TypeInfo(19353903, 1, "tellalix.protocol.player_stage_current_info");
		public static TypeInfo StaticTypeInfo() { return player_stage_current_infoTypeInfo_; }
		public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
		// ---------------------

		public IObjectBase NewInstance() { return new player_stage_current_info(); }
		public IObjectBase Clone() { return new player_stage_current_info(this); }

		public void Clear() {
			propTable_.Clear();
		}

		public bool Initialized() {
			return true;
		}

		/// <summary>
		/// Same count as player_stage_info; for example, 2 entries give 4 + 4 + 8 = 16.
		/// </summary>
		public int Size() {
			var size = 0;
			size += 4;
			size += 2 * this.propTable_.Count;
			size += 4 * this.propTable_.Count;
			return size;
		}
		public void CopyFrom(IObjectBase from) {
			CopyFrom((player_stage_current_info)from);
		}
		public void CopyFrom(player_stage_current_info from) {
			if (from == this) {
				return;
			}
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from) {
			MergeFrom((player_stage_current_info)from);
		}
		/// <summary>
		/// Overwrites matching keys and keeps the others; a null from throws at
		/// from.GetPropTable().
		/// </summary>
		public void MergeFrom(player_stage_current_info from) {
			if (from == this) {
				return;
			}

			foreach (var item in from.GetPropTable()) {
				SetPropTable(item.Key, item.Value);
			}
		}

		/// <summary>
		/// Same layout as player_stage_info: count, then Int16 key and Int32 value pairs.
		/// </summary>
		public bool Serialize(Stream stream) {
			var writer = new BinaryWriter(stream);
			// serialize propTable_
			UInt32 propTableSize = (UInt32)this.propTable_.Count;
			if (!Internal.Serialize(writer, propTableSize)) {
				return false;
			}
			foreach (var item in this.propTable_) {
				if (!Internal.Serialize(writer, item.Key)) {
					return false;
				}
				if (!Internal.Serialize(writer, item.Value)) {
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Merges into the current contents, with the last duplicate winning; a failed read returns
		/// false and leaves the earlier entries in place.
		/// </summary>
		public bool Deserialize(Stream stream) {
			var reader = new BinaryReader(stream);
			// deserialize propTable_
			UInt32 propTableSize = 0;
			if (!Internal.Deserialize(reader, out propTableSize)) {
				return false;
			}
			for(UInt32 i = 0; i < propTableSize; ++i) {
				Int16 propTableKey;
				if (!Internal.Deserialize(reader, out propTableKey)) {
					return false;
				}
				Int32 propTableValue;
				if (!Internal.Deserialize(reader, out propTableValue)) {
					return false;
				}
				SetPropTable(propTableKey, propTableValue);
			}
			return true;
		}

		// propTable
		public Dictionary<Int16, Int32> GetPropTable() {
			return propTable_;
		}
		public bool GetPropTable(Int16 key, out Int32 value) {
			return propTable_.TryGetValue(key, out value);
		}
		/// <summary>
		/// Returns 0 for a missing key; use the out overload to detect that the key is absent.
		/// </summary>
		public Int32 GetPropTable(Int16 key) {
			Int32 value = 0;
			propTable_.TryGetValue(key, out value);
			return value;
		}
		public void SetPropTable(Int16 key, Int32 value) {
			propTable_[key] = value;
		}
	};

	/// <summary>
	/// Holds two independent tables: a flat Int16 to Int32 property table and an Int16 to
	/// player_stage_current_info table.
	/// </summary>
	public class player_stage_current_table_info : IObjectBase {
		private Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();

		private Dictionary<Int16, player_stage_current_info> stageCurrentTable_ = new Dictionary<Int16, player_stage_current_info>();

		public player_stage_current_table_info() {

		}

		public player_stage_current_table_info(player_stage_current_table_info from) {
			MergeFrom(from);
		}

		// ----- TypeInfo ------
		private static TypeInfo player_stage_current_table_infoTypeInfo_ = new TypeInfo(59897535, 1, "tellalix.protocol.player_stage_current_table_info");
		public static TypeInfo StaticTypeInfo() { return player_stage_current_table_infoTypeInfo_; }
		public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
		// ---------------------

		public IObjectBase NewInstance() { return new player_stage_current_table_info(); }
		public IObjectBase Clone() { return new player_stage_current_table_info(this); }

		/// <summary>
		/// Both tables must be emptied here, because CopyFrom relies on Clear before MergeFrom;
		/// otherwise stale keys would survive a copy.
		/// </summary>
		public void Clear() {
			propTable_.Clear();
			stageCurrentTable_.Clear();
		}

		public bool Initialized() {
			return true;
		}

		/// <summary>
		/// Each table has its own 4-byte count. The property part gives 4 + 6 per entry and the
		/// nested part gives 4 + 2 per key plus Internal.Size of each value. With 2 properties and
		/// no stages: 4 + 4 + 8 + 4 = 20.
		/// </summary>
		public int Size() {
			var size = 0;
			size += 4;
			size += 2 * this.propTable_.Count;
			size += 4 * this.propTable_.Count;
			size += 4;
			size += 2 * this.stageCurrentTable_.Count;
			foreach (var item in this.stageCurrentTable_) {
				size += Internal.Size(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from) {
			CopyFrom((player_stage_current_table_info)from);
		}
		public void CopyFrom(player_stage_current_table_info from) {
			if (from == this) {
				return;
			}
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from) {
			MergeFrom((player_stage_current_table_info)from);
		}
		/// <summary>
		/// Property values are copied, but nested player_stage_current_info objects are shared by
		/// reference with from.
		/// </summary>
		public void MergeFrom(player_stage_current_table_info from) {
			if (from == this) {
				return;
			}

			foreach (var item in from.GetPropTable()) {
				SetPropTable(item.Key, item.Value);
			}
			foreach (var item in from.GetStageCurrentTable()) {
				SetStageCurrentTable(item.Key, item.Value);
			}
		}

		/// <summary>
		/// The property table is written first and the stage table second. Deserialize reads in
		/// exactly this order, so reordering one side without the other breaks decoding.
		/// </summary>
		public bool Serialize(Stream stream) {
			var writer = new BinaryWriter(stream);
			// serialize propTable_
			UInt32 propTableSize = (UInt32)this.propTable_.Count;
			if (!Internal.Serialize(writer, propTableSize)) {
				return false;
			}
			foreach (var item in this.propTable_) {
				if (!Internal.Serialize(writer, item.Key)) {
					return false;
				}
				if (!Internal.Serialize(writer, item.Value)) {
					return false;
				}
			}
			// serialize stageCurrentTable_
			UInt32 stageCurrentTableSize = (UInt32)this.stageCurrentTable_.Count;
			if (!Internal.Serialize(writer, stageCurrentTableSize)) {
				return false;
			}
			foreach (var item in this.stageCurrentTable_) {
				if (!Internal.Serialize(writer, item.Key)) {
					return false;
				}
				if (!Internal.Serialize(writer, item.Value)) {
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// If reading fails inside the property section, the method returns before touching the
		/// stage table, so that table keeps its old contents.
		/// </summary>
		public bool Deserialize(Stream stream) {
			var reader = new BinaryReader(stream);
			// deserialize propTable_
			UInt32 propTableSize = 0;
			if (!Internal.Deserialize(reader, out propTableSize)) {
				return false;
			}
			for(UInt32 i = 0; i < propTableSize; ++i) {
				Int16 propTableKey;
				if (!Internal.Deserialize(reader, out propTableKey)) {
					return false;
				}
				Int32 propTableValue;
				if (!Internal.Deserialize(reader, out propTableValue)) {
					return false;
				}
				SetPropTable(propTableKey, propTableValue);
			}
			// deserialize stageCurrentTable_
			UInt32 stageCurrentTableSize = 0;
			if (!Internal.Deserialize(reader, out stageCurrentTableSize)) {
				return false;
			}
			for(UInt32 i = 0; i < stageCurrentTableSize; ++i) {
				Int16 stageCurrentTableKey;
				if (!Internal.Deserialize(reader, out stageCurrentTableKey)) {
					return false;
				}
				// A fresh nested object per entry, replacing any object already stored under the
				// same key.
				var stageCurrentTableValue = new player_stage_current_info();
				if (!Internal.Deserialize(reader, stageCurrentTableValue)) {
					return false;
				}
				SetStageCurrentTable(stageCurrentTableKey, stageCurrentTableValue);
			}
			return true;
		}

		// propTable
		public Dictionary<Int16, Int32> GetPropTable() {
			return propTable_;
		}
		public bool GetPropTable(Int16 key, out Int32 value) {
			return propTable_.TryGetValue(key, out value);
		}
		public Int32 GetPropTable(Int16 key) {
			Int32 value = 0;
			propTable_.TryGetValue(key, out value);
			return value;
		}
		public void SetPropTable(Int16 key, Int32 value) {
			propTable_[key] = value;
		}

		// stageCurrentTable
		public Dictionary<Int16, player_stage_current_info> GetStageCurrentTable() {
			return stageCurrentTable_;
		}
		public bool GetStageCurrentTable(Int16 key, out player_stage_current_info value) {
			return stageCurrentTable_.TryGetValue(key, out value);
		}
		/// <summary>
		/// Stores the reference as given; it is not copied.
		/// </summary>
		public void SetStageCurrentTable(Int16 key, player_stage_current_info value) {
			stageCurrentTable_[key] = value;
		}
	};

	/// <summary>
	/// Top of the stage nesting, with Int16 keys to player_stage_current_table_info, each of which
	/// holds its own player_stage_current_info table, giving three levels in all.
	/// </summary>
	public class player_stage_all_current_table_info : IObjectBase {
		private Dictionary<Int16, player_stage_current_table_info> stageAllCurrentTable_ = new Dictionary<Int16, player_stage_current_table_info>();

		public player_stage_all_current_table_info() {

		}

		public player_stage_all_current_table_info(player_stage_all_current_table_info from) {
			MergeFrom(from);
		}

		// ----- TypeInfo ------
		private static TypeInfo player_stage_all_current_table_infoTypeInfo_ = new TypeInfo(266057055, 1, "tellalix.protocol.player_stage_all_current_table_info");
		public static TypeInfo StaticTypeInfo() { return player_stage_all_current_table_infoTypeInfo_; }
		public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
		// ---------------------

		public IObjectBase NewInstance() { return new player_stage_all_current_table_info(); }
		public IObjectBase Clone() { return new player_stage_all_current_table_info(this); }

		public void Clear() {
			stageAllCurrentTable_.Clear();
		}

		public bool Initialized() {
			return true;
		}

		/// <summary>
		/// Adds 4 for the count and 2 for each Int16 key, plus Internal.Size of each nested table.
		/// </summary>
		public int Size() {
			var size = 0;
			size += 4;
			size += 2 * this.stageAllCurrentTable_.Count;
			foreach (var item in this.stageAllCurrentTable_) {
				size += Internal.Size(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from) {
			CopyFrom((player_stage_all_current_table_info)from);
		}
		public void CopyFrom(player_stage_all_current_table_info from) {
			if (from == this) {
				return;
			}
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from) {
			MergeFrom((player_stage_all_current_table_info)from);
		}
		/// <summary>
		/// Shares nested table objects with from, so a change to an inner table through either
		/// owner shows up in both.
		/// </summary>
		public void MergeFrom(player_stage_all_current_table_info from) {
			if (from == this) {
				return;
			}

			foreach (var item in from.GetStageAllCurrentTable()) {
				SetStageAllCurrentTable(item.Key, item.Value);
			}
		}

		public bool Serialize(Stream stream) {
			var writer = new BinaryWriter(stream);
			// serialize stageAllCurrentTable_
			UInt32 stageAllCurrentTableSize = (UInt32)this.stageAllCurrentTable_.Count;
			if (!Internal.Serialize(writer, stageAllCurrentTableSize)) {
				return false;
			}
			foreach (var item in this.stageAllCurrentTable_) {
				if (!Internal.Serialize(writer, item.Key)) {
					return false;
				}
				if (!Internal.Serialize(writer, item.Value)) {
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Each entry is decoded into a new player_stage_current_table_info, whose own Deserialize
		/// reads its two sections in turn.
		/// </summary>
		public bool Deserialize(Stream stream) {
			var reader = new BinaryReader(stream);
			// deserialize stageAllCurrentTable_
			UInt32 stageAllCurrentTableSize = 0;
			if (!Internal.Deserialize(reader, out stageAllCurrentTableSize)) {
				return false;
			}
			for(UInt32 i = 0; i < stageAllCurrentTableSize; ++i) {
				Int16 stageAllCurrentTableKey;
				if (!Internal.Deserialize(reader, out stageAllCurrentTableKey)) {
					return false;
				}
				var stageAllCurrentTableValue = new player_stage_current_table_info();
				if (!Internal.Deserialize(reader, stageAllCurrentTableValue)) {
					return false;
				}
				SetStageAllCurrentTable(stageAllCurrentTableKey, stageAllCurrentTableValue);
			}
			return true;
		}

		// stageAllCurrentTable
		public Dictionary<Int16, player_stage_current_table_info> GetStageAllCurrentTable() {
			return stageAllCurrentTable_;
		}
		public bool GetStageAllCurrentTable(Int16 key, out player_stage_current_table_info value) {
			return stageAllCurrentTable_.TryGetValue(key, out value);
		}
		public void SetStageAllCurrentTable(Int16 key, player_stage_current_table_info value) {
			stageAllCurrentTable_[key] = value;
		}
	};

	/// <summary>
	/// A set of Int16-keyed Int32 properties alongside an Int16-keyed string table, used as the
	/// per-rank entry of player_world_rank_table_info.
	/// </summary>
	public class player_world_rank_info : IObjectBase {
		private Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();

		private Dictionary<Int16, string> textTable_ = new Dictionary<Int16, string>();

		public player_world_rank_info() {

		}

		public player_world_rank_info(player_world_rank_info from) {
			MergeFrom(from);
		}

		// ----- TypeInfo ------
		private static TypeInfo player_world_rank_infoTypeInfo_ = new TypeInfo(187865775, 1, "tellalix.protocol.player_world_rank_info");
		public static TypeInfo StaticTypeInfo() { return player_world_rank_infoTypeInfo_; }
		public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
		// ---------------------

		public IObjectBase NewInstance() { return new player_world_rank_info(); }
		public IObjectBase Clone() { return new player_world_rank_info(this); }

		/// <summary>
		/// Clears both tables, which CopyFrom depends on.
		/// </summary>
		public void Clear() {
			propTable_.Clear();
			textTable_.Clear();
		}

		public bool Initialized() {
			return true;
		}

		/// <summary>
		/// The property section counts as elsewhere. The text section adds 4 for its count and 2
		/// for each key, plus Internal.SizeUnicodeString for each string. With 1 property and no
		/// text: 4 + 2 + 4 + 4 = 14.
		/// </summary>
		public int Size() {
			var size = 0;
			size += 4;
			size += 2 * this.propTable_.Count;
			size += 4 * this.propTable_.Count;
			size += 4;
			size += 2 * this.textTable_.Count;
			foreach (var item in this.textTable_) {
				size += Internal.SizeUnicodeString(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from) {
			CopyFrom((player_world_rank_info)from);
		}
		public void CopyFrom(player_world_rank_info from) {
			if (from == this) {
				return;
			}
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from) {
			MergeFrom((player_world_rank_info)from);
		}
		/// <summary>
		/// Strings are immutable, so sharing them with from is the same as copying them.
		/// </summary>
		public void MergeFrom(player_world_rank_info from) {
			if (from == this) {
				return;
			}

			foreach (var item in from.GetPropTable()) {
				SetPropTable(item.Key, item.Value);
			}
			foreach (var item in from.GetTextTable()) {
				SetTextTable(item.Key, item.Value);
			}
		}

		/// <summary>
		/// Properties come first, then text. Strings are written through SerializeUnicodeString and
		/// must be read back with DeserializeUnicodeString, as Deserialize does.
		/// </summary>
		public bool Serialize(Stream stream) {
			var writer = new BinaryWriter(stream);
			// serialize propTable_
			UInt32 propTableSize = (UInt32)this.propTable_.Count;
			if (!Internal.Serialize(writer, propTableSize)) {
				return false;
			}
			foreach (var item in this.propTable_) {
				if (!Internal.Serialize(writer, item.Key)) {
					return false;
				}
				if (!Internal.Serialize(writer, item.Value)) {
					return false;
				}
			}
			// serialize textTable_
			UInt32 textTableSize = (UInt32)this.textTable_.Count;
			if (!Internal.Serialize(writer, textTableSize)) {
				return false;
			}
			foreach (var item in this.textTable_) {
				if (!Internal.Serialize(writer, item.Key)) {
					return false;
				}
				if (!Internal.SerializeUnicodeString(writer, item.Value)) {
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Reads properties first and then text, matching Serialize. A failure part way through
		/// returns false and keeps whatever was read.
		/// </summary>
		public bool Deserialize(Stream stream) {
			var reader = new BinaryReader(stream);
			// deserialize propTable_
			UInt32 propTableSize = 0;
			if (!Internal.Deserialize(reader, out propTableSize)) {
				return false;
			}
			for(UInt32 i = 0; i < propTableSize; ++i) {
				Int16 propTableKey;
				if (!Internal.Deserialize(reader, out propTableKey)) {
					return false;
				}
				Int32 propTableValue;
				if (!Internal.Deserialize(reader, out propTableValue)) {
					return false;
				}
				SetPropTable(propTableKey, propTableValue);
			}
			// deserialize textTable_
			UInt32 textTableSize = 0;
			if (!Internal.Deserialize(reader, out textTableSize)) {
				return false;
			}
			for(UInt32 i = 0; i < textTableSize; ++i) {
				Int16 textTableKey;
				if (!Internal.Deserialize(reader, out textTableKey)) {
					return false;
				}
				string textTableValue;
				if (!Internal.DeserializeUnicodeString(reader, out textTableValue)) {
					return false;
				}
				SetTextTable(textTableKey, textTableValue);
			}
			return true;
		}

		// propTable
		public Dictionary<Int16, Int32> GetPropTable() {
			return propTable_;
		}
		public bool GetPropTable(Int16 key, out Int32 value) {
			return propTable_.TryGetValue(key, out value);
		}
		public Int32 GetPropTable(Int16 key) {
			Int32 value = 0;
			propTable_.TryGetValue(key, out value);
			return value;
		}
		public void SetPropTable(Int16 key, Int32 value) {
			propTable_[key] = value;
		}

		// textTable
		public Dictionary<Int16, string> GetTextTable() {
			return textTable_;
		}
		public bool GetTextTable(Int16 key, out string value) {
			return textTable_.TryGetValue(key, out value);
		}
		/// <summary>
		/// Gives string.Empty rather than null for a missing key.
		/// </summary>
		public string GetTextTable(Int16 key) {
			string value = string.Empty;
			// TryGetValue sets value to null when the key is missing, wiping out the earlier
			// initialiser, so string.Empty has to be assigned again here.
			if (!textTable_.TryGetValue(key, out value)) {
				value = string.Empty;
			}
			return value;
		}
		/// <summary>
		/// Inserts or replaces the string for this key.
		/// </summary>
		public void SetTextTable(Int16 key, string value) {
			textTable_[key] = value;
		}
	};

	/// <summary>
	/// A single Int32 rank followed by an Int32-keyed table of player_world_rank_info entries.
	/// </summary>
	public class player_world_rank_table_info : IObjectBase {
		/// <summary>
		/// Starts at 0 and is set back to 0 by Clear; unlike the tables, it is a plain scalar.
		/// </summary>
		private Int32 playerRank_;

		private Dictionary<Int32, player_world_rank_info> rankTable_ = new Dictionary<Int32, player_world_rank_info>();

		public player_world_rank_table_info() {

		}

		public player_world_rank_table_info(player_world_rank_table_info from) {
			MergeFrom(from);
		}

		// ----- TypeInfo ------
		private static TypeInfo player_world_rank_table_infoTypeInfo_ = new TypeInfo(161758527, 1, "tellalix.protocol.player_world_rank_table_info");
		public static TypeInfo StaticTypeInfo() { return player_world_rank_table_infoTypeInfo_; }
		public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
		// ---------------------

		public IObjectBase NewInstance() { return new player_world_rank_table_info(); }
		public IObjectBase Clone() { return new player_world_rank_table_info(this); }

		public void Clear() {
			playerRank_ = 0;
			rankTable_.Clear();
		}

		public bool Initialized() {
			return true;
		}

		/// <summary>
		/// The rank's size comes from Internal.Size. The table counts 4 per key rather than 2,
		/// because keys here are Int32, plus Internal.Size of each entry.
		/// </summary>
		public int Size() {
			var size = 0;
			size += Internal.Size(this.playerRank_);
			size += 4;
			size += 4 * this.rankTable_.Count;
			foreach (var item in this.rankTable_) {
				size += Internal.Size(item.Value);
			}
			return size;
		}
		public void CopyFrom(IObjectBase from) {
			CopyFrom((player_world_rank_table_info)from);
		}
		public void CopyFrom(player_world_rank_table_info from) {
			if (from == this) {
				return;
			}
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from) {
			MergeFrom((player_world_rank_table_info)from);
		}
		/// <summary>
		/// The rank is replaced by from's value even when that value is 0, while the table only
		/// overwrites matching keys. Entries are shared by reference.
		/// </summary>
		public void MergeFrom(player_world_rank_table_info from) {
			if (from == this) {
				return;
			}

			SetPlayerRank(from.GetPlayerRank());
			foreach (var item in from.GetRankTable()) {
				SetRankTable(item.Key, item.Value);
			}
		}

		/// <summary>
		/// The rank is written before the table count; Deserialize relies on this order.
		/// </summary>
		public bool Serialize(Stream stream) {
			var writer = new BinaryWriter(stream);
			// serialize playerRank_
			if (!Internal.Serialize(writer, playerRank_)) {
				return false;
			}
			// serialize rankTable_
			UInt32 rankTableSize = (UInt32)this.rankTable_.Count;
			if (!Internal.Serialize(writer, rankTableSize)) {
				return false;
			}
			foreach (var item in this.rankTable_) {
				if (!Internal.Serialize(writer, item.Key)) {
					return false;
				}
				if (!Internal.Serialize(writer, item.Value)) {
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// The rank is read straight into the field. Because it is an out argument, the field is
		/// reassigned even when Internal.Deserialize returns false.
		/// </summary>
		public bool Deserialize(Stream stream) {
			var reader = new BinaryReader(stream);
			// deserialize playerRank_
			if (!Internal.Deserialize(reader, out playerRank_)) {
				return false;
			}
			// deserialize rankTable_
			UInt32 rankTableSize = 0;
			if (!Internal.Deserialize(reader, out rankTableSize)) {
				return false;
			}
			for(UInt32 i = 0; i < rankTableSize; ++i) {
				// Keys are read as Int32 here, unlike the Int16 keys of every other table in this
				// namespace.
				Int32 rankTableKey;
				if (!Internal.Deserialize(reader, out rankTableKey)) {
					return false;
				}
				// A new player_world_rank_info for each entry, which reads its property section
				// and then its text section.
				var rankTableValue = new player_world_rank_info();
				if (!Internal.Deserialize(reader, rankTableValue)) {
					return false;
				}
				SetRankTable(rankTableKey, rankTableValue);
			}
			return true;
		}

		// playerRank
		public Int32 GetPlayerRank() {
			return playerRank_;
		}
		public void SetPlayerRank(Int32 value) {
			playerRank_ = value;
		}

		// rankTable
		public Dictionary<Int32, player_world_rank_info> GetRankTable() {
			return rankTable_;
		}
		/// <summary>
		/// Gives null when the rank key is missing.
		/// </summary>
		public bool GetRankTable(Int32 key, out player_world_rank_info value) {
			return rankTable_.TryGetValue(key, out value);
		}
		/// <summary>
		/// Stores the given entry reference under an Int32 key, replacing any earlier entry.
		/// </summary>
		public void SetRankTable(Int32 key, player_world_rank_info value) {
			rankTable_[key] = value;
		}
	};
}
