/*
 * Clan protocol messages, each implementing IObjectBase the same way: data sits in arrays,
 * Int16-keyed dictionaries, scalars or nested messages. Copying is built on MergeFrom, and a
 * Serialize/Deserialize pair writes and reads the fields in one fixed order that Size follows.
 * Every collection goes on the wire as a UInt32 count followed by its entries. Deserialize reads
 * them back in the same order and returns false at the first failed read. The messages nest: a
 * result holds two clan_simple_info, a table maps Int64 keys to player_clan_rent_car_info, and a
 * list holds clan_match_record_info. Copies share nested objects by reference instead of cloning
 * them.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using SpringCat.NET.Wave;

namespace tellalix.protocol {

//--
//-- clan_match_record_list_info
//--
public class clan_match_record_list_info : IObjectBase {
	public clan_match_record_list_info(){
	}
	/// <summary>
	/// Merging into the new empty array gives a copy whose array is new, but whose elements are the
	/// same clan_match_record_info objects held by from.
	/// </summary>
	public clan_match_record_list_info(clan_match_record_list_info from) {
		MergeFrom(from);
	}
	/// <summary>
	/// One descriptor shared by all instances; RuntimeTypeInfo just forwards to StaticTypeInfo, so
	/// both return this same object.
	/// </summary>
	private static TypeInfo clan_match_record_list_infoTypeInfo_ = new TypeInfo(161716239, 1, "tellalix.protocol.clan_match_record_list_info");
	public static TypeInfo StaticTypeInfo() {
		return clan_match_record_list_infoTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo() {
		return StaticTypeInfo();
	}
	/// <summary>
	/// Returns an empty object of the same type, while Clone copies the contents through the copy
	/// constructor.
	/// </summary>
	public IObjectBase NewInstance() {
		return new clan_match_record_list_info();
	}
	public IObjectBase Clone() {
		return new clan_match_record_list_info(this);
	}
	/// <summary>
	/// Resizing to zero puts a new empty array in the field; a caller still holding the old array
	/// from GetRecordList keeps its contents.
	/// </summary>
	public void Clear() {
		Array.Resize(ref recordList_, 0);
	}
	/// <summary>
	/// Always true, because no field here is required, so even an empty object counts as complete.
	/// </summary>
	public Boolean Initialized() {
		return true;
	}
	/// <summary>
	/// Four bytes for the count plus each record's own size; with no records the result is 4.
	/// </summary>
	public int Size() {
		int _size = 0;
		_size += 4; // (int32) size
		for(UInt32 ri=0; ri<(UInt32)recordList_.Length; ++ri)
			_size += Internal.Size(recordList_[ri]);
		return _size;
	}
	public void CopyFrom(IObjectBase from) {
		// The cast throws InvalidCastException when from is a different IObjectBase type.
		CopyFrom((clan_match_record_list_info)from);
	}
	public void CopyFrom(clan_match_record_list_info from) {
		// Without this guard, Clear would empty the source before MergeFrom read it, and the
		// object would end up with no records.
		if(System.Object.ReferenceEquals(from, this)) {
			return;
		}
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from) {
		MergeFrom((clan_match_record_list_info)from);
	}
	/// <summary>
	/// Appends rather than replaces: with 2 records here and 3 in from, the array grows to 5, and
	/// from's records fill indexes 2 to 4 by reference.
	/// </summary>
	public void MergeFrom(clan_match_record_list_info from) {
		// Merging into itself returns early; otherwise the array would double with copies of its
		// own entries.
		if(System.Object.ReferenceEquals(from, this)) {
			return;
		}
		int _size = recordList_.Length;
		Array.Resize(ref recordList_, _size + from.recordList_.Length);
		Array.Copy(from.recordList_, 0, recordList_, _size, from.recordList_.Length);
	}
	/// <summary>
	/// Writes the count, then each record in array order, and returns false as soon as a helper
	/// fails, without undoing earlier writes.
	/// </summary>
	public Boolean Serialize(System.IO.Stream stream) {
		System.IO.BinaryWriter output = new System.IO.BinaryWriter(stream);
		UInt32 recordListCount = (UInt32)recordList_.Length;
		if(!Internal.Serialize(output, recordListCount)) {
			return false;
		}
		for(UInt32 ri=0; ri<recordListCount; ++ri)
			if(!Internal.Serialize(output, recordList_[ri])) {
				return false;
			}
		return true;
	}
	/// <summary>
	/// Records are collected in a temporary list and stored only after every read succeeds. On
	/// failure recordList_ keeps its earlier contents; on success it replaces them rather than
	/// appending.
	/// </summary>
	public Boolean Deserialize(System.IO.Stream stream) {
		System.IO.BinaryReader input = new System.IO.BinaryReader(stream);
		UInt32 recordListLength = 0;
		if(!Internal.Deserialize(input, out recordListLength)) {
			return false;
		}
		List<clan_match_record_info> recordList = new List<clan_match_record_info>();
		for(UInt32 ri=0; ri<recordListLength; ++ri) {
			// A fresh object per element, so each decoded record is a distinct instance.
			clan_match_record_info newRecordList = new clan_match_record_info();
			if(!Internal.Deserialize(input, newRecordList)) {
				return false;
			}
			recordList.Add(newRecordList);
		}
		recordList_ = recordList.ToArray();
		return true;
	}
	/// <summary>
	/// Returns the live array, so editing its slots changes this object. Add and Remove replace the
	/// array, so a reference held from here goes stale after them.
	/// </summary>
	public clan_match_record_info[] GetRecordList() {
		return this.recordList_;
	}
	/// <summary>
	/// An index outside the array throws IndexOutOfRangeException.
	/// </summary>
	public clan_match_record_info GetRecordList(int index) {
		return this.recordList_[ index ];
	}
	/// <summary>
	/// Stores the caller's array itself, not a copy. Size, Serialize and the Add and Remove methods
	/// read its Length, so it must not be null.
	/// </summary>
	public void SetRecordList(clan_match_record_info[] recordList) {
		this.recordList_ = recordList;
	}
	/// <summary>
	/// Grows the array by one per call, copying every existing entry each time.
	/// </summary>
	public void AddRecordList(clan_match_record_info recordList) {
		Array.Resize(ref this.recordList_, this.recordList_.Length+1);
		this.recordList_[this.recordList_.Length-1] = recordList;
	}
	/// <summary>
	/// Matches by reference, not by value, and removes only the first match. Example: removing B
	/// from [A, B, C] stops at i = 1, shifts C left to give [A, C, C], then shrinks to [A, C].
	/// </summary>
	public void RemoveRecordList(clan_match_record_info recordList) {
		int recordListArrayLength = this.recordList_.Length;
		int i;
		for(i=0; i<recordListArrayLength; ++i) {
			if(System.Object.ReferenceEquals(this.recordList_[i], recordList)) {
				break;
			}
		}
		// The search ran to the end without a match, so the array is left untouched.
		if(i == recordListArrayLength) {
			return;
		}
		for(; i<recordListArrayLength-1; ++i) {
			this.recordList_[i] = this.recordList_[i + 1];
		}
		Array.Resize(ref this.recordList_, this.recordList_.Length-1);
	}
	private clan_match_record_info[] recordList_ = new clan_match_record_info[0];
}

//--
//-- player_clan_rent_car_info
//--
public class player_clan_rent_car_info : IObjectBase {
	public player_clan_rent_car_info(){
	}
	/// <summary>
	/// The copy gets its own two dictionaries filled from from's entries.
	/// </summary>
	public player_clan_rent_car_info(player_clan_rent_car_info from) {
		MergeFrom(from);
	}
	private static TypeInfo player_clan_rent_car_infoTypeInfo_ = new TypeInfo(48649679, 1, "tellalix.protocol.player_clan_rent_car_info");
	public static TypeInfo StaticTypeInfo() {
		return player_clan_rent_car_infoTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo() {
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance() {
		return new player_clan_rent_car_info();
	}
	public IObjectBase Clone() {
		return new player_clan_rent_car_info(this);
	}
	/// <summary>
	/// Empties both tables in place, so a dictionary reference obtained from GetPropTable or
	/// GetTextTable sees them emptied too.
	/// </summary>
	public void Clear() {
		propTable_.Clear();
		textTable_.Clear();
	}
	public Boolean Initialized() {
		return true;
	}
	/// <summary>
	/// Int16 keys take 2 bytes and Int32 values 4, so three props and no texts give 4 + 6 + 12 + 4
	/// = 26. Each text then adds 2 bytes for its key plus whatever SizeUnicodeString reports for
	/// its string.
	/// </summary>
	public int Size() {
		int _size = 0;
		_size += 4; // (uint32) size
		_size += 2*propTable_.Count; // key of prop
		_size += 4*propTable_.Count; // value of prop
		_size += 4; // (uint32) size
		_size += 2*textTable_.Count; // key of prop
		foreach(KeyValuePair<Int16, string> item in textTable_)
			_size += Internal.SizeUnicodeString(item.Value); // value of prop
		return _size;
	}
	public void CopyFrom(IObjectBase from) {
		CopyFrom((player_clan_rent_car_info)from);
	}
	public void CopyFrom(player_clan_rent_car_info from) {
		if(System.Object.ReferenceEquals(from, this)) {
			return;
		}
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from) {
		MergeFrom((player_clan_rent_car_info)from);
	}
	/// <summary>
	/// Merges key by key: entries from from overwrite the same keys here, and keys found only here
	/// are kept.
	/// </summary>
	public void MergeFrom(player_clan_rent_car_info from) {
		if(System.Object.ReferenceEquals(from, this)) {
			return;
		}

		foreach(KeyValuePair<Int16, Int32> item in from.GetPropTable())
			SetPropTable(item.Key, item.Value);

		foreach(KeyValuePair<Int16, string> item in from.GetTextTable())
			SetTextTable(item.Key, item.Value);
	}
	/// <summary>
	/// The prop table is written first, then the text table, each as a count and then key/value
	/// pairs in dictionary enumeration order; Deserialize expects exactly this order.
	/// </summary>
	public Boolean Serialize(System.IO.Stream stream) {
		System.IO.BinaryWriter output = new System.IO.BinaryWriter(stream);

		UInt32 propTableCount = (UInt32)propTable_.Count;
		if(!Internal.Serialize(output, propTableCount)) {
			return false;
		}
		foreach(KeyValuePair<Int16, Int32> item in propTable_) {
			if(!Internal.Serialize(output, item.Key)) {
				return false;
			}
			if(!Internal.Serialize(output, item.Value)) {
				return false;
			}
		}

		UInt32 textTableCount = (UInt32)textTable_.Count;
		if(!Internal.Serialize(output, textTableCount)) {
			return false;
		}
		foreach(KeyValuePair<Int16, string> item in textTable_) {
			if(!Internal.Serialize(output, item.Key)) {
				return false;
			}
			if(!Internal.SerializeUnicodeString(output, item.Value)) {
				return false;
			}
		}

		return true;
	}
	/// <summary>
	/// The tables are not cleared first, so decoded entries are added over existing ones, and a key
	/// repeated in the input keeps its last value. A failed read returns false, with the entries
	/// read before it already stored.
	/// </summary>
	public Boolean Deserialize(System.IO.Stream stream) {
		System.IO.BinaryReader input = new System.IO.BinaryReader(stream);

		UInt32 propTableLength = 0;
		if(!Internal.Deserialize(input, out propTableLength)) {
			return false;
		}
		for(UInt32 pt=0; pt<propTableLength; ++pt) {
			Int16 key;
			if(!Internal.Deserialize(input, out key)) {
				return false;
			}
			Int32 value;
			if(!Internal.Deserialize(input, out value)) {
				return false;
			}
			SetPropTable(key, value);
		}

		UInt32 textTableLength = 0;
		if(!Internal.Deserialize(input, out textTableLength)) {
			return false;
		}
		for(UInt32 pt=0; pt<textTableLength; ++pt) {
			Int16 key;
			if(!Internal.Deserialize(input, out key)) {
				return false;
			}
			string value;
			if(!Internal.DeserializeUnicodeString(input, out value)) {
				return false;
			}
			SetTextTable(key, value);
		}
		return true;
	}
	public Dictionary<Int16, Int32> GetPropTable() {
		return this.propTable_;
	}
	/// <summary>
	/// Returns false when the key is absent, which the one-argument overload below cannot signal.
	/// </summary>
	public bool GetPropTable(Int16 key, out Int32 value) {
		return this.propTable_.TryGetValue( key, out value );
	}
	/// <summary>
	/// A missing key yields 0, which looks the same as a stored 0.
	/// </summary>
	public Int32 GetPropTable(Int16 key) {
		Int32 value = 0;
		this.propTable_.TryGetValue( key, out value );
		return value;
	}
	public void SetPropTable(Int16 key, Int32 value) {
		this.propTable_[ key ] = value;
	}
	public Dictionary<Int16, string> GetTextTable() {
		return this.textTable_;
	}
	public bool GetTextTable(Int16 key, out string value) {
		return this.textTable_.TryGetValue( key, out value );
	}
	/// <summary>
	/// TryGetValue sets value to null on a miss, so it is reset to the empty string; a null stored
	/// on purpose with SetTextTable is still returned as null.
	/// </summary>
	public string GetTextTable(Int16 key) {
		string value = string.Empty;
		if(!this.textTable_.TryGetValue( key, out value ))
			value = string.Empty;
		return value;
	}
	/// <summary>
	/// Adds the key or overwrites its current value.
	/// </summary>
	public void SetTextTable(Int16 key, string value) {
		this.textTable_[ key ] = value;
	}
	private Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();
	private Dictionary<Int16, string> textTable_ = new Dictionary<Int16, string>();
}

//--
//-- player_clan_rent_car_table_info
//--
public class player_clan_rent_car_table_info : IObjectBase {
	public player_clan_rent_car_table_info(){
	}
	/// <summary>
	/// The copy gets a new dictionary, but its values are the same player_clan_rent_car_info
	/// objects held by from.
	/// </summary>
	public player_clan_rent_car_table_info(player_clan_rent_car_table_info from) {
		MergeFrom(from);
	}
	private static TypeInfo player_clan_rent_car_table_infoTypeInfo_ = new TypeInfo(5304927, 1, "tellalix.protocol.player_clan_rent_car_table_info");
	public static TypeInfo StaticTypeInfo() {
		return player_clan_rent_car_table_infoTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo() {
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance() {
		return new player_clan_rent_car_table_info();
	}
	public IObjectBase Clone() {
		return new player_clan_rent_car_table_info(this);
	}
	/// <summary>
	/// Removes the entries only; the car objects themselves are not cleared and may still be
	/// referenced elsewhere.
	/// </summary>
	public void Clear() {
		carTable_.Clear();
	}
	public Boolean Initialized() {
		return true;
	}
	/// <summary>
	/// Int64 keys take 8 bytes each, so two cars add 4 + 16 bytes before the sizes Internal.Size
	/// reports for their values.
	/// </summary>
	public int Size() {
		int _size = 0;
		_size += 4; // (uint32) size
		_size += 8*carTable_.Count; // key of prop
		foreach(KeyValuePair<Int64, player_clan_rent_car_info> item in carTable_)
			_size += Internal.Size(item.Value); // value of prop
		return _size;
	}
	public void CopyFrom(IObjectBase from) {
		CopyFrom((player_clan_rent_car_table_info)from);
	}
	public void CopyFrom(player_clan_rent_car_table_info from) {
		if(System.Object.ReferenceEquals(from, this)) {
			return;
		}
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from) {
		MergeFrom((player_clan_rent_car_table_info)from);
	}
	/// <summary>
	/// Stores from's car objects under the same keys by reference, so a later edit to a car through
	/// either table shows in both.
	/// </summary>
	public void MergeFrom(player_clan_rent_car_table_info from) {
		if(System.Object.ReferenceEquals(from, this)) {
			return;
		}

		foreach(KeyValuePair<Int64, player_clan_rent_car_info> item in from.GetCarTable())
			SetCarTable(item.Key, item.Value);
	}
	public Boolean Serialize(System.IO.Stream stream) {
		System.IO.BinaryWriter output = new System.IO.BinaryWriter(stream);

		UInt32 carTableCount = (UInt32)carTable_.Count;
		if(!Internal.Serialize(output, carTableCount)) {
			return false;
		}
		foreach(KeyValuePair<Int64, player_clan_rent_car_info> item in carTable_) {
			if(!Internal.Serialize(output, item.Key)) {
				return false;
			}
			if(!Internal.Serialize(output, item.Value)) {
				return false;
			}
		}

		return true;
	}
	/// <summary>
	/// Each entry is decoded into a new player_clan_rent_car_info, and SetCarTable then replaces
	/// any entry with that key. The map is not cleared first, so keys absent from the input
	/// survive.
	/// </summary>
	public Boolean Deserialize(System.IO.Stream stream) {
		System.IO.BinaryReader input = new System.IO.BinaryReader(stream);

		UInt32 carTableLength = 0;
		if(!Internal.Deserialize(input, out carTableLength)) {
			return false;
		}
		for(UInt32 pt=0; pt<carTableLength; ++pt) {
			Int64 key;
			if(!Internal.Deserialize(input, out key)) {
				return false;
			}
			player_clan_rent_car_info value = new player_clan_rent_car_info();
			if(!Internal.Deserialize(input, value)) {
				return false;
			}
			SetCarTable(key, value);
		}
		return true;
	}
	public Dictionary<Int64, player_clan_rent_car_info> GetCarTable() {
		return this.carTable_;
	}
	/// <summary>
	/// On a miss this returns false and value is null. Unlike the other tables there is no overload
	/// returning a default.
	/// </summary>
	public bool GetCarTable(Int64 key, out player_clan_rent_car_info value) {
		return this.carTable_.TryGetValue( key, out value );
	}
	public void SetCarTable(Int64 key, player_clan_rent_car_info value) {
		this.carTable_[ key ] = value;
	}
	private Dictionary<Int64, player_clan_rent_car_info> carTable_ = new Dictionary<Int64, player_clan_rent_car_info>();
}

//--
//-- clan_simple_info
//--
public class clan_simple_info : IObjectBase {
	public clan_simple_info(){
	}
	/// <summary>
	/// Copy constructor: fills the new, empty tables from from through MergeFrom.
	/// </summary>
	public clan_simple_info(clan_simple_info from) {
		MergeFrom(from);
	}
	private static TypeInfo clan_simple_infoTypeInfo_ = new TypeInfo(135571583, 1, "tellalix.protocol.clan_simple_info");
	public static TypeInfo StaticTypeInfo() {
		return clan_simple_infoTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo() {
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance() {
		return new clan_simple_info();
	}
	public IObjectBase Clone() {
		return new clan_simple_info(this);
	}
	/// <summary>
	/// Empties both tables in place; references returned by the table getters see the change.
	/// </summary>
	public void Clear() {
		propTable_.Clear();
		textTable_.Clear();
	}
	public Boolean Initialized() {
		return true;
	}
	/// <summary>
	/// One prop and two texts give 4 + 2 + 4 + 4 + 4 = 18 bytes, plus the SizeUnicodeString result
	/// for each of the two strings.
	/// </summary>
	public int Size() {
		int _size = 0;
		_size += 4; // (uint32) size
		_size += 2*propTable_.Count; // key of prop
		_size += 4*propTable_.Count; // value of prop
		_size += 4; // (uint32) size
		_size += 2*textTable_.Count; // key of prop
		foreach(KeyValuePair<Int16, string> item in textTable_)
			_size += Internal.SizeUnicodeString(item.Value); // value of prop
		return _size;
	}
	public void CopyFrom(IObjectBase from) {
		CopyFrom((clan_simple_info)from);
	}
	public void CopyFrom(clan_simple_info from) {
		if(System.Object.ReferenceEquals(from, this)) {
			return;
		}
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from) {
		MergeFrom((clan_simple_info)from);
	}
	/// <summary>
	/// Entries in from overwrite the same keys here; keys found only here are kept.
	/// </summary>
	public void MergeFrom(clan_simple_info from) {
		if(System.Object.ReferenceEquals(from, this)) {
			return;
		}

		foreach(KeyValuePair<Int16, Int32> item in from.GetPropTable())
			SetPropTable(item.Key, item.Value);

		foreach(KeyValuePair<Int16, string> item in from.GetTextTable())
			SetTextTable(item.Key, item.Value);
	}
	/// <summary>
	/// The prop table comes before the text table, matching the read order in Deserialize and the
	/// sum in Size.
	/// </summary>
	public Boolean Serialize(System.IO.Stream stream) {
		System.IO.BinaryWriter output = new System.IO.BinaryWriter(stream);

		UInt32 propTableCount = (UInt32)propTable_.Count;
		if(!Internal.Serialize(output, propTableCount)) {
			return false;
		}
		foreach(KeyValuePair<Int16, Int32> item in propTable_) {
			if(!Internal.Serialize(output, item.Key)) {
				return false;
			}
			if(!Internal.Serialize(output, item.Value)) {
				return false;
			}
		}

		UInt32 textTableCount = (UInt32)textTable_.Count;
		if(!Internal.Serialize(output, textTableCount)) {
			return false;
		}
		foreach(KeyValuePair<Int16, string> item in textTable_) {
			if(!Internal.Serialize(output, item.Key)) {
				return false;
			}
			if(!Internal.SerializeUnicodeString(output, item.Value)) {
				return false;
			}
		}

		return true;
	}
	/// <summary>
	/// Decoded entries are added over existing ones, since nothing is cleared. A failure part way
	/// returns false with the earlier entries kept.
	/// </summary>
	public Boolean Deserialize(System.IO.Stream stream) {
		System.IO.BinaryReader input = new System.IO.BinaryReader(stream);

		UInt32 propTableLength = 0;
		if(!Internal.Deserialize(input, out propTableLength)) {
			return false;
		}
		for(UInt32 pt=0; pt<propTableLength; ++pt) {
			Int16 key;
			if(!Internal.Deserialize(input, out key)) {
				return false;
			}
			Int32 value;
			if(!Internal.Deserialize(input, out value)) {
				return false;
			}
			SetPropTable(key, value);
		}

		UInt32 textTableLength = 0;
		if(!Internal.Deserialize(input, out textTableLength)) {
			return false;
		}
		for(UInt32 pt=0; pt<textTableLength; ++pt) {
			Int16 key;
			if(!Internal.Deserialize(input, out key)) {
				return false;
			}
			string value;
			if(!Internal.DeserializeUnicodeString(input, out value)) {
				return false;
			}
			SetTextTable(key, value);
		}
		return true;
	}
	public Dictionary<Int16, Int32> GetPropTable() {
		return this.propTable_;
	}
	public bool GetPropTable(Int16 key, out Int32 value) {
		return this.propTable_.TryGetValue( key, out value );
	}
	/// <summary>
	/// A missing key gives 0; use the out overload to tell a stored 0 apart from an absent key.
	/// </summary>
	public Int32 GetPropTable(Int16 key) {
		Int32 value = 0;
		this.propTable_.TryGetValue( key, out value );
		return value;
	}
	public void SetPropTable(Int16 key, Int32 value) {
		this.propTable_[ key ] = value;
	}
	public Dictionary<Int16, string> GetTextTable() {
		return this.textTable_;
	}
	public bool GetTextTable(Int16 key, out string value) {
		return this.textTable_.TryGetValue( key, out value );
	}
	/// <summary>
	/// The reset after a failed TryGetValue turns its null output into the empty string.
	/// </summary>
	public string GetTextTable(Int16 key) {
		string value = string.Empty;
		if(!this.textTable_.TryGetValue( key, out value ))
			value = string.Empty;
		return value;
	}
	public void SetTextTable(Int16 key, string value) {
		this.textTable_[ key ] = value;
	}
	private Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();
	private Dictionary<Int16, string> textTable_ = new Dictionary<Int16, string>();
}

//--
//-- clan_match_result_info
//--
public class clan_match_result_info : IObjectBase {
	public clan_match_result_info(){
	}
	/// <summary>
	/// The copy shares clan1Info_ and clan2Info_ with from, because MergeFrom assigns those
	/// references.
	/// </summary>
	public clan_match_result_info(clan_match_result_info from) {
		MergeFrom(from);
	}
	private static TypeInfo clan_match_result_infoTypeInfo_ = new TypeInfo(191245375, 1, "tellalix.protocol.clan_match_result_info");
	public static TypeInfo StaticTypeInfo() {
		return clan_match_result_infoTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo() {
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance() {
		return new clan_match_result_info();
	}
	public IObjectBase Clone() {
		return new clan_match_result_info(this);
	}
	/// <summary>
	/// Clears the nested clans in place instead of replacing them, so any other message sharing
	/// them through MergeFrom sees them emptied as well.
	/// </summary>
	public void Clear() {
		propTable_.Clear();
		clan1Info_.Clear();
		clan2Info_.Clear();
	}
	public Boolean Initialized() {
		return true;
	}
	/// <summary>
	/// Only the prop table has a fixed width; the two clan sizes come from Internal.Size, added in
	/// the same order they are written.
	/// </summary>
	public int Size() {
		int _size = 0;
		_size += 4; // (uint32) size
		_size += 2*propTable_.Count; // key of prop
		_size += 4*propTable_.Count; // value of prop
		_size += Internal.Size(clan1Info_);
		_size += Internal.Size(clan2Info_);
		return _size;
	}
	public void CopyFrom(IObjectBase from) {
		CopyFrom((clan_match_result_info)from);
	}
	public void CopyFrom(clan_match_result_info from) {
		if(System.Object.ReferenceEquals(from, this)) {
			return;
		}
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from) {
		MergeFrom((clan_match_result_info)from);
	}
	/// <summary>
	/// Props are merged key by key, but the two clans are replaced outright by from's instances,
	/// not merged.
	/// </summary>
	public void MergeFrom(clan_match_result_info from) {
		if(System.Object.ReferenceEquals(from, this)) {
			return;
		}

		foreach(KeyValuePair<Int16, Int32> item in from.GetPropTable())
			SetPropTable(item.Key, item.Value);
		SetClan1Info(from.GetClan1Info());
		SetClan2Info(from.GetClan2Info());
	}
	/// <summary>
	/// Wire order is the prop table, then clan1, then clan2.
	/// </summary>
	public Boolean Serialize(System.IO.Stream stream) {
		System.IO.BinaryWriter output = new System.IO.BinaryWriter(stream);

		UInt32 propTableCount = (UInt32)propTable_.Count;
		if(!Internal.Serialize(output, propTableCount)) {
			return false;
		}
		foreach(KeyValuePair<Int16, Int32> item in propTable_) {
			if(!Internal.Serialize(output, item.Key)) {
				return false;
			}
			if(!Internal.Serialize(output, item.Value)) {
				return false;
			}
		}
		if(!Internal.Serialize(output, clan1Info_)) {
			return false;
		}
		if(!Internal.Serialize(output, clan2Info_)) {
			return false;
		}

		return true;
	}
	/// <summary>
	/// Prop entries are added over existing ones, and clan1Info_ and clan2Info_ are decoded into
	/// the current instances in place, so a shared clan object changes for every holder.
	/// </summary>
	public Boolean Deserialize(System.IO.Stream stream) {
		System.IO.BinaryReader input = new System.IO.BinaryReader(stream);
		UInt32 propTableLength = 0;
		if(!Internal.Deserialize(input, out propTableLength)) {
			return false;
		}
		for(UInt32 pt=0; pt<propTableLength; ++pt) {
			Int16 key;
			if(!Internal.Deserialize(input, out key)) {
				return false;
			}
			Int32 value;
			if(!Internal.Deserialize(input, out value)) {
				return false;
			}
			SetPropTable(key, value);
		}
		if(!Internal.Deserialize(input, clan1Info_)) {
			return false;
		}
		if(!Internal.Deserialize(input, clan2Info_)) {
			return false;
		}
		return true;
	}
	public Dictionary<Int16, Int32> GetPropTable() {
		return this.propTable_;
	}
	public bool GetPropTable(Int16 key, out Int32 value) {
		return this.propTable_.TryGetValue( key, out value );
	}
	public Int32 GetPropTable(Int16 key) {
		Int32 value = 0;
		this.propTable_.TryGetValue( key, out value );
		return value;
	}
	public void SetPropTable(Int16 key, Int32 value) {
		this.propTable_[ key ] = value;
	}
	public clan_simple_info GetClan1Info() {
		return this.clan1Info_;
	}
	/// <summary>
	/// Stores the reference as given. Clear calls Clear on it directly, so a null value here makes
	/// Clear throw.
	/// </summary>
	public void SetClan1Info(clan_simple_info value) {
		this.clan1Info_ = value;
	}
	public clan_simple_info GetClan2Info() {
		return this.clan2Info_;
	}
	public void SetClan2Info(clan_simple_info value) {
		this.clan2Info_ = value;
	}
	private Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();
	private clan_simple_info clan1Info_ = new clan_simple_info();
	private clan_simple_info clan2Info_ = new clan_simple_info();
}

//--
//-- clan_match_attack_info
//--
public class clan_match_attack_info : IObjectBase {
	public clan_match_attack_info(){
	}
	/// <summary>
	/// Copy constructor: the tables are copied entry by entry and playerNo_ by value, while
	/// raceInfo_ ends up shared with from.
	/// </summary>
	public clan_match_attack_info(clan_match_attack_info from) {
		MergeFrom(from);
	}
	private static TypeInfo clan_match_attack_infoTypeInfo_ = new TypeInfo(50756847, 1, "tellalix.protocol.clan_match_attack_info");
	public static TypeInfo StaticTypeInfo() {
		return clan_match_attack_infoTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo() {
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance() {
		return new clan_match_attack_info();
	}
	public IObjectBase Clone() {
		return new clan_match_attack_info(this);
	}
	/// <summary>
	/// Resets the player number to 0 and empties both tables and the race info in place.
	/// </summary>
	public void Clear() {
		propTable_.Clear();
		playerNo_ = 0;
		textTable_.Clear();
		raceInfo_.Clear();
	}
	public Boolean Initialized() {
		return true;
	}
	/// <summary>
	/// Follows the Serialize order: props, player number, texts, race info. The sizes of the player
	/// number and the race info come from Internal.Size.
	/// </summary>
	public int Size() {
		int _size = 0;
		_size += 4; // (uint32) size
		_size += 2*propTable_.Count; // key of prop
		_size += 4*propTable_.Count; // value of prop
		_size += Internal.Size(playerNo_);
		_size += 4; // (uint32) size
		_size += 2*textTable_.Count; // key of prop
		foreach(KeyValuePair<Int16, string> item in textTable_)
			_size += Internal.SizeUnicodeString(item.Value); // value of prop
		_size += Internal.Size(raceInfo_);
		return _size;
	}
	public void CopyFrom(IObjectBase from) {
		CopyFrom((clan_match_attack_info)from);
	}
	public void CopyFrom(clan_match_attack_info from) {
		if(System.Object.ReferenceEquals(from, this)) {
			return;
		}
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from) {
		MergeFrom((clan_match_attack_info)from);
	}
	/// <summary>
	/// Tables are merged key by key, the player number is copied by value, and the race info is
	/// taken by reference.
	/// </summary>
	public void MergeFrom(clan_match_attack_info from) {
		if(System.Object.ReferenceEquals(from, this)) {
			return;
		}

		foreach(KeyValuePair<Int16, Int32> item in from.GetPropTable())
			SetPropTable(item.Key, item.Value);
		SetPlayerNo(from.GetPlayerNo());

		foreach(KeyValuePair<Int16, string> item in from.GetTextTable())
			SetTextTable(item.Key, item.Value);
		SetRaceInfo(from.GetRaceInfo());
	}
	/// <summary>
	/// Wire order is the prop table, playerNo_, the text table, then raceInfo_.
	/// </summary>
	public Boolean Serialize(System.IO.Stream stream) {
		System.IO.BinaryWriter output = new System.IO.BinaryWriter(stream);

		UInt32 propTableCount = (UInt32)propTable_.Count;
		if(!Internal.Serialize(output, propTableCount)) {
			return false;
		}
		foreach(KeyValuePair<Int16, Int32> item in propTable_) {
			if(!Internal.Serialize(output, item.Key)) {
				return false;
			}
			if(!Internal.Serialize(output, item.Value)) {
				return false;
			}
		}
		if(!Internal.Serialize(output, playerNo_)) {
			return false;
		}

		UInt32 textTableCount = (UInt32)textTable_.Count;
		if(!Internal.Serialize(output, textTableCount)) {
			return false;
		}
		foreach(KeyValuePair<Int16, string> item in textTable_) {
			if(!Internal.Serialize(output, item.Key)) {
				return false;
			}
			if(!Internal.SerializeUnicodeString(output, item.Value)) {
				return false;
			}
		}
		if(!Internal.Serialize(output, raceInfo_)) {
			return false;
		}

		return true;
	}
	/// <summary>
	/// Tables pile up over existing entries, playerNo_ is overwritten directly through out, and
	/// raceInfo_ is decoded into its existing instance. A failure part way leaves the earlier
	/// fields already updated.
	/// </summary>
	public Boolean Deserialize(System.IO.Stream stream) {
		System.IO.BinaryReader input = new System.IO.BinaryReader(stream);

		UInt32 propTableLength = 0;
		if(!Internal.Deserialize(input, out propTableLength)) {
			return false;
		}
		for(UInt32 pt=0; pt<propTableLength; ++pt) {
			Int16 key;
			if(!Internal.Deserialize(input, out key)) {
				return false;
			}
			Int32 value;
			if(!Internal.Deserialize(input, out value)) {
				return false;
			}
			SetPropTable(key, value);
		}
		if(!Internal.Deserialize(input, out playerNo_)) {
			return false;
		}
		UInt32 textTableLength = 0;
		if(!Internal.Deserialize(input, out textTableLength)) {
			return false;
		}
		for(UInt32 pt=0; pt<textTableLength; ++pt) {
			Int16 key;
			if(!Internal.Deserialize(input, out key)) {
				return false;
			}
			string value;
			if(!Internal.DeserializeUnicodeString(input, out value)) {
				return false;
			}
			SetTextTable(key, value);
		}
		if(!Internal.Deserialize(input, raceInfo_)) {
			return false;
		}
		return true;
	}
	public Dictionary<Int16, Int32> GetPropTable() {
		return this.propTable_;
	}
	public bool GetPropTable(Int16 key, out Int32 value) {
		return this.propTable_.TryGetValue( key, out value );
	}
	public Int32 GetPropTable(Int16 key) {
		Int32 value = 0;
		this.propTable_.TryGetValue( key, out value );
		return value;
	}
	public void SetPropTable(Int16 key, Int32 value) {
		this.propTable_[ key ] = value;
	}
	public Int64 GetPlayerNo() {
		return this.playerNo_;
	}
	public void SetPlayerNo(Int64 value) {
		this.playerNo_ = value;
	}
	public Dictionary<Int16, string> GetTextTable() {
		return this.textTable_;
	}
	public bool GetTextTable(Int16 key, out string value) {
		return this.textTable_.TryGetValue( key, out value );
	}
	public string GetTextTable(Int16 key) {
		string value = string.Empty;
		if(!this.textTable_.TryGetValue( key, out value ))
			value = string.Empty;
		return value;
	}
	public void SetTextTable(Int16 key, string value) {
		this.textTable_[ key ] = value;
	}
	/// <summary>
	/// Returns the live nested object, so changes made through it change this message.
	/// </summary>
	public game_clan_match_race_info GetRaceInfo() {
		return this.raceInfo_;
	}
	public void SetRaceInfo(game_clan_match_race_info value) {
		this.raceInfo_ = value;
	}
	private Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();
	/// <summary>
	/// Starts at 0, the same value Clear restores.
	/// </summary>
	private Int64 playerNo_;
	private Dictionary<Int16, string> textTable_ = new Dictionary<Int16, string>();
	private game_clan_match_race_info raceInfo_ = new game_clan_match_race_info();
}

}
#pragma warning restore 1591
