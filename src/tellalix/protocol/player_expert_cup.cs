/*
 * Defines serializable message types built from short-keyed tables. Some types are flat and hold
 * int values, sometimes with a second table of text values. The others map short keys to nested
 * messages, and the rank summary nests them three levels deep. Every class implements IObjectBase
 * the same way: Clear empties its tables, MergeFrom overwrites matching keys from another
 * instance, CopyFrom clears and then merges, and Clone goes through the copy constructor.
 * Serialize writes each table as a uint entry count followed by its key/value pairs, and
 * Deserialize reads that exact layout back, so Size, Serialize and Deserialize must change
 * together.
 */
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;

namespace tellalix.protocol {
	/// <summary>
	/// A flat record with two short-keyed tables, one of int values and one of text values. It is
	/// the value type stored in player_expert_cup_position_table_info. On the wire the int table
	/// comes first and the text table second.
	/// </summary>
	public class player_expert_cup_position_car_info : IObjectBase {

		/// <summary>
		/// Int values by key; setting a key that already exists replaces its value, so each key
		/// appears once on the wire.
		/// </summary>
		private Dictionary<short, int> propTable_ = new Dictionary<short,int>();

		private Dictionary<short, string> textTable_ = new Dictionary<short,string>();


		public player_expert_cup_position_car_info() { }

		/// <summary>
		/// The new instance starts empty, so merging here amounts to a full copy. The values are
		/// ints and strings, so the copy shares nothing that can be changed in place.
		/// </summary>
		public player_expert_cup_position_car_info(player_expert_cup_position_car_info from) {
			MergeFrom(from);
		}

		/// <summary>
		/// Built once by the static initializer and shared by every instance; RuntimeTypeInfo
		/// returns this same object.
		/// </summary>
		private static TypeInfo player_expert_cup_position_car_infoTypeInfo_ = new TypeInfo(160086191u,1,"tellalix.protocol.player_expert_cup_position_car_info");

		public static TypeInfo StaticTypeInfo() {

			return player_expert_cup_position_car_infoTypeInfo_;

		}

		// implement IObjectBase
		public TypeInfo RuntimeTypeInfo() {
			return StaticTypeInfo();
		}

		/// <summary>
		/// Returns an empty instance of the same type, unlike Clone, which also carries over the
		/// entries.
		/// </summary>
		public IObjectBase NewInstance() {
			return new player_expert_cup_position_car_info();
		}

		public IObjectBase Clone() {
			return new player_expert_cup_position_car_info(this);
		}

		public void Clear() {
			propTable_.Clear();
			textTable_.Clear();
		}

		// isInitialized is always true
		public bool Initialized() {
			return true;
		}

		/// <summary>
		/// Mirrors the Serialize layout: one Size4Byte for each table's count, one Size2Byte per
		/// key, one Size4Byte per int value and SizeUnicodeString per text. With 2 ints and the
		/// text "ab", the total is 2×Size4Byte + 2×Size2Byte + 2×Size4Byte + Size2Byte +
		/// SizeUnicodeString("ab").
		/// </summary>
		public int Size() {
			int size = 0;
			size += Internal.Size4Byte;
			size += Internal.Size2Byte * propTable_.Count;
			size += Internal.Size4Byte * propTable_.Count;
			size += Internal.Size4Byte;
			size += Internal.Size2Byte * textTable_.Count;
			foreach(KeyValuePair<short,string> kv in textTable_)
				size += Internal.SizeUnicodeString(kv.Value);
			return size;
		}

		public void CopyFrom(IObjectBase from) {
			// The cast throws when from is another IObjectBase type. A null from passes the cast,
			// clears this object and then throws inside MergeFrom.
			CopyFrom((player_expert_cup_position_car_info)from);
		}

		public void CopyFrom(player_expert_cup_position_car_info from) {
			// Without this check, Clear would empty the source before MergeFrom read it, and the
			// object would end up empty.
			if(from == this) { return ;}
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from) {
			MergeFrom((player_expert_cup_position_car_info)from);
		}

		/// <summary>
		/// Adds or overwrites each key from the source; keys that exist only in this object are
		/// kept.
		/// </summary>
		public void MergeFrom(player_expert_cup_position_car_info from)
		{
			// Merging an instance into itself changes nothing, so it returns at once.
			if(from == this) { return ;}
			foreach(KeyValuePair<short,int> kv in from.GetPropTable()) {
				SetPropTable(kv.Key, kv.Value);
			}
			foreach(KeyValuePair<short,string> kv in from.GetTextTable()) {
				SetTextTable(kv.Key, kv.Value);
			}
		}

		/// <summary>
		/// Stops at the first write that Internal reports as failed and returns false, leaving
		/// whatever was already written on the stream.
		/// </summary>
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			// The count precedes the pairs so that Deserialize knows how many key/value pairs to
			// read.
			uint propTable_size =(uint) propTable_.Count;
			if(!Internal.Serialize(writer, propTable_size)) {return false;}
			// Pairs come out in dictionary enumeration order; Deserialize only rebuilds the map
			// and does not depend on that order.
			foreach(KeyValuePair<short,int> kv in propTable_)
			{
				if(!Internal.Serialize(writer, kv.Key)) { return false; }
				if(!Internal.Serialize(writer, kv.Value)) { return false; }
			}
			uint textTable_size =(uint) textTable_.Count;
			if(!Internal.Serialize(writer, textTable_size)) {return false;}
			foreach(KeyValuePair<short,string> kv in textTable_)
			{
				if(!Internal.Serialize(writer, kv.Key)) { return false; }
				if(!Internal.SerializeUnicodeString(writer, kv.Value)) { return false; }
			}

			return true;
		}

		/// <summary>
		/// Does not clear first, so the entries it reads are merged into the existing ones. A key
		/// that repeats in the stream keeps its last value. On failure it returns false and keeps
		/// the entries it has already read.
		/// </summary>
		public bool Deserialize(Stream stream)
		{
			BinaryReader reader = new BinaryReader(stream);
			uint propTable_size=0;
			if(!Internal.Deserialize(reader, out propTable_size)) { return false; }
			// A count of 0 skips the loop and leaves the table as it was.
			for(uint i = 0; i < propTable_size; ++i)
			{
				short propTable_key;
				int propTable_value;
				if(!Internal.Deserialize(reader, out propTable_key)) { return false; }
				if(!Internal.Deserialize(reader, out propTable_value)) { return false; }
				SetPropTable(propTable_key, propTable_value);
			}
			uint textTable_size=0;
			if(!Internal.Deserialize(reader, out textTable_size)) { return false; }
			for(uint i = 0; i < textTable_size; ++i)
			{
				short textTable_key;
				string textTable_value;
				if(!Internal.Deserialize(reader, out textTable_key)) { return false; }
				if(!Internal.DeserializeUnicodeString(reader, out textTable_value)) { return false; }
				SetTextTable(textTable_key, textTable_value);
			}

			return true;
		}

		/// <summary>
		/// Returns the live dictionary, not a copy; any change made through it is seen by Size,
		/// Serialize and MergeFrom.
		/// </summary>
		public Dictionary<short, int> GetPropTable() {
			return propTable_;
		}
		/// <summary>
		/// Use this overload when a missing key must be told apart from a stored 0.
		/// </summary>
		public bool GetPropTable(short key, out int value) {
			return propTable_.TryGetValue(key, out value);
		}
		/// <summary>
		/// Returns 0 for a missing key, which looks the same as a stored 0.
		/// </summary>
		public int GetPropTable(short key) {
			int value = default(int);
			propTable_.TryGetValue(key, out value);
			return value;
		}
		public void SetPropTable(short key, int value) {
			this.propTable_[key] = value;
		}
		public Dictionary<short, string> GetTextTable() {
			return textTable_;
		}
		/// <summary>
		/// Returns false and sets value to null when the key is missing.
		/// </summary>
		public bool GetTextTable(short key, out string value) {
			return textTable_.TryGetValue(key, out value);
		}
		public string GetTextTable(short key) {
			string value = string.Empty;
			// TryGetValue sets value to null on a miss, so it is reset here; callers get
			// string.Empty and never null for a missing key.
			if (!textTable_.TryGetValue(key, out value)) value = string.Empty;
			return value;
		}
		/// <summary>
		/// Stores any string as given.
		/// </summary>
		public void SetTextTable(short key, string value) {
			this.textTable_[key] = value;
		}
	}

	/// <summary>
	/// Maps short keys to nested player_expert_cup_position_car_info records; Serialize and
	/// Deserialize handle each nested record as one unit right after its key.
	/// </summary>
	public class player_expert_cup_position_table_info : IObjectBase {

		/// <summary>
		/// Values are held by reference, so one nested record can sit under several keys or in
		/// several tables.
		/// </summary>
		private Dictionary<short, player_expert_cup_position_car_info> positionTable_ = new Dictionary<short,player_expert_cup_position_car_info>();


		public player_expert_cup_position_table_info() { }

		/// <summary>
		/// The dictionary is new, but MergeFrom stores the same nested objects. For example,
		/// changing a car record in a clone also changes the record seen by the source.
		/// </summary>
		public player_expert_cup_position_table_info(player_expert_cup_position_table_info from) {
			MergeFrom(from);
		}

		private static TypeInfo player_expert_cup_position_table_infoTypeInfo_ = new TypeInfo(235582047u,1,"tellalix.protocol.player_expert_cup_position_table_info");

		public static TypeInfo StaticTypeInfo() {

			return player_expert_cup_position_table_infoTypeInfo_;

		}

		// implement IObjectBase
		public TypeInfo RuntimeTypeInfo() {
			return StaticTypeInfo();
		}

		public IObjectBase NewInstance() {
			return new player_expert_cup_position_table_info();
		}

		public IObjectBase Clone() {
			return new player_expert_cup_position_table_info(this);
		}

		public void Clear() {
			positionTable_.Clear();
		}

		// isInitialized is always true
		public bool Initialized() {
			return true;
		}

		/// <summary>
		/// Adds the count, one Size2Byte per key and Internal.Size for each nested record. With two
		/// records of sizes a and b, this gives Size4Byte + 2×Size2Byte + a + b.
		/// </summary>
		public int Size() {
			int size = 0;
			size += Internal.Size4Byte;
			size += Internal.Size2Byte * positionTable_.Count;
			foreach(KeyValuePair<short,player_expert_cup_position_car_info> kv in positionTable_)
				size += Internal.Size(kv.Value);
			return size;
		}

		public void CopyFrom(IObjectBase from) {
			CopyFrom((player_expert_cup_position_table_info)from);
		}

		public void CopyFrom(player_expert_cup_position_table_info from) {
			if(from == this) { return ;}
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from) {
			MergeFrom((player_expert_cup_position_table_info)from);
		}

		public void MergeFrom(player_expert_cup_position_table_info from)
		{
			if(from == this) { return ;}
			foreach(KeyValuePair<short,player_expert_cup_position_car_info> kv in from.GetPositionTable()) {
				// Copies the reference only; the nested record is shared with the source
				// afterwards.
				SetPositionTable(kv.Key, kv.Value);
			}
		}

		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			uint positionTable_size =(uint) positionTable_.Count;
			if(!Internal.Serialize(writer, positionTable_size)) {return false;}
			foreach(KeyValuePair<short,player_expert_cup_position_car_info> kv in positionTable_)
			{
				if(!Internal.Serialize(writer, kv.Key)) { return false; }
				// The nested record is written in full straight after its key, with no separate
				// length in front of it.
				if(!Internal.Serialize(writer, kv.Value)) { return false; }
			}

			return true;
		}

		public bool Deserialize(Stream stream)
		{
			BinaryReader reader = new BinaryReader(stream);
			uint positionTable_size=0;
			if(!Internal.Deserialize(reader, out positionTable_size)) { return false; }
			for(uint i = 0; i < positionTable_size; ++i)
			{
				short positionTable_key;
				// A fresh record is created on every pass because it is stored by reference;
				// reusing one object would leave every key pointing at the last record read.
				player_expert_cup_position_car_info positionTable_value = new player_expert_cup_position_car_info();
				if(!Internal.Deserialize(reader, out positionTable_key)) { return false; }
				// Internal fills the record it is given instead of returning a new one through
				// out.
				if(!Internal.Deserialize(reader, positionTable_value)) { return false; }
				SetPositionTable(positionTable_key, positionTable_value);
			}

			return true;
		}

		public Dictionary<short, player_expert_cup_position_car_info> GetPositionTable() {
			return positionTable_;
		}
		/// <summary>
		/// Returns false and a null value for a missing key; this type has no overload that returns
		/// a default value.
		/// </summary>
		public bool GetPositionTable(short key, out player_expert_cup_position_car_info value) {
			return positionTable_.TryGetValue(key, out value);
		}
		public void SetPositionTable(short key, player_expert_cup_position_car_info value) {
			this.positionTable_[key] = value;
		}
	}

	/// <summary>
	/// A record with only an int table. Its wire layout matches the int part of
	/// player_expert_cup_position_car_info, and player_expert_cup_rank_table_info stores it as a
	/// value.
	/// </summary>
	public class player_expert_cup_rank_info : IObjectBase {

		private Dictionary<short, int> propTable_ = new Dictionary<short,int>();


		public player_expert_cup_rank_info() { }

		public player_expert_cup_rank_info(player_expert_cup_rank_info from) {
			MergeFrom(from);
		}

		private static TypeInfo player_expert_cup_rank_infoTypeInfo_ = new TypeInfo(118489279u,1,"tellalix.protocol.player_expert_cup_rank_info");

		public static TypeInfo StaticTypeInfo() {

			return player_expert_cup_rank_infoTypeInfo_;

		}

		// implement IObjectBase
		public TypeInfo RuntimeTypeInfo() {
			return StaticTypeInfo();
		}

		public IObjectBase NewInstance() {
			return new player_expert_cup_rank_info();
		}

		public IObjectBase Clone() {
			return new player_expert_cup_rank_info(this);
		}

		public void Clear() {
			propTable_.Clear();
		}

		// isInitialized is always true
		public bool Initialized() {
			return true;
		}

		/// <summary>
		/// With 3 entries the size is Size4Byte + 3×Size2Byte + 3×Size4Byte.
		/// </summary>
		public int Size() {
			int size = 0;
			size += Internal.Size4Byte;
			size += Internal.Size2Byte * propTable_.Count;
			size += Internal.Size4Byte * propTable_.Count;
			return size;
		}

		public void CopyFrom(IObjectBase from) {
			CopyFrom((player_expert_cup_rank_info)from);
		}

		public void CopyFrom(player_expert_cup_rank_info from) {
			if(from == this) { return ;}
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from) {
			MergeFrom((player_expert_cup_rank_info)from);
		}

		/// <summary>
		/// Overwrites matching keys and keeps the rest; merging into itself is a no-op.
		/// </summary>
		public void MergeFrom(player_expert_cup_rank_info from)
		{
			if(from == this) { return ;}
			foreach(KeyValuePair<short,int> kv in from.GetPropTable()) {
				SetPropTable(kv.Key, kv.Value);
			}
		}

		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			uint propTable_size =(uint) propTable_.Count;
			if(!Internal.Serialize(writer, propTable_size)) {return false;}
			foreach(KeyValuePair<short,int> kv in propTable_)
			{
				if(!Internal.Serialize(writer, kv.Key)) { return false; }
				if(!Internal.Serialize(writer, kv.Value)) { return false; }
			}

			return true;
		}

		/// <summary>
		/// Merges into the existing entries as well; a key that repeats in the stream keeps its
		/// last value.
		/// </summary>
		public bool Deserialize(Stream stream)
		{
			BinaryReader reader = new BinaryReader(stream);
			uint propTable_size=0;
			if(!Internal.Deserialize(reader, out propTable_size)) { return false; }
			for(uint i = 0; i < propTable_size; ++i)
			{
				short propTable_key;
				int propTable_value;
				if(!Internal.Deserialize(reader, out propTable_key)) { return false; }
				if(!Internal.Deserialize(reader, out propTable_value)) { return false; }
				SetPropTable(propTable_key, propTable_value);
			}

			return true;
		}

		public Dictionary<short, int> GetPropTable() {
			return propTable_;
		}
		public bool GetPropTable(short key, out int value) {
			return propTable_.TryGetValue(key, out value);
		}
		/// <summary>
		/// A missing key gives 0; use the bool overload to detect absence.
		/// </summary>
		public int GetPropTable(short key) {
			int value = default(int);
			propTable_.TryGetValue(key, out value);
			return value;
		}
		public void SetPropTable(short key, int value) {
			this.propTable_[key] = value;
		}
	}

	/// <summary>
	/// The middle level of the rank nesting: short keys map to player_expert_cup_rank_info records,
	/// and player_expert_cup_rank_summary_table_info groups tables of this type.
	/// </summary>
	public class player_expert_cup_rank_table_info : IObjectBase {

		private Dictionary<short, player_expert_cup_rank_info> rankTable_ = new Dictionary<short,player_expert_cup_rank_info>();


		public player_expert_cup_rank_table_info() { }

		/// <summary>
		/// Shares the nested player_expert_cup_rank_info objects with the source, as MergeFrom
		/// copies references.
		/// </summary>
		public player_expert_cup_rank_table_info(player_expert_cup_rank_table_info from) {
			MergeFrom(from);
		}

		private static TypeInfo player_expert_cup_rank_table_infoTypeInfo_ = new TypeInfo(96035023u,1,"tellalix.protocol.player_expert_cup_rank_table_info");

		public static TypeInfo StaticTypeInfo() {

			return player_expert_cup_rank_table_infoTypeInfo_;

		}

		// implement IObjectBase
		public TypeInfo RuntimeTypeInfo() {
			return StaticTypeInfo();
		}

		public IObjectBase NewInstance() {
			return new player_expert_cup_rank_table_info();
		}

		public IObjectBase Clone() {
			return new player_expert_cup_rank_table_info(this);
		}

		public void Clear() {
			rankTable_.Clear();
		}

		// isInitialized is always true
		public bool Initialized() {
			return true;
		}

		/// <summary>
		/// Sums the count, the keys and Internal.Size of each nested rank record.
		/// </summary>
		public int Size() {
			int size = 0;
			size += Internal.Size4Byte;
			size += Internal.Size2Byte * rankTable_.Count;
			foreach(KeyValuePair<short,player_expert_cup_rank_info> kv in rankTable_)
				size += Internal.Size(kv.Value);
			return size;
		}

		public void CopyFrom(IObjectBase from) {
			CopyFrom((player_expert_cup_rank_table_info)from);
		}

		public void CopyFrom(player_expert_cup_rank_table_info from) {
			if(from == this) { return ;}
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from) {
			MergeFrom((player_expert_cup_rank_table_info)from);
		}

		public void MergeFrom(player_expert_cup_rank_table_info from)
		{
			if(from == this) { return ;}
			foreach(KeyValuePair<short,player_expert_cup_rank_info> kv in from.GetRankTable()) {
				SetRankTable(kv.Key, kv.Value);
			}
		}

		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			uint rankTable_size =(uint) rankTable_.Count;
			if(!Internal.Serialize(writer, rankTable_size)) {return false;}
			foreach(KeyValuePair<short,player_expert_cup_rank_info> kv in rankTable_)
			{
				if(!Internal.Serialize(writer, kv.Key)) { return false; }
				// Each nested rank record follows its key directly in the stream.
				if(!Internal.Serialize(writer, kv.Value)) { return false; }
			}

			return true;
		}

		public bool Deserialize(Stream stream)
		{
			BinaryReader reader = new BinaryReader(stream);
			uint rankTable_size=0;
			if(!Internal.Deserialize(reader, out rankTable_size)) { return false; }
			for(uint i = 0; i < rankTable_size; ++i)
			{
				short rankTable_key;
				// Created anew on every pass so that each key ends up with its own record.
				player_expert_cup_rank_info rankTable_value = new player_expert_cup_rank_info();
				if(!Internal.Deserialize(reader, out rankTable_key)) { return false; }
				if(!Internal.Deserialize(reader, rankTable_value)) { return false; }
				SetRankTable(rankTable_key, rankTable_value);
			}

			return true;
		}

		public Dictionary<short, player_expert_cup_rank_info> GetRankTable() {
			return rankTable_;
		}
		public bool GetRankTable(short key, out player_expert_cup_rank_info value) {
			return rankTable_.TryGetValue(key, out value);
		}
		public void SetRankTable(short key, player_expert_cup_rank_info value) {
			this.rankTable_[key] = value;
		}
	}

	/// <summary>
	/// The top level of the rank nesting. It maps short keys to player_expert_cup_rank_table_info,
	/// which in turn maps keys to player_expert_cup_rank_info. One Serialize call therefore writes
	/// all three levels.
	/// </summary>
	public class player_expert_cup_rank_summary_table_info : IObjectBase {

		/// <summary>
		/// Holds nested tables by reference, so Clone and CopyFrom share every inner level with the
		/// source.
		/// </summary>
		private Dictionary<short, player_expert_cup_rank_table_info> rankSummaryTable_ = new Dictionary<short,player_expert_cup_rank_table_info>();


		public player_expert_cup_rank_summary_table_info() { }

		public player_expert_cup_rank_summary_table_info(player_expert_cup_rank_summary_table_info from) {
			MergeFrom(from);
		}

		private static TypeInfo player_expert_cup_rank_summary_table_infoTypeInfo_ = new TypeInfo(131274719u,1,"tellalix.protocol.player_expert_cup_rank_summary_table_info");

		public static TypeInfo StaticTypeInfo() {

			return player_expert_cup_rank_summary_table_infoTypeInfo_;

		}

		// implement IObjectBase
		public TypeInfo RuntimeTypeInfo() {
			return StaticTypeInfo();
		}

		public IObjectBase NewInstance() {
			return new player_expert_cup_rank_summary_table_info();
		}

		public IObjectBase Clone() {
			return new player_expert_cup_rank_summary_table_info(this);
		}

		public void Clear() {
			rankSummaryTable_.Clear();
		}

		// isInitialized is always true
		public bool Initialized() {
			return true;
		}

		/// <summary>
		/// The recursive Internal.Size calls cover both nested levels. Two tables holding 1 and 2
		/// records add 2×Size2Byte, plus each table's own count, keys and record sizes.
		/// </summary>
		public int Size() {
			int size = 0;
			size += Internal.Size4Byte;
			size += Internal.Size2Byte * rankSummaryTable_.Count;
			foreach(KeyValuePair<short,player_expert_cup_rank_table_info> kv in rankSummaryTable_)
				size += Internal.Size(kv.Value);
			return size;
		}

		public void CopyFrom(IObjectBase from) {
			CopyFrom((player_expert_cup_rank_summary_table_info)from);
		}

		public void CopyFrom(player_expert_cup_rank_summary_table_info from) {
			if(from == this) { return ;}
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from) {
			MergeFrom((player_expert_cup_rank_summary_table_info)from);
		}

		public void MergeFrom(player_expert_cup_rank_summary_table_info from)
		{
			if(from == this) { return ;}
			foreach(KeyValuePair<short,player_expert_cup_rank_table_info> kv in from.GetRankSummaryTable()) {
				// Only the reference to the nested table is copied; its inner records stay shared
				// too.
				SetRankSummaryTable(kv.Key, kv.Value);
			}
		}

		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			uint rankSummaryTable_size =(uint) rankSummaryTable_.Count;
			if(!Internal.Serialize(writer, rankSummaryTable_size)) {return false;}
			foreach(KeyValuePair<short,player_expert_cup_rank_table_info> kv in rankSummaryTable_)
			{
				if(!Internal.Serialize(writer, kv.Key)) { return false; }
				if(!Internal.Serialize(writer, kv.Value)) { return false; }
			}

			return true;
		}

		public bool Deserialize(Stream stream)
		{
			BinaryReader reader = new BinaryReader(stream);
			uint rankSummaryTable_size=0;
			if(!Internal.Deserialize(reader, out rankSummaryTable_size)) { return false; }
			for(uint i = 0; i < rankSummaryTable_size; ++i)
			{
				short rankSummaryTable_key;
				// A fresh nested table is allocated before each key is read, and Internal fills it
				// in place.
				player_expert_cup_rank_table_info rankSummaryTable_value = new player_expert_cup_rank_table_info();
				if(!Internal.Deserialize(reader, out rankSummaryTable_key)) { return false; }
				if(!Internal.Deserialize(reader, rankSummaryTable_value)) { return false; }
				SetRankSummaryTable(rankSummaryTable_key, rankSummaryTable_value);
			}

			return true;
		}

		public Dictionary<short, player_expert_cup_rank_table_info> GetRankSummaryTable() {
			return rankSummaryTable_;
		}
		public bool GetRankSummaryTable(short key, out player_expert_cup_rank_table_info value) {
			return rankSummaryTable_.TryGetValue(key, out value);
		}
		public void SetRankSummaryTable(short key, player_expert_cup_rank_table_info value) {
			this.rankSummaryTable_[key] = value;
		}
	}

	/// <summary>
	/// The same two-table shape as player_expert_cup_position_car_info, plus named key constants in
	/// PROPERTY.
	/// </summary>
	public class player_expert_cup_class_rank_info : IObjectBase {
		// OTHER_PLAYER_NAME and OTHER_PLAYER_COUNTRY are text keys.
		public static class PROPERTY {
			/// <summary>
			/// These constants only alias prop values. Nothing here checks that a key goes into the
			/// matching table, so a text key given to SetPropTable is stored there all the same.
			/// </summary>
			public const short CAR = prop.car_no;
			public const short CAR_LEVEL = prop.car_lv;
			public const short OTHER_PLAYER_COUNTRY = prop.country_code;
			public const short OTHER_PLAYER_NAME = prop.nickname;
			public const short PRIZE_COUNT = prop.reward_count;
			public const short PRIZE_TYPE = prop.reward_type_no;
			public const short RACE_TIME = prop.race_time;
			public const short USER_NO_FORMAT_API_HIGH = prop.player_no_high;
			public const short USER_NO_FORMAT_API_LOW = prop.player_no_low;
		}

		/// <summary>
		/// Int values keyed by the PROPERTY constants or any other short.
		/// </summary>
		private Dictionary<short, int> propTable_ = new Dictionary<short,int>();

		/// <summary>
		/// Text values by key; Size counts each one with SizeUnicodeString.
		/// </summary>
		private Dictionary<short, string> textTable_ = new Dictionary<short,string>();


		public player_expert_cup_class_rank_info() { }

		public player_expert_cup_class_rank_info(player_expert_cup_class_rank_info from) {
			MergeFrom(from);
		}

		private static TypeInfo player_expert_cup_class_rank_infoTypeInfo_ = new TypeInfo(241613471u,1,"tellalix.protocol.player_expert_cup_class_rank_info");

		public static TypeInfo StaticTypeInfo() {

			return player_expert_cup_class_rank_infoTypeInfo_;

		}

		// implement IObjectBase
		public TypeInfo RuntimeTypeInfo() {
			return StaticTypeInfo();
		}

		public IObjectBase NewInstance() {
			return new player_expert_cup_class_rank_info();
		}

		public IObjectBase Clone() {
			return new player_expert_cup_class_rank_info(this);
		}

		public void Clear() {
			propTable_.Clear();
			textTable_.Clear();
		}

		// isInitialized is always true
		public bool Initialized() {
			return true;
		}

		/// <summary>
		/// The same layout as player_expert_cup_position_car_info: a count plus keys and ints for
		/// the int table, then a count plus keys and strings for the text table.
		/// </summary>
		public int Size() {
			int size = 0;
			size += Internal.Size4Byte;
			size += Internal.Size2Byte * propTable_.Count;
			size += Internal.Size4Byte * propTable_.Count;
			size += Internal.Size4Byte;
			size += Internal.Size2Byte * textTable_.Count;
			foreach(KeyValuePair<short,string> kv in textTable_)
				size += Internal.SizeUnicodeString(kv.Value);
			return size;
		}

		public void CopyFrom(IObjectBase from) {
			CopyFrom((player_expert_cup_class_rank_info)from);
		}

		public void CopyFrom(player_expert_cup_class_rank_info from) {
			// Skipping self-copy keeps Clear from wiping out the source before it is read.
			if(from == this) { return ;}
			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(IObjectBase from) {
			MergeFrom((player_expert_cup_class_rank_info)from);
		}

		public void MergeFrom(player_expert_cup_class_rank_info from)
		{
			if(from == this) { return ;}
			foreach(KeyValuePair<short,int> kv in from.GetPropTable()) {
				SetPropTable(kv.Key, kv.Value);
			}
			foreach(KeyValuePair<short,string> kv in from.GetTextTable()) {
				SetTextTable(kv.Key, kv.Value);
			}
		}

		/// <summary>
		/// Writes the int table and then the text table, each with its count first. Deserialize
		/// relies on this order.
		/// </summary>
		public bool Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			uint propTable_size =(uint) propTable_.Count;
			if(!Internal.Serialize(writer, propTable_size)) {return false;}
			foreach(KeyValuePair<short,int> kv in propTable_)
			{
				if(!Internal.Serialize(writer, kv.Key)) { return false; }
				if(!Internal.Serialize(writer, kv.Value)) { return false; }
			}
			uint textTable_size =(uint) textTable_.Count;
			if(!Internal.Serialize(writer, textTable_size)) {return false;}
			foreach(KeyValuePair<short,string> kv in textTable_)
			{
				if(!Internal.Serialize(writer, kv.Key)) { return false; }
				if(!Internal.SerializeUnicodeString(writer, kv.Value)) { return false; }
			}

			return true;
		}

		/// <summary>
		/// Reads both tables in the order they were written. A failure part-way leaves the entries
		/// read so far and returns false.
		/// </summary>
		public bool Deserialize(Stream stream)
		{
			BinaryReader reader = new BinaryReader(stream);
			uint propTable_size=0;
			if(!Internal.Deserialize(reader, out propTable_size)) { return false; }
			for(uint i = 0; i < propTable_size; ++i)
			{
				short propTable_key;
				int propTable_value;
				if(!Internal.Deserialize(reader, out propTable_key)) { return false; }
				if(!Internal.Deserialize(reader, out propTable_value)) { return false; }
				SetPropTable(propTable_key, propTable_value);
			}
			uint textTable_size=0;
			if(!Internal.Deserialize(reader, out textTable_size)) { return false; }
			for(uint i = 0; i < textTable_size; ++i)
			{
				short textTable_key;
				string textTable_value;
				if(!Internal.Deserialize(reader, out textTable_key)) { return false; }
				if(!Internal.DeserializeUnicodeString(reader, out textTable_value)) { return false; }
				SetTextTable(textTable_key, textTable_value);
			}

			return true;
		}

		public Dictionary<short, int> GetPropTable() {
			return propTable_;
		}
		public bool GetPropTable(short key, out int value) {
			return propTable_.TryGetValue(key, out value);
		}
		public int GetPropTable(short key) {
			int value = default(int);
			propTable_.TryGetValue(key, out value);
			return value;
		}
		public void SetPropTable(short key, int value) {
			this.propTable_[key] = value;
		}
		public Dictionary<short, string> GetTextTable() {
			return textTable_;
		}
		public bool GetTextTable(short key, out string value) {
			return textTable_.TryGetValue(key, out value);
		}
		public string GetTextTable(short key) {
			string value = string.Empty;
			// Turns a miss into string.Empty, so a missing name or country reads the same as a
			// stored empty one.
			if (!textTable_.TryGetValue(key, out value)) value = string.Empty;
			return value;
		}
		public void SetTextTable(short key, string value) {
			this.textTable_[key] = value;
		}
	}
}
