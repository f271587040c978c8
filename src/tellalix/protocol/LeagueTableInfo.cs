/*
 * Defines league protocol messages that keep their data in short-keyed dictionaries and share one
 * IObjectBase contract: a static TypeInfo, Clear, CopyFrom and MergeFrom, a byte-size estimate,
 * and binary Serialize and Deserialize over a Stream. The tables nest. game_league_daily_reward
 * maps keys to game_league_class_daily_reward, which maps keys to
 * game_league_daily_reward_table_info, which maps keys to game_item_info. game_league_info and
 * game_amateur_league_info pair a short-to-int property table with nested table objects, written
 * after the properties in a fixed order that Deserialize must read back in the same order.
 * CopyFrom is Clear followed by MergeFrom, and Clone goes through the copy constructor, which also
 * calls MergeFrom.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;

namespace tellalix
{
	namespace protocol
	{
		/// <summary>
		/// Holds race entries keyed by short; game_league_info and game_amateur_league_info each
		/// embed one of these tables.
		/// </summary>
		public class game_league_race_table_info: IObjectBase
		{
			/// <summary>
			/// One TypeInfo is shared by all instances, and both StaticTypeInfo and RuntimeTypeInfo
			/// return it.
			/// </summary>
			private static TypeInfo game_league_race_table_infoTypeInfo_ = new TypeInfo(180530623, (ushort)1, "tellalix.protocol.game_league_race_table_info");
		
			public static TypeInfo StaticTypeInfo()
			{
				return game_league_race_table_infoTypeInfo_;
			}
		
			private Dictionary<short, game_league_race_info> raceTable_ = new Dictionary<short, game_league_race_info>();
		
			public game_league_race_table_info()
			{
			}
		
			public game_league_race_table_info(game_league_race_table_info from)
			{
				// Merging into the freshly made, empty dictionary gives the new object the same
				// keys and values that from holds.
				MergeFrom(from);
			}
			
			/// <summary>
			/// RTTI - Get TypeInfo for game_league_race_table_info
			/// </summary>
			public TypeInfo RuntimeTypeInfo()
			{
				return StaticTypeInfo();
			}
		
			public IObjectBase NewInstance()
			{
				return new game_league_race_table_info();
			}
		
			public IObjectBase Clone()
			{
				return new game_league_race_table_info(this);
			}
		
			/// <summary>
			/// Clear All 成员
			/// </summary>
			public void Clear()
			{
				raceTable_.Clear();
			}
		
			public bool Initialized()
			{
				// Returns true in every case; nothing in the table is checked.
				return true;
			}
		
			public int Size()
			{
				int byteSize = 0;
				
				// The 4 counts the uint entry count that Serialize writes first, and each short
				// key adds 2; each value's size comes from Internal.Size. For example, two entries
				// whose values each measure 10 give 4 + 2*2 + 20 = 28.
				byteSize += 4;
				byteSize += 2 * raceTable_.Count;
				foreach (KeyValuePair<short, game_league_race_info> pair in raceTable_) {
					byteSize += Internal.Size(pair.Value);
				}
				
				return byteSize;
			}
		
			public void CopyFrom(IObjectBase from)
			{
				// The cast throws InvalidCastException when from is a different IObjectBase type.
				CopyFrom((game_league_race_table_info)from);
			}
		
			public void CopyFrom(game_league_race_table_info from)
			{
				// Without this guard, copying an object onto itself would Clear it first and leave
				// nothing to merge.
				if (from == this)
					return;
				Clear();
				// A null from gets past the guard and through Clear and only then fails in
				// MergeFrom, so this table is left empty.
				MergeFrom(from);
			}
		
			public void MergeFrom(IObjectBase from)
			{
				MergeFrom((game_league_race_table_info)from);
			}
		
			public void MergeFrom(game_league_race_table_info from)
			{
				if (from == this)
					return;
				// Keys already present are overwritten, keys found only in this table are kept,
				// and from is not changed.
				foreach (KeyValuePair<short, game_league_race_info> pair in from.GetRaceTable()) {
					this.SetRaceTable(pair.Key, pair.Value);
				}
			}
		
			public bool Serialize(Stream stream)
			{
				// The writer is not disposed, so the stream stays open for the caller and for any
				// fields written after this table.
				BinaryWriter writer = new BinaryWriter(stream);
		
				// Layout is a uint count, then each key followed by its value, in the dictionary's
				// enumeration order.
				uint raceTableSize = (uint)(raceTable_.Count);
				// A false return can leave part of the table in the stream, since nothing written
				// before the failure is undone.
				if (!Internal.Serialize(writer, raceTableSize)) {
				    return false;
				}
				foreach (KeyValuePair<short, game_league_race_info> pair in raceTable_) {
				    if (!Internal.Serialize(writer, pair.Key)) {
				        return false;
				    }
				    if (!Internal.Serialize(writer, pair.Value)) {
				        return false;
				    }
				}
		
				return true;
			}
		
			public bool Deserialize(Stream stream)
			{
				BinaryReader reader = new BinaryReader(stream);
				uint raceTableSize;
				// Entries are added to whatever the table already holds and nothing is cleared
				// first, so call Clear before reading into a reused object.
				if (!Internal.Deserialize(reader, out raceTableSize)) {
				    return false;
				}
				
				// The loop runs as many times as the stored count says; no upper limit is checked
				// here, and a count of 0 reads nothing more.
				for (uint raceTableIter = 0; raceTableIter < raceTableSize; ++raceTableIter) {
				    short key;
					if (!Internal.Deserialize(reader, out key)) {
					    return false;
					}
					// Each entry gets a fresh value, so no two keys share one instance.
					game_league_race_info value = new game_league_race_info();
					if (!Internal.Deserialize(reader, value)) {
						return false;
					}
					// If a key repeats in the stream, the value read last wins. If reading fails
					// partway, the entries read before the failure stay in the table.
					this.SetRaceTable(key, value);
				}
		
				return true;
			}
			/// <summary>
			/// Getter for raceTable，Use Getter do not directed access value
			/// </summary>
			public Dictionary<short, game_league_race_info> GetRaceTable()
			{
				// Returns the live dictionary, not a copy, so changes made through it change this
				// object and what Serialize writes.
				return raceTable_;
			}
		
			public bool GetRaceTable(short key, out game_league_race_info value)
			{
				// Returns false and leaves value at its default when the key is absent.
				return raceTable_.TryGetValue(key, out value);
			}
			/// <summary>
			/// Setter for raceTable，Use Setter do not directed access value
			/// </summary>
			public void SetRaceTable(short key, game_league_race_info value)
			{
				// Adds the key, or replaces the value already stored under it.
				raceTable_[key] = value;
			}
		}
		/// <summary>
		/// Maps short keys to game_item_info entries and is the innermost table of the daily reward
		/// nesting.
		/// </summary>
		public class game_league_daily_reward_table_info: IObjectBase
		{
			private static TypeInfo game_league_daily_reward_table_infoTypeInfo_ = new TypeInfo(180846975, (ushort)1, "tellalix.protocol.game_league_daily_reward_table_info");
		
			public static TypeInfo StaticTypeInfo()
			{
				return game_league_daily_reward_table_infoTypeInfo_;
			}
		
			private Dictionary<short, game_item_info> rewardItemTable_ = new Dictionary<short, game_item_info>();
		
			public game_league_daily_reward_table_info()
			{
			}
		
			public game_league_daily_reward_table_info(game_league_daily_reward_table_info from)
			{
				MergeFrom(from);
			}
			
			/// <summary>
			/// RTTI - Get TypeInfo for game_league_daily_reward_table_info
			/// </summary>
			public TypeInfo RuntimeTypeInfo()
			{
				return StaticTypeInfo();
			}
		
			public IObjectBase NewInstance()
			{
				return new game_league_daily_reward_table_info();
			}
		
			public IObjectBase Clone()
			{
				return new game_league_daily_reward_table_info(this);
			}
		
			/// <summary>
			/// Clear All 成员
			/// </summary>
			public void Clear()
			{
				rewardItemTable_.Clear();
			}
		
			public bool Initialized()
			{
				return true;
			}
		
			public int Size()
			{
				int byteSize = 0;
				
				// Follows the layout Serialize writes: 4 for the count, 2 per short key, plus
				// Internal.Size of each item. An empty table measures 4.
				byteSize += 4;
				byteSize += 2 * rewardItemTable_.Count;
				foreach (KeyValuePair<short, game_item_info> pair in rewardItemTable_) {
					byteSize += Internal.Size(pair.Value);
				}
				
				return byteSize;
			}
		
			public void CopyFrom(IObjectBase from)
			{
				CopyFrom((game_league_daily_reward_table_info)from);
			}
		
			public void CopyFrom(game_league_daily_reward_table_info from)
			{
				// Guards against a self-copy wiping the table before the merge runs.
				if (from == this)
					return;
				Clear();
				MergeFrom(from);
			}
		
			public void MergeFrom(IObjectBase from)
			{
				MergeFrom((game_league_daily_reward_table_info)from);
			}
		
			public void MergeFrom(game_league_daily_reward_table_info from)
			{
				if (from == this)
					return;
				// Merging adds and overwrites by key and never removes an item from this table.
				foreach (KeyValuePair<short, game_item_info> pair in from.GetRewardItemTable()) {
					this.SetRewardItemTable(pair.Key, pair.Value);
				}
			}
		
			public bool Serialize(Stream stream)
			{
				BinaryWriter writer = new BinaryWriter(stream);
		
				uint rewardItemTableSize = (uint)(rewardItemTable_.Count);
				if (!Internal.Serialize(writer, rewardItemTableSize)) {
				    return false;
				}
				// Each pair is written key first, then value, which is the order Deserialize reads
				// them back.
				foreach (KeyValuePair<short, game_item_info> pair in rewardItemTable_) {
				    if (!Internal.Serialize(writer, pair.Key)) {
				        return false;
				    }
				    if (!Internal.Serialize(writer, pair.Value)) {
				        return false;
				    }
				}
		
				return true;
			}
		
			public bool Deserialize(Stream stream)
			{
				BinaryReader reader = new BinaryReader(stream);
				uint rewardItemTableSize;
				if (!Internal.Deserialize(reader, out rewardItemTableSize)) {
				    return false;
				}
				
				// The item count comes from the stream itself, and the items read are added onto
				// any items already present.
				for (uint rewardItemTableIter = 0; rewardItemTableIter < rewardItemTableSize; ++rewardItemTableIter) {
				    short key;
					if (!Internal.Deserialize(reader, out key)) {
					    return false;
					}
					game_item_info value = new game_item_info();
					// A failed item read returns before that item is stored, but the items read
					// earlier stay in the table.
					if (!Internal.Deserialize(reader, value)) {
						return false;
					}
					this.SetRewardItemTable(key, value);
				}
		
				return true;
			}
			/// <summary>
			/// Getter for rewardItemTable，Use Getter do not directed access value
			/// </summary>
			public Dictionary<short, game_item_info> GetRewardItemTable()
			{
				// Returns the live dictionary, so edits through it reach this object directly.
				return rewardItemTable_;
			}
		
			public bool GetRewardItemTable(short key, out game_item_info value)
			{
				return rewardItemTable_.TryGetValue(key, out value);
			}
			/// <summary>
			/// Setter for rewardItemTable，Use Setter do not directed access value
			/// </summary>
			public void SetRewardItemTable(short key, game_item_info value)
			{
				// Adds the key, or replaces the item stored under it.
				rewardItemTable_[key] = value;
			}
		}
		/// <summary>
		/// Groups several daily reward tables under short keys, forming the middle level of the
		/// daily reward nesting.
		/// </summary>
		public class game_league_class_daily_reward: IObjectBase
		{
			private static TypeInfo game_league_class_daily_rewardTypeInfo_ = new TypeInfo(52472804, (ushort)1, "tellalix.protocol.game_league_class_daily_reward");
		
			public static TypeInfo StaticTypeInfo()
			{
				return game_league_class_daily_rewardTypeInfo_;
			}
		
			/// <summary>
			/// The values are game_league_daily_reward_table_info objects, so MergeFrom and
			/// SetRewardTableInfo store references to them. After a merge or Clone, this object and
			/// its source share the same inner tables, and a change to one inner table shows in
			/// both.
			/// </summary>
			private Dictionary<short, game_league_daily_reward_table_info> rewardTableInfo_ = new Dictionary<short, game_league_daily_reward_table_info>();
		
			public game_league_class_daily_reward()
			{
			}
		
			public game_league_class_daily_reward(game_league_class_daily_reward from)
			{
				MergeFrom(from);
			}
			
			/// <summary>
			/// RTTI - Get TypeInfo for game_league_class_daily_reward
			/// </summary>
			public TypeInfo RuntimeTypeInfo()
			{
				return StaticTypeInfo();
			}
		
			public IObjectBase NewInstance()
			{
				return new game_league_class_daily_reward();
			}
		
			public IObjectBase Clone()
			{
				return new game_league_class_daily_reward(this);
			}
		
			/// <summary>
			/// Clear All 成员
			/// </summary>
			public void Clear()
			{
				// Drops only this dictionary's entries; the inner table objects themselves are not
				// emptied.
				rewardTableInfo_.Clear();
			}
		
			public bool Initialized()
			{
				return true;
			}
		
			public int Size()
			{
				int byteSize = 0;
				
				byteSize += 4;
				// Counts 4 for the outer count and 2 per key, then adds each nested table's own
				// size.
				byteSize += 2 * rewardTableInfo_.Count;
				foreach (KeyValuePair<short, game_league_daily_reward_table_info> pair in rewardTableInfo_) {
					byteSize += Internal.Size(pair.Value);
				}
				
				return byteSize;
			}
		
			public void CopyFrom(IObjectBase from)
			{
				CopyFrom((game_league_class_daily_reward)from);
			}
		
			public void CopyFrom(game_league_class_daily_reward from)
			{
				if (from == this)
					return;
				Clear();
				MergeFrom(from);
			}
		
			public void MergeFrom(IObjectBase from)
			{
				MergeFrom((game_league_class_daily_reward)from);
			}
		
			public void MergeFrom(game_league_class_daily_reward from)
			{
				if (from == this)
					return;
				// The inner tables are taken over by reference, not rebuilt.
				foreach (KeyValuePair<short, game_league_daily_reward_table_info> pair in from.GetRewardTableInfo()) {
					this.SetRewardTableInfo(pair.Key, pair.Value);
				}
			}
		
			public bool Serialize(Stream stream)
			{
				BinaryWriter writer = new BinaryWriter(stream);
		
				uint rewardTableInfoSize = (uint)(rewardTableInfo_.Count);
				if (!Internal.Serialize(writer, rewardTableInfoSize)) {
				    return false;
				}
				// Each value goes through Internal.Serialize, which places the inner table's data
				// inside this table's stream right after its key.
				foreach (KeyValuePair<short, game_league_daily_reward_table_info> pair in rewardTableInfo_) {
				    if (!Internal.Serialize(writer, pair.Key)) {
				        return false;
				    }
				    if (!Internal.Serialize(writer, pair.Value)) {
				        return false;
				    }
				}
		
				return true;
			}
		
			public bool Deserialize(Stream stream)
			{
				BinaryReader reader = new BinaryReader(stream);
				uint rewardTableInfoSize;
				if (!Internal.Deserialize(reader, out rewardTableInfoSize)) {
				    return false;
				}
				
				for (uint rewardTableInfoIter = 0; rewardTableInfoIter < rewardTableInfoSize; ++rewardTableInfoIter) {
				    short key;
					if (!Internal.Deserialize(reader, out key)) {
					    return false;
					}
					// A fresh inner table per entry means the read does not mix into any old
					// entries, because Deserialize only adds to what a table holds.
					game_league_daily_reward_table_info value = new game_league_daily_reward_table_info();
					if (!Internal.Deserialize(reader, value)) {
						return false;
					}
					this.SetRewardTableInfo(key, value);
				}
		
				return true;
			}
			/// <summary>
			/// Getter for rewardTableInfo，Use Getter do not directed access value
			/// </summary>
			public Dictionary<short, game_league_daily_reward_table_info> GetRewardTableInfo()
			{
				// Returns the live dictionary of inner tables.
				return rewardTableInfo_;
			}
		
			public bool GetRewardTableInfo(short key, out game_league_daily_reward_table_info value)
			{
				return rewardTableInfo_.TryGetValue(key, out value);
			}
			/// <summary>
			/// Setter for rewardTableInfo，Use Setter do not directed access value
			/// </summary>
			public void SetRewardTableInfo(short key, game_league_daily_reward_table_info value)
			{
				// Stores the given inner table object itself under the key.
				rewardTableInfo_[key] = value;
			}
		}
		/// <summary>
		/// Top level of the daily reward nesting, keyed by short.
		/// </summary>
		public class game_league_daily_reward: IObjectBase
		{
			private static TypeInfo game_league_daily_rewardTypeInfo_ = new TypeInfo(155329156, (ushort)1, "tellalix.protocol.game_league_daily_reward");
		
			public static TypeInfo StaticTypeInfo()
			{
				return game_league_daily_rewardTypeInfo_;
			}
		
			/// <summary>
			/// Each value is a game_league_class_daily_reward. That gives three levels of short
			/// keys from here down to game_item_info.
			/// </summary>
			private Dictionary<short, game_league_class_daily_reward> classRewardTable_ = new Dictionary<short, game_league_class_daily_reward>();
		
			public game_league_daily_reward()
			{
			}
		
			public game_league_daily_reward(game_league_daily_reward from)
			{
				MergeFrom(from);
			}
			
			/// <summary>
			/// RTTI - Get TypeInfo for game_league_daily_reward
			/// </summary>
			public TypeInfo RuntimeTypeInfo()
			{
				return StaticTypeInfo();
			}
		
			public IObjectBase NewInstance()
			{
				return new game_league_daily_reward();
			}
		
			public IObjectBase Clone()
			{
				return new game_league_daily_reward(this);
			}
		
			/// <summary>
			/// Clear All 成员
			/// </summary>
			public void Clear()
			{
				// Removes the class entries without emptying the class objects they pointed to.
				classRewardTable_.Clear();
			}
		
			public bool Initialized()
			{
				return true;
			}
		
			public int Size()
			{
				int byteSize = 0;
				
				byteSize += 4;
				// For example, with 2 class entries the header part is 4 + 2*2 = 8 bytes, before
				// the nested sizes are added.
				byteSize += 2 * classRewardTable_.Count;
				foreach (KeyValuePair<short, game_league_class_daily_reward> pair in classRewardTable_) {
					byteSize += Internal.Size(pair.Value);
				}
				
				return byteSize;
			}
		
			public void CopyFrom(IObjectBase from)
			{
				CopyFrom((game_league_daily_reward)from);
			}
		
			public void CopyFrom(game_league_daily_reward from)
			{
				if (from == this)
					return;
				Clear();
				MergeFrom(from);
			}
		
			public void MergeFrom(IObjectBase from)
			{
				MergeFrom((game_league_daily_reward)from);
			}
		
			public void MergeFrom(game_league_daily_reward from)
			{
				if (from == this)
					return;
				// The class objects are stored by reference, so the two top-level objects end up
				// sharing them.
				foreach (KeyValuePair<short, game_league_class_daily_reward> pair in from.GetClassRewardTable()) {
					this.SetClassRewardTable(pair.Key, pair.Value);
				}
			}
		
			public bool Serialize(Stream stream)
			{
				BinaryWriter writer = new BinaryWriter(stream);
		
				uint classRewardTableSize = (uint)(classRewardTable_.Count);
				if (!Internal.Serialize(writer, classRewardTableSize)) {
				    return false;
				}
				foreach (KeyValuePair<short, game_league_class_daily_reward> pair in classRewardTable_) {
				    if (!Internal.Serialize(writer, pair.Key)) {
				        return false;
				    }
				    if (!Internal.Serialize(writer, pair.Value)) {
				        return false;
				    }
				}
		
				return true;
			}
		
			public bool Deserialize(Stream stream)
			{
				BinaryReader reader = new BinaryReader(stream);
				uint classRewardTableSize;
				if (!Internal.Deserialize(reader, out classRewardTableSize)) {
				    return false;
				}
				
				// Each iteration reads a whole nested level, the class table and every daily table
				// inside it, before the next key.
				for (uint classRewardTableIter = 0; classRewardTableIter < classRewardTableSize; ++classRewardTableIter) {
				    short key;
					if (!Internal.Deserialize(reader, out key)) {
					    return false;
					}
					game_league_class_daily_reward value = new game_league_class_daily_reward();
					if (!Internal.Deserialize(reader, value)) {
						return false;
					}
					this.SetClassRewardTable(key, value);
				}
		
				return true;
			}
			/// <summary>
			/// Getter for classRewardTable，Use Getter do not directed access value
			/// </summary>
			public Dictionary<short, game_league_class_daily_reward> GetClassRewardTable()
			{
				// Returns the live dictionary of class entries.
				return classRewardTable_;
			}
		
			public bool GetClassRewardTable(short key, out game_league_class_daily_reward value)
			{
				return classRewardTable_.TryGetValue(key, out value);
			}
			/// <summary>
			/// Setter for classRewardTable，Use Setter do not directed access value
			/// </summary>
			public void SetClassRewardTable(short key, game_league_class_daily_reward value)
			{
				// Adds the key, or replaces the class entry stored under it.
				classRewardTable_[key] = value;
			}
		}
		/// <summary>
		/// League record that holds a property table plus race, reward and daily reward tables.
		/// </summary>
		public class game_league_info: IObjectBase
		{
			private static TypeInfo game_league_infoTypeInfo_ = new TypeInfo(169848287, (ushort)1, "tellalix.protocol.game_league_info");
		
			public static TypeInfo StaticTypeInfo()
			{
				return game_league_infoTypeInfo_;
			}
		
			/// <summary>
			/// The three fields after this one are nested table objects, created empty with each
			/// instance. Their getters return non-null objects unless a setter was given null.
			/// </summary>
			private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
			private game_league_race_table_info raceTableInfo_ = new game_league_race_table_info();
			private game_league_reward_table_info rewardTableInfo_ = new game_league_reward_table_info();
			private game_league_daily_reward_table_info dailyRewardTableInfo_ = new game_league_daily_reward_table_info();
		
			public game_league_info()
			{
			}
		
			public game_league_info(game_league_info from)
			{
				MergeFrom(from);
			}
			
			/// <summary>
			/// RTTI - Get TypeInfo for game_league_info
			/// </summary>
			public TypeInfo RuntimeTypeInfo()
			{
				return StaticTypeInfo();
			}
		
			public IObjectBase NewInstance()
			{
				return new game_league_info();
			}
		
			public IObjectBase Clone()
			{
				return new game_league_info(this);
			}
		
			/// <summary>
			/// Clear All 成员
			/// </summary>
			public void Clear()
			{
				// Clears the nested tables in place rather than replacing them, so any other
				// object that shares them through MergeFrom or a setter sees them emptied too.
				propTable_.Clear();
				raceTableInfo_.Clear();
				rewardTableInfo_.Clear();
				dailyRewardTableInfo_.Clear();
			}
		
			public bool Initialized()
			{
				return true;
			}
		
			public int Size()
			{
				int byteSize = 0;
				
				// Each property costs 2 for its short key plus 4 for its int value. For example, 3
				// properties give 4 + 6 + 12 = 22 bytes, and the three nested tables add their own
				// sizes.
				byteSize += 4;
				byteSize += 2 * propTable_.Count;
				byteSize += 4 * propTable_.Count;
				byteSize += Internal.Size(raceTableInfo_);
				byteSize += Internal.Size(rewardTableInfo_);
				byteSize += Internal.Size(dailyRewardTableInfo_);
				
				return byteSize;
			}
		
			public void CopyFrom(IObjectBase from)
			{
				CopyFrom((game_league_info)from);
			}
		
			public void CopyFrom(game_league_info from)
			{
				if (from == this)
					return;
				// Clear empties the nested tables this object currently holds before MergeFrom
				// swaps in from's objects.
				Clear();
				MergeFrom(from);
			}
		
			public void MergeFrom(IObjectBase from)
			{
				MergeFrom((game_league_info)from);
			}
		
			public void MergeFrom(game_league_info from)
			{
				if (from == this)
					return;
				// Properties are merged key by key, but the nested tables below are replaced
				// outright by from's objects, not merged.
				foreach (KeyValuePair<short, int> pair in from.GetPropTable()) {
					this.SetPropTable(pair.Key, pair.Value);
				}
				// After this line, this object and from hold the same race table instance; the
				// daily reward table below is shared the same way.
				SetRaceTableInfo(from.GetRaceTableInfo());
				SetRewardTableInfo(from.GetRewardTableInfo());
				SetDailyRewardTableInfo(from.GetDailyRewardTableInfo());
			}
		
			public bool Serialize(Stream stream)
			{
				BinaryWriter writer = new BinaryWriter(stream);
		
				uint propTableSize = (uint)(propTable_.Count);
				if (!Internal.Serialize(writer, propTableSize)) {
				    return false;
				}
				foreach (KeyValuePair<short, int> pair in propTable_) {
				    if (!Internal.Serialize(writer, pair.Key)) {
				        return false;
				    }
				    if (!Internal.Serialize(writer, pair.Value)) {
				        return false;
				    }
				}
				// The nested tables follow the property table in the fixed order race, reward,
				// daily reward. Deserialize reads them in the same order, so the two methods must
				// change together.
				if (!Internal.Serialize(writer, raceTableInfo_)) {
					return false;
				}
				if (!Internal.Serialize(writer, rewardTableInfo_)) {
					return false;
				}
				if (!Internal.Serialize(writer, dailyRewardTableInfo_)) {
					return false;
				}
		
				return true;
			}
		
			public bool Deserialize(Stream stream)
			{
				BinaryReader reader = new BinaryReader(stream);
				uint propTableSize;
				if (!Internal.Deserialize(reader, out propTableSize)) {
				    return false;
				}
				
				// Properties are added onto any existing entries; a repeated key keeps the value
				// read last.
				for (uint propTableIter = 0; propTableIter < propTableSize; ++propTableIter) {
				    short key;
					if (!Internal.Deserialize(reader, out key)) {
					    return false;
					}
					int value;
					if (!Internal.Deserialize(reader, out value)) {
						return false;
					}
					this.SetPropTable(key, value);
				}
				// Nested tables are read into the existing objects, which add entries to whatever
				// they already hold.
				if (!Internal.Deserialize(reader, raceTableInfo_))
				{
					return false;
				}
				if (!Internal.Deserialize(reader, rewardTableInfo_))
				{
					return false;
				}
				if (!Internal.Deserialize(reader, dailyRewardTableInfo_))
				{
					return false;
				}
		
				return true;
			}
			/// <summary>
			/// Getter for propTable，Use Getter do not directed access value
			/// </summary>
			public Dictionary<short, int> GetPropTable()
			{
				return propTable_;
			}
		
			public bool GetPropTable(short key, out int value)
			{
				// Returns false when the key is absent, which separates a missing key from a
				// stored 0.
				return propTable_.TryGetValue(key, out value);
			}
			
			public int GetPropTable(short key)
			{
				// Returns 0 for a missing key, so a stored 0 and an absent key look the same; use
				// the bool overload to tell them apart.
				int value = 0;
				propTable_.TryGetValue(key, out value);
				return value;
			}
			/// <summary>
			/// Setter for propTable，Use Setter do not directed access value
			/// </summary>
			public void SetPropTable(short key, int value)
			{
				propTable_[key] = value;
			}
			/// <summary>
			/// Getter for raceTableInfo，Use Getter do not directed access value
			/// </summary>
			public game_league_race_table_info GetRaceTableInfo()
			{
				// Returns the held object itself, so edits through it change this record.
				return raceTableInfo_;
			}
			/// <summary>
			/// Setter for raceTableInfo，Use Setter do not directed access value
			/// </summary>
			public void SetRaceTableInfo(game_league_race_table_info value)
			{
				// Stores the given object without copying it. A null value here makes a later
				// Clear throw.
				raceTableInfo_ = value;
			}
			/// <summary>
			/// Getter for rewardTableInfo，Use Getter do not directed access value
			/// </summary>
			public game_league_reward_table_info GetRewardTableInfo()
			{
				return rewardTableInfo_;
			}
			/// <summary>
			/// Setter for rewardTableInfo，Use Setter do not directed access value
			/// </summary>
			public void SetRewardTableInfo(game_league_reward_table_info value)
			{
				rewardTableInfo_ = value;
			}
			/// <summary>
			/// Getter for dailyRewardTableInfo，Use Getter do not directed access value
			/// </summary>
			public game_league_daily_reward_table_info GetDailyRewardTableInfo()
			{
				// Returns the held daily reward table itself, not a copy.
				return dailyRewardTableInfo_;
			}
			/// <summary>
			/// Setter for dailyRewardTableInfo，Use Setter do not directed access value
			/// </summary>
			public void SetDailyRewardTableInfo(game_league_daily_reward_table_info value)
			{
				// Stores the given object without copying it. A null value here makes a later
				// Clear throw.
				dailyRewardTableInfo_ = value;
			}
		}
		/// <summary>
		/// Same shape as game_league_info but without the daily reward table.
		/// </summary>
		public class game_amateur_league_info: IObjectBase
		{
			private static TypeInfo game_amateur_league_infoTypeInfo_ = new TypeInfo(57749071, (ushort)1, "tellalix.protocol.game_amateur_league_info");
		
			public static TypeInfo StaticTypeInfo()
			{
				return game_amateur_league_infoTypeInfo_;
			}
		
			/// <summary>
			/// Property values keyed by short, followed by two nested tables that are created empty
			/// with each instance.
			/// </summary>
			private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
			private game_league_race_table_info raceTableInfo_ = new game_league_race_table_info();
			private game_league_reward_table_info rewardTableInfo_ = new game_league_reward_table_info();
		
			public game_amateur_league_info()
			{
			}
		
			public game_amateur_league_info(game_amateur_league_info from)
			{
				MergeFrom(from);
			}
			
			/// <summary>
			/// RTTI - Get TypeInfo for game_amateur_league_info
			/// </summary>
			public TypeInfo RuntimeTypeInfo()
			{
				return StaticTypeInfo();
			}
		
			public IObjectBase NewInstance()
			{
				return new game_amateur_league_info();
			}
		
			public IObjectBase Clone()
			{
				return new game_amateur_league_info(this);
			}
		
			/// <summary>
			/// Clear All 成员
			/// </summary>
			public void Clear()
			{
				propTable_.Clear();
				raceTableInfo_.Clear();
				// Empties the nested tables in place, which also affects any object sharing them.
				rewardTableInfo_.Clear();
			}
		
			public bool Initialized()
			{
				return true;
			}
		
			public int Size()
			{
				int byteSize = 0;
				
				// An empty record measures 4 plus the sizes of its two nested tables; each
				// property adds 6 more.
				byteSize += 4;
				byteSize += 2 * propTable_.Count;
				byteSize += 4 * propTable_.Count;
				byteSize += Internal.Size(raceTableInfo_);
				byteSize += Internal.Size(rewardTableInfo_);
				
				return byteSize;
			}
		
			public void CopyFrom(IObjectBase from)
			{
				CopyFrom((game_amateur_league_info)from);
			}
		
			public void CopyFrom(game_amateur_league_info from)
			{
				if (from == this)
					return;
				Clear();
				MergeFrom(from);
			}
		
			public void MergeFrom(IObjectBase from)
			{
				MergeFrom((game_amateur_league_info)from);
			}
		
			public void MergeFrom(game_amateur_league_info from)
			{
				if (from == this)
					return;
				foreach (KeyValuePair<short, int> pair in from.GetPropTable()) {
					this.SetPropTable(pair.Key, pair.Value);
				}
				// The race table is taken over by reference, so this object and from share it
				// afterwards.
				SetRaceTableInfo(from.GetRaceTableInfo());
				SetRewardTableInfo(from.GetRewardTableInfo());
			}
		
			public bool Serialize(Stream stream)
			{
				BinaryWriter writer = new BinaryWriter(stream);
		
				uint propTableSize = (uint)(propTable_.Count);
				if (!Internal.Serialize(writer, propTableSize)) {
				    return false;
				}
				foreach (KeyValuePair<short, int> pair in propTable_) {
				    if (!Internal.Serialize(writer, pair.Key)) {
				        return false;
				    }
				    if (!Internal.Serialize(writer, pair.Value)) {
				        return false;
				    }
				}
				// The layout is properties, then race, then reward, one nested table shorter than
				// game_league_info, so the two formats are not interchangeable.
				if (!Internal.Serialize(writer, raceTableInfo_)) {
					return false;
				}
				if (!Internal.Serialize(writer, rewardTableInfo_)) {
					return false;
				}
		
				return true;
			}
		
			public bool Deserialize(Stream stream)
			{
				BinaryReader reader = new BinaryReader(stream);
				uint propTableSize;
				if (!Internal.Deserialize(reader, out propTableSize)) {
				    return false;
				}
				
				for (uint propTableIter = 0; propTableIter < propTableSize; ++propTableIter) {
				    short key;
					if (!Internal.Deserialize(reader, out key)) {
					    return false;
					}
					int value;
					if (!Internal.Deserialize(reader, out value)) {
						return false;
					}
					this.SetPropTable(key, value);
				}
				// Reads into the existing race table, adding to any entries it already holds.
				if (!Internal.Deserialize(reader, raceTableInfo_))
				{
					return false;
				}
				if (!Internal.Deserialize(reader, rewardTableInfo_))
				{
					return false;
				}
		
				return true;
			}
			/// <summary>
			/// Getter for propTable，Use Getter do not directed access value
			/// </summary>
			public Dictionary<short, int> GetPropTable()
			{
				return propTable_;
			}
		
			public bool GetPropTable(short key, out int value)
			{
				return propTable_.TryGetValue(key, out value);
			}
			
			public int GetPropTable(short key)
			{
				// Returns 0 for a missing key, the same result as a stored 0.
				int value = 0;
				propTable_.TryGetValue(key, out value);
				return value;
			}
			/// <summary>
			/// Setter for propTable，Use Setter do not directed access value
			/// </summary>
			public void SetPropTable(short key, int value)
			{
				propTable_[key] = value;
			}
			/// <summary>
			/// Getter for raceTableInfo，Use Getter do not directed access value
			/// </summary>
			public game_league_race_table_info GetRaceTableInfo()
			{
				return raceTableInfo_;
			}
			/// <summary>
			/// Setter for raceTableInfo，Use Setter do not directed access value
			/// </summary>
			public void SetRaceTableInfo(game_league_race_table_info value)
			{
				// Stores the given object without copying it. A null value here makes a later
				// Clear throw.
				raceTableInfo_ = value;
			}
			/// <summary>
			/// Getter for rewardTableInfo，Use Getter do not directed access value
			/// </summary>
			public game_league_reward_table_info GetRewardTableInfo()
			{
				return rewardTableInfo_;
			}
			/// <summary>
			/// Setter for rewardTableInfo，Use Setter do not directed access value
			/// </summary>
			public void SetRewardTableInfo(game_league_reward_table_info value)
			{
				rewardTableInfo_ = value;
			}
		}
		/// <summary>
		/// Holds only a short-to-int property table.
		/// </summary>
		public class game_league: IObjectBase
		{
			private static TypeInfo game_leagueTypeInfo_ = new TypeInfo(178688421, (ushort)1, "tellalix.protocol.game_league");
		
			public static TypeInfo StaticTypeInfo()
			{
				return game_leagueTypeInfo_;
			}
		
			/// <summary>
			/// Property values keyed by short; this is the whole of the record's data.
			/// </summary>
			private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
		
			public game_league()
			{
			}
		
			public game_league(game_league from)
			{
				MergeFrom(from);
			}
			
			/// <summary>
			/// RTTI - Get TypeInfo for game_league
			/// </summary>
			public TypeInfo RuntimeTypeInfo()
			{
				return StaticTypeInfo();
			}
		
			public IObjectBase NewInstance()
			{
				return new game_league();
			}
		
			public IObjectBase Clone()
			{
				return new game_league(this);
			}
		
			/// <summary>
			/// Clear All 成员
			/// </summary>
			public void Clear()
			{
				propTable_.Clear();
			}
		
			public bool Initialized()
			{
				return true;
			}
		
			public int Size()
			{
				int byteSize = 0;
				
				// An empty table measures 4, and each property adds 6, a 2-byte key plus a 4-byte
				// int. Five properties therefore give 34.
				byteSize += 4;
				byteSize += 2 * propTable_.Count;
				byteSize += 4 * propTable_.Count;
				
				return byteSize;
			}
		
			public void CopyFrom(IObjectBase from)
			{
				CopyFrom((game_league)from);
			}
		
			public void CopyFrom(game_league from)
			{
				if (from == this)
					return;
				// Clearing first makes the copy replace the properties instead of merging with
				// them.
				Clear();
				MergeFrom(from);
			}
		
			public void MergeFrom(IObjectBase from)
			{
				MergeFrom((game_league)from);
			}
		
			public void MergeFrom(game_league from)
			{
				if (from == this)
					return;
				// Keys from from overwrite matching keys here, and keys only here are kept.
				foreach (KeyValuePair<short, int> pair in from.GetPropTable()) {
					this.SetPropTable(pair.Key, pair.Value);
				}
			}
		
			public bool Serialize(Stream stream)
			{
				BinaryWriter writer = new BinaryWriter(stream);
		
				// Writes a uint count, then each short key followed by its int value.
				uint propTableSize = (uint)(propTable_.Count);
				if (!Internal.Serialize(writer, propTableSize)) {
				    return false;
				}
				foreach (KeyValuePair<short, int> pair in propTable_) {
				    if (!Internal.Serialize(writer, pair.Key)) {
				        return false;
				    }
				    if (!Internal.Serialize(writer, pair.Value)) {
				        return false;
				    }
				}
		
				return true;
			}
		
			public bool Deserialize(Stream stream)
			{
				BinaryReader reader = new BinaryReader(stream);
				uint propTableSize;
				if (!Internal.Deserialize(reader, out propTableSize)) {
				    return false;
				}
				
				// Pairs are added onto the existing properties; a key repeated in the stream keeps
				// the last value read.
				for (uint propTableIter = 0; propTableIter < propTableSize; ++propTableIter) {
				    short key;
					if (!Internal.Deserialize(reader, out key)) {
					    return false;
					}
					int value;
					if (!Internal.Deserialize(reader, out value)) {
						return false;
					}
					this.SetPropTable(key, value);
				}
		
				return true;
			}
			/// <summary>
			/// Getter for propTable，Use Getter do not directed access value
			/// </summary>
			public Dictionary<short, int> GetPropTable()
			{
				// Returns the live dictionary, so edits through it change this object.
				return propTable_;
			}
		
			public bool GetPropTable(short key, out int value)
			{
				return propTable_.TryGetValue(key, out value);
			}
			
			public int GetPropTable(short key)
			{
				// Returns 0 for a missing key; the bool overload reports whether the key exists.
				int value = 0;
				propTable_.TryGetValue(key, out value);
				return value;
			}
			/// <summary>
			/// Setter for propTable，Use Setter do not directed access value
			/// </summary>
			public void SetPropTable(short key, int value)
			{
				// Adds the key, or replaces the value already stored under it.
				propTable_[key] = value;
			}
		}
	}
}
