/*
 * Defines seven binary-serializable tables. Each wraps one Dictionary keyed by short and
 * implements IObjectBase with the same operations: clear, size, copy, merge, write, read and
 * accessors. Four tables hold message values and three hold plain int values. Two of the message
 * tables nest a type defined here: the class reward table holds reward_info tables of
 * game_item_info, and the class rank table holds rank_info tables of int. Serialize writes a uint
 * count followed by key/value pairs, Deserialize reads that layout back, and Size predicts its
 * byte length; CopyFrom, Clone and the copy constructor all move entries through MergeFrom.
 */
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
// ----------------------game_expert_cup_class_table_info-----------------------------
public class game_expert_cup_class_table_info : IObjectBase {
	
	/// <summary>
	/// This is the table's only state. Every operation below reads or writes this dictionary, and
	/// GetExpertClassTable hands out this same instance, so edits a caller makes through it show up
	/// in later Size and Serialize calls.
	/// </summary>
	private Dictionary<short, game_expert_cup_class_info> expertClassTable_ = new Dictionary<short, game_expert_cup_class_info>();
	
	public game_expert_cup_class_table_info() : base() {}
    /// <summary>
    /// The copy constructor runs MergeFrom on an empty table, so the result holds from's keys with
    /// each value assigned as it appears there; no Clone is called on the values.
    /// </summary>
    public game_expert_cup_class_table_info(game_expert_cup_class_table_info from) : base() { MergeFrom(from); }
	
	/// <summary>
	/// There is one static TypeInfo per class, shared by StaticTypeInfo and RuntimeTypeInfo, so
	/// both return the same instance; its arguments are passed as they stand.
	/// </summary>
	private static TypeInfo game_expert_cup_class_table_infoTypeInfo_ = new TypeInfo(230608991, 1, "tellalix.protocol.game_expert_cup_class_table_info");
    public static TypeInfo StaticTypeInfo() { return game_expert_cup_class_table_infoTypeInfo_; }
    public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
    /// <summary>
    /// NewInstance yields an empty table of this type, while Clone goes through the copy
    /// constructor and carries the entries over.
    /// </summary>
    public IObjectBase NewInstance() { return new game_expert_cup_class_table_info(); }
    public IObjectBase Clone() { return new game_expert_cup_class_table_info(this); }
    public void Clear()
    {
        expertClassTable_.Clear();
    }
    /// <summary>
    /// Returns true unconditionally, so an empty table counts as initialized.
    /// </summary>
    public bool Initialized() { return true; }
    /// <summary>
    /// Gives the byte length of the Serialize output: 4 for the uint count, 2 per short key, plus
    /// each value's own Internal.Size. For two entries whose values size to 10 and 14, the result
    /// is 4 + 4 + 24 = 32.
    /// </summary>
    public int Size()
    {
        int len = 0;
        
		len += 4;
		len += 2 * expertClassTable_.Count;
		foreach (KeyValuePair<short, game_expert_cup_class_info> pairs in expertClassTable_) {
			len += Internal.Size(pairs.Value);
		}
		
        return len;
    }
    public void CopyFrom(IObjectBase from) { CopyFrom((game_expert_cup_class_table_info)from); }
	public void CopyFrom(game_expert_cup_class_table_info from)
	{
		// Without this guard, copying a table onto itself would Clear the dictionary first and
		// then merge from the now empty source, leaving the table empty.
		if ((object)from == (object)this)
			return;
		// Clearing before the merge turns it into a replace, so keys missing from from are dropped
		// rather than kept.
		Clear();
		
		MergeFrom(from);
	}
    public void MergeFrom(IObjectBase from) { MergeFrom((game_expert_cup_class_table_info)from); }
	/// <summary>
	/// Overlays from's entries: a key present in both tables takes from's value, and keys only in
	/// this table are kept.
	/// </summary>
	public void MergeFrom(game_expert_cup_class_table_info from)
	{
		// Merging a table into itself would add nothing, so the pass over its own dictionary is
		// skipped.
		if ((object)from == (object)this)
			return;
		
		foreach (KeyValuePair<short, game_expert_cup_class_info> pairs in from.GetExpertClassTable()) {
			SetExpertClassTable(pairs.Key, pairs.Value);
		}
	}
    /// <summary>
    /// Writes a uint entry count, then for each entry the short key followed by the value, in the
    /// dictionary's enumeration order. The first Internal.Serialize that fails returns false at
    /// once, and the bytes already written stay in the stream.
    /// </summary>
    public bool Serialize(Stream stream)
    {
        // The writer is never disposed, so the caller's stream is still open when the method
        // returns.
        BinaryWriter writer = new BinaryWriter(stream);
        
		// The count goes out as a uint, matching the 4 bytes Size reserves for it and the uint
		// that Deserialize reads back.
		uint expertClassTableCount = (uint)expertClassTable_.Count;
		if (!Internal.Serialize(writer, expertClassTableCount))
			return false;
		foreach (KeyValuePair<short, game_expert_cup_class_info> pairs in expertClassTable_) {
			if (!Internal.Serialize(writer, pairs.Key))
				return false;	
			if (!Internal.Serialize(writer, pairs.Value))
				return false;	
		}
		
        return true;
    }
    /// <summary>
    /// Reads the layout Serialize writes, adding each entry through SetExpertClassTable. The
    /// dictionary is not cleared first, so prior entries survive and a key repeated in the stream
    /// keeps its last value. On failure it returns false with the entries read so far already
    /// stored.
    /// </summary>
    public bool Deserialize(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);
        
		uint expertClassTableCount = 0;
		if (!Internal.Deserialize(reader, out expertClassTableCount))
			return false;
		// A count of zero skips the loop, returns true and leaves the table unchanged.
		for (uint expertClassTableIndex = 0; expertClassTableIndex < expertClassTableCount; ++expertClassTableIndex) {
			short expertClassTableKey;
			if (!Internal.Deserialize(reader, out expertClassTableKey))
				return false;
			
			// Each entry gets a new value object, which Internal.Deserialize fills in place before
			// it is stored under the key.
			game_expert_cup_class_info expertClassTableValue = new game_expert_cup_class_info();
			if (!Internal.Deserialize(reader, expertClassTableValue))
				return false;
			
			SetExpertClassTable(expertClassTableKey, expertClassTableValue);
		}
		
        return true;
    }
	
	public Dictionary<short, game_expert_cup_class_info> GetExpertClassTable() {
		return expertClassTable_;
	}
	/// <summary>
	/// Reports absence by returning false, in which case value is left as the type's default.
	/// </summary>
	public bool GetExpertClassTable(short key, out game_expert_cup_class_info value)
	{
		return expertClassTable_.TryGetValue(key, out value);
	}
	/// <summary>
	/// Indexer assignment adds or overwrites, so setting an existing key replaces its value instead
	/// of throwing.
	/// </summary>
	public void SetExpertClassTable(short key, game_expert_cup_class_info value) {
		expertClassTable_[key] = value;
	}
}

// ----------------------game_expert_cup_no_table_info-----------------------------
public class game_expert_cup_no_table_info : IObjectBase {
	
	/// <summary>
	/// Maps short keys to int values. With no nested objects, the serialized size depends only on
	/// the entry count.
	/// </summary>
	private Dictionary<short, int> expertCupNoTable_ = new Dictionary<short, int>();
	
	public game_expert_cup_no_table_info() : base() {}
    public game_expert_cup_no_table_info(game_expert_cup_no_table_info from) : base() { MergeFrom(from); }
	
	private static TypeInfo game_expert_cup_no_table_infoTypeInfo_ = new TypeInfo(81470655, 1, "tellalix.protocol.game_expert_cup_no_table_info");
    public static TypeInfo StaticTypeInfo() { return game_expert_cup_no_table_infoTypeInfo_; }
    public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
    public IObjectBase NewInstance() { return new game_expert_cup_no_table_info(); }
    public IObjectBase Clone() { return new game_expert_cup_no_table_info(this); }
    public void Clear()
    {
        expertCupNoTable_.Clear();
    }
    public bool Initialized() { return true; }
    /// <summary>
    /// Every entry has a fixed width: 4 bytes for the count, then 2 for each short key and 4 for
    /// each int value. Three entries give 4 + 6 + 12 = 22 bytes.
    /// </summary>
    public int Size()
    {
        int len = 0;
        
		len += 4;
		len += 2 * expertCupNoTable_.Count;
		len += 4 * expertCupNoTable_.Count;
		
        return len;
    }
    public void CopyFrom(IObjectBase from) { CopyFrom((game_expert_cup_no_table_info)from); }
	public void CopyFrom(game_expert_cup_no_table_info from)
	{
		if ((object)from == (object)this)
			return;
		Clear();
		
		MergeFrom(from);
	}
    public void MergeFrom(IObjectBase from) { MergeFrom((game_expert_cup_no_table_info)from); }
	public void MergeFrom(game_expert_cup_no_table_info from)
	{
		if ((object)from == (object)this)
			return;
		
		// Keys from from overwrite matching keys here, and all other local keys stay.
		foreach (KeyValuePair<short, int> pairs in from.GetExpertCupNoTable()) {
			SetExpertCupNoTable(pairs.Key, pairs.Value);
		}
	}
    public bool Serialize(Stream stream)
    {
        BinaryWriter writer = new BinaryWriter(stream);
        
		uint expertCupNoTableCount = (uint)expertCupNoTable_.Count;
		if (!Internal.Serialize(writer, expertCupNoTableCount))
			return false;
		foreach (KeyValuePair<short, int> pairs in expertCupNoTable_) {
			if (!Internal.Serialize(writer, pairs.Key))
				return false;	
			if (!Internal.Serialize(writer, pairs.Value))
				return false;	
		}
		
        return true;
    }
    /// <summary>
    /// Uses the same count-then-pairs layout as Serialize. Key and value are both read through out
    /// overloads, so no object is built per entry.
    /// </summary>
    public bool Deserialize(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);
        
		uint expertCupNoTableCount = 0;
		if (!Internal.Deserialize(reader, out expertCupNoTableCount))
			return false;
		for (uint expertCupNoTableIndex = 0; expertCupNoTableIndex < expertCupNoTableCount; ++expertCupNoTableIndex) {
			short expertCupNoTableKey;
			if (!Internal.Deserialize(reader, out expertCupNoTableKey))
				return false;
			
			int expertCupNoTableValue;
			if (!Internal.Deserialize(reader, out expertCupNoTableValue))
				return false;
			
			SetExpertCupNoTable(expertCupNoTableKey, expertCupNoTableValue);
		}
		
        return true;
    }
	
	public Dictionary<short, int> GetExpertCupNoTable() {
		return expertCupNoTable_;
	}
	public bool GetExpertCupNoTable(short key, out int value)
	{
		return expertCupNoTable_.TryGetValue(key, out value);
	}
	/// <summary>
	/// Returns 0 for a missing key, so a stored 0 and an absent key look the same; the bool
	/// overload tells them apart.
	/// </summary>
	public int GetExpertCupNoTable(short key)
	{
		int value = 0;
		expertCupNoTable_.TryGetValue(key, out value);
		return value;	
	}
	public void SetExpertCupNoTable(short key, int value) {
		expertCupNoTable_[key] = value;
	}
}

// ----------------------game_expert_cup_reward_info-----------------------------
public class game_expert_cup_reward_info : IObjectBase {
	
	/// <summary>
	/// Holds reward items keyed by short. The value type game_item_info supplies its own size and
	/// serialization through Internal.
	/// </summary>
	private Dictionary<short, game_item_info> rewardItem_ = new Dictionary<short, game_item_info>();
	
	public game_expert_cup_reward_info() : base() {}
    public game_expert_cup_reward_info(game_expert_cup_reward_info from) : base() { MergeFrom(from); }
	
	private static TypeInfo game_expert_cup_reward_infoTypeInfo_ = new TypeInfo(260845839, 1, "tellalix.protocol.game_expert_cup_reward_info");
    public static TypeInfo StaticTypeInfo() { return game_expert_cup_reward_infoTypeInfo_; }
    public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
    public IObjectBase NewInstance() { return new game_expert_cup_reward_info(); }
    public IObjectBase Clone() { return new game_expert_cup_reward_info(this); }
    public void Clear()
    {
        rewardItem_.Clear();
    }
    public bool Initialized() { return true; }
    /// <summary>
    /// Uses the same arithmetic as the class table: 4 for the count, 2 per key, plus each item's
    /// Internal.Size.
    /// </summary>
    public int Size()
    {
        int len = 0;
        
		len += 4;
		len += 2 * rewardItem_.Count;
		foreach (KeyValuePair<short, game_item_info> pairs in rewardItem_) {
			len += Internal.Size(pairs.Value);
		}
		
        return len;
    }
    public void CopyFrom(IObjectBase from) { CopyFrom((game_expert_cup_reward_info)from); }
	public void CopyFrom(game_expert_cup_reward_info from)
	{
		if ((object)from == (object)this)
			return;
		Clear();
		
		MergeFrom(from);
	}
    public void MergeFrom(IObjectBase from) { MergeFrom((game_expert_cup_reward_info)from); }
	public void MergeFrom(game_expert_cup_reward_info from)
	{
		if ((object)from == (object)this)
			return;
		
		foreach (KeyValuePair<short, game_item_info> pairs in from.GetRewardItem()) {
			SetRewardItem(pairs.Key, pairs.Value);
		}
	}
    /// <summary>
    /// Each item is written right after its key, so a reader has to decode the item fully before it
    /// can find the next key.
    /// </summary>
    public bool Serialize(Stream stream)
    {
        BinaryWriter writer = new BinaryWriter(stream);
        
		uint rewardItemCount = (uint)rewardItem_.Count;
		if (!Internal.Serialize(writer, rewardItemCount))
			return false;
		foreach (KeyValuePair<short, game_item_info> pairs in rewardItem_) {
			if (!Internal.Serialize(writer, pairs.Key))
				return false;	
			if (!Internal.Serialize(writer, pairs.Value))
				return false;	
		}
		
        return true;
    }
    public bool Deserialize(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);
        
		uint rewardItemCount = 0;
		if (!Internal.Deserialize(reader, out rewardItemCount))
			return false;
		for (uint rewardItemIndex = 0; rewardItemIndex < rewardItemCount; ++rewardItemIndex) {
			short rewardItemKey;
			if (!Internal.Deserialize(reader, out rewardItemKey))
				return false;
			
			// Each entry gets a new game_item_info filled from the stream, so two keys read here
			// never share one instance.
			game_item_info rewardItemValue = new game_item_info();
			if (!Internal.Deserialize(reader, rewardItemValue))
				return false;
			
			SetRewardItem(rewardItemKey, rewardItemValue);
		}
		
        return true;
    }
	
	/// <summary>
	/// Returns the live dictionary rather than a copy; adding or removing through it changes what
	/// this table serializes.
	/// </summary>
	public Dictionary<short, game_item_info> GetRewardItem() {
		return rewardItem_;
	}
	public bool GetRewardItem(short key, out game_item_info value)
	{
		return rewardItem_.TryGetValue(key, out value);
	}
	public void SetRewardItem(short key, game_item_info value) {
		rewardItem_[key] = value;
	}
}

// ----------------------game_expert_cup_class_reward_table_info-----------------------------
public class game_expert_cup_class_reward_table_info : IObjectBase {
	
	/// <summary>
	/// This is the second level of nesting: each short key maps to a whole
	/// game_expert_cup_reward_info table, which in turn maps shorts to items.
	/// </summary>
	private Dictionary<short, game_expert_cup_reward_info> rewardTable_ = new Dictionary<short, game_expert_cup_reward_info>();
	
	public game_expert_cup_class_reward_table_info() : base() {}
    public game_expert_cup_class_reward_table_info(game_expert_cup_class_reward_table_info from) : base() { MergeFrom(from); }
	
	private static TypeInfo game_expert_cup_class_reward_table_infoTypeInfo_ = new TypeInfo(178438095, 1, "tellalix.protocol.game_expert_cup_class_reward_table_info");
    public static TypeInfo StaticTypeInfo() { return game_expert_cup_class_reward_table_infoTypeInfo_; }
    public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
    public IObjectBase NewInstance() { return new game_expert_cup_class_reward_table_info(); }
    public IObjectBase Clone() { return new game_expert_cup_class_reward_table_info(this); }
    public void Clear()
    {
        rewardTable_.Clear();
    }
    public bool Initialized() { return true; }
    /// <summary>
    /// Size recurses through Internal.Size into each nested reward table. For one key whose reward
    /// table reports 14 bytes, the total is 4 + 2 + 14 = 20.
    /// </summary>
    public int Size()
    {
        int len = 0;
        
		len += 4;
		len += 2 * rewardTable_.Count;
		foreach (KeyValuePair<short, game_expert_cup_reward_info> pairs in rewardTable_) {
			len += Internal.Size(pairs.Value);
		}
		
        return len;
    }
    public void CopyFrom(IObjectBase from) { CopyFrom((game_expert_cup_class_reward_table_info)from); }
	public void CopyFrom(game_expert_cup_class_reward_table_info from)
	{
		if ((object)from == (object)this)
			return;
		Clear();
		
		MergeFrom(from);
	}
    public void MergeFrom(IObjectBase from) { MergeFrom((game_expert_cup_class_reward_table_info)from); }
	/// <summary>
	/// The merge is one level deep. A key present in both tables gets from's entire reward table,
	/// and that inner table's items are not merged with the items already stored under the key.
	/// </summary>
	public void MergeFrom(game_expert_cup_class_reward_table_info from)
	{
		if ((object)from == (object)this)
			return;
		
		foreach (KeyValuePair<short, game_expert_cup_reward_info> pairs in from.GetRewardTable()) {
			SetRewardTable(pairs.Key, pairs.Value);
		}
	}
    public bool Serialize(Stream stream)
    {
        BinaryWriter writer = new BinaryWriter(stream);
        
		uint rewardTableCount = (uint)rewardTable_.Count;
		if (!Internal.Serialize(writer, rewardTableCount))
			return false;
		foreach (KeyValuePair<short, game_expert_cup_reward_info> pairs in rewardTable_) {
			if (!Internal.Serialize(writer, pairs.Key))
				return false;	
			if (!Internal.Serialize(writer, pairs.Value))
				return false;	
		}
		
        return true;
    }
    public bool Deserialize(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);
        
		uint rewardTableCount = 0;
		if (!Internal.Deserialize(reader, out rewardTableCount))
			return false;
		for (uint rewardTableIndex = 0; rewardTableIndex < rewardTableCount; ++rewardTableIndex) {
			short rewardTableKey;
			if (!Internal.Deserialize(reader, out rewardTableKey))
				return false;
			
			// A new, empty reward table receives the nested entries, so no items from an earlier
			// read leak into this key.
			game_expert_cup_reward_info rewardTableValue = new game_expert_cup_reward_info();
			if (!Internal.Deserialize(reader, rewardTableValue))
				return false;
			
			SetRewardTable(rewardTableKey, rewardTableValue);
		}
		
        return true;
    }
	
	public Dictionary<short, game_expert_cup_reward_info> GetRewardTable() {
		return rewardTable_;
	}
	/// <summary>
	/// Fetches the inner reward table for a class key. A caller then needs GetRewardItem on it to
	/// reach a single item.
	/// </summary>
	public bool GetRewardTable(short key, out game_expert_cup_reward_info value)
	{
		return rewardTable_.TryGetValue(key, out value);
	}
	public void SetRewardTable(short key, game_expert_cup_reward_info value) {
		rewardTable_[key] = value;
	}
}

// ----------------------game_cup_season_point_rank_info-----------------------------
public class game_cup_season_point_rank_info : IObjectBase {
	
	/// <summary>
	/// A short-to-int table like the cup number table. It is also the inner value type of
	/// game_cup_season_point_class_rank_info.
	/// </summary>
	private Dictionary<short, int> rankTable_ = new Dictionary<short, int>();
	
	public game_cup_season_point_rank_info() : base() {}
    public game_cup_season_point_rank_info(game_cup_season_point_rank_info from) : base() { MergeFrom(from); }
	
	private static TypeInfo game_cup_season_point_rank_infoTypeInfo_ = new TypeInfo(84314463, 1, "tellalix.protocol.game_cup_season_point_rank_info");
    public static TypeInfo StaticTypeInfo() { return game_cup_season_point_rank_infoTypeInfo_; }
    public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
    public IObjectBase NewInstance() { return new game_cup_season_point_rank_info(); }
    public IObjectBase Clone() { return new game_cup_season_point_rank_info(this); }
    public void Clear()
    {
        rankTable_.Clear();
    }
    public bool Initialized() { return true; }
    /// <summary>
    /// Each entry takes 6 bytes, and an empty table serializes to just its 4-byte zero count.
    /// </summary>
    public int Size()
    {
        int len = 0;
        
		len += 4;
		len += 2 * rankTable_.Count;
		len += 4 * rankTable_.Count;
		
        return len;
    }
    public void CopyFrom(IObjectBase from) { CopyFrom((game_cup_season_point_rank_info)from); }
	public void CopyFrom(game_cup_season_point_rank_info from)
	{
		if ((object)from == (object)this)
			return;
		Clear();
		
		MergeFrom(from);
	}
    public void MergeFrom(IObjectBase from) { MergeFrom((game_cup_season_point_rank_info)from); }
	public void MergeFrom(game_cup_season_point_rank_info from)
	{
		if ((object)from == (object)this)
			return;
		
		foreach (KeyValuePair<short, int> pairs in from.GetRankTable()) {
			SetRankTable(pairs.Key, pairs.Value);
		}
	}
    public bool Serialize(Stream stream)
    {
        BinaryWriter writer = new BinaryWriter(stream);
        
		uint rankTableCount = (uint)rankTable_.Count;
		if (!Internal.Serialize(writer, rankTableCount))
			return false;
		foreach (KeyValuePair<short, int> pairs in rankTable_) {
			if (!Internal.Serialize(writer, pairs.Key))
				return false;	
			if (!Internal.Serialize(writer, pairs.Value))
				return false;	
		}
		
        return true;
    }
    public bool Deserialize(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);
        
		uint rankTableCount = 0;
		if (!Internal.Deserialize(reader, out rankTableCount))
			return false;
		// Stops at the first key or value that fails to read, returning false. The entries already
		// added stay in the table.
		for (uint rankTableIndex = 0; rankTableIndex < rankTableCount; ++rankTableIndex) {
			short rankTableKey;
			if (!Internal.Deserialize(reader, out rankTableKey))
				return false;
			
			int rankTableValue;
			if (!Internal.Deserialize(reader, out rankTableValue))
				return false;
			
			SetRankTable(rankTableKey, rankTableValue);
		}
		
        return true;
    }
	
	public Dictionary<short, int> GetRankTable() {
		return rankTable_;
	}
	public bool GetRankTable(short key, out int value)
	{
		return rankTable_.TryGetValue(key, out value);
	}
	/// <summary>
	/// A missing key yields 0, the same as a stored 0.
	/// </summary>
	public int GetRankTable(short key)
	{
		int value = 0;
		rankTable_.TryGetValue(key, out value);
		return value;	
	}
	public void SetRankTable(short key, int value) {
		rankTable_[key] = value;
	}
}

// ----------------------game_cup_season_point_class_rank_info-----------------------------
public class game_cup_season_point_class_rank_info : IObjectBase {
	
	/// <summary>
	/// Nests rank tables under short keys, so reading one int takes two lookups: GetClassTable for
	/// the inner table, then GetRankTable on it.
	/// </summary>
	private Dictionary<short, game_cup_season_point_rank_info> classTable_ = new Dictionary<short, game_cup_season_point_rank_info>();
	
	public game_cup_season_point_class_rank_info() : base() {}
    public game_cup_season_point_class_rank_info(game_cup_season_point_class_rank_info from) : base() { MergeFrom(from); }
	
	private static TypeInfo game_cup_season_point_class_rank_infoTypeInfo_ = new TypeInfo(208220543, 1, "tellalix.protocol.game_cup_season_point_class_rank_info");
    public static TypeInfo StaticTypeInfo() { return game_cup_season_point_class_rank_infoTypeInfo_; }
    public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
    public IObjectBase NewInstance() { return new game_cup_season_point_class_rank_info(); }
    public IObjectBase Clone() { return new game_cup_season_point_class_rank_info(this); }
    public void Clear()
    {
        classTable_.Clear();
    }
    public bool Initialized() { return true; }
    /// <summary>
    /// The total is 4 + 2 per class key + each inner rank table's size. For two classes with 3 and
    /// 1 ranks, and inner sizes of 22 and 10, that gives 4 + 4 + 32 = 40.
    /// </summary>
    public int Size()
    {
        int len = 0;
        
		len += 4;
		len += 2 * classTable_.Count;
		foreach (KeyValuePair<short, game_cup_season_point_rank_info> pairs in classTable_) {
			len += Internal.Size(pairs.Value);
		}
		
        return len;
    }
    public void CopyFrom(IObjectBase from) { CopyFrom((game_cup_season_point_class_rank_info)from); }
	public void CopyFrom(game_cup_season_point_class_rank_info from)
	{
		if ((object)from == (object)this)
			return;
		Clear();
		
		MergeFrom(from);
	}
    public void MergeFrom(IObjectBase from) { MergeFrom((game_cup_season_point_class_rank_info)from); }
	/// <summary>
	/// As with the reward table, a shared key is replaced with from's inner rank table rather than
	/// merged key by key.
	/// </summary>
	public void MergeFrom(game_cup_season_point_class_rank_info from)
	{
		if ((object)from == (object)this)
			return;
		
		foreach (KeyValuePair<short, game_cup_season_point_rank_info> pairs in from.GetClassTable()) {
			SetClassTable(pairs.Key, pairs.Value);
		}
	}
    public bool Serialize(Stream stream)
    {
        BinaryWriter writer = new BinaryWriter(stream);
        
		uint classTableCount = (uint)classTable_.Count;
		if (!Internal.Serialize(writer, classTableCount))
			return false;
		// Inner tables are written whole after their key, so the wire form nests exactly as the
		// dictionaries do.
		foreach (KeyValuePair<short, game_cup_season_point_rank_info> pairs in classTable_) {
			if (!Internal.Serialize(writer, pairs.Key))
				return false;	
			if (!Internal.Serialize(writer, pairs.Value))
				return false;	
		}
		
        return true;
    }
    public bool Deserialize(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);
        
		uint classTableCount = 0;
		if (!Internal.Deserialize(reader, out classTableCount))
			return false;
		for (uint classTableIndex = 0; classTableIndex < classTableCount; ++classTableIndex) {
			short classTableKey;
			if (!Internal.Deserialize(reader, out classTableKey))
				return false;
			
			// A new inner table is built per class key and filled by Internal.Deserialize before
			// SetClassTable stores it.
			game_cup_season_point_rank_info classTableValue = new game_cup_season_point_rank_info();
			if (!Internal.Deserialize(reader, classTableValue))
				return false;
			
			SetClassTable(classTableKey, classTableValue);
		}
		
        return true;
    }
	
	public Dictionary<short, game_cup_season_point_rank_info> GetClassTable() {
		return classTable_;
	}
	public bool GetClassTable(short key, out game_cup_season_point_rank_info value)
	{
		return classTable_.TryGetValue(key, out value);
	}
	public void SetClassTable(short key, game_cup_season_point_rank_info value) {
		classTable_[key] = value;
	}
}

// ----------------------game_cup_season_reward_info-----------------------------
public class game_cup_season_reward_info : IObjectBase {
	/// <summary>
	/// Short compile-time constants taken from prop, the same type as propTable_'s keys.
	/// </summary>
	public static class game_cup_season_reward_info_field {
		public const short PT = prop.point;
		public const short RT = prop.reward_type_no;
	}
	
	/// <summary>
	/// A property bag of int values keyed by short.
	/// </summary>
	private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
	
	public game_cup_season_reward_info() : base() {}
    public game_cup_season_reward_info(game_cup_season_reward_info from) : base() { MergeFrom(from); }
	
	private static TypeInfo game_cup_season_reward_infoTypeInfo_ = new TypeInfo(59744495, 1, "tellalix.protocol.game_cup_season_reward_info");
    public static TypeInfo StaticTypeInfo() { return game_cup_season_reward_infoTypeInfo_; }
    public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
    public IObjectBase NewInstance() { return new game_cup_season_reward_info(); }
    public IObjectBase Clone() { return new game_cup_season_reward_info(this); }
    public void Clear()
    {
        propTable_.Clear();
    }
    public bool Initialized() { return true; }
    /// <summary>
    /// Each property takes a fixed 6 bytes, plus 4 for the count; two properties set gives 16
    /// bytes.
    /// </summary>
    public int Size()
    {
        int len = 0;
        
		len += 4;
		len += 2 * propTable_.Count;
		len += 4 * propTable_.Count;
		
        return len;
    }
    public void CopyFrom(IObjectBase from) { CopyFrom((game_cup_season_reward_info)from); }
	public void CopyFrom(game_cup_season_reward_info from)
	{
		if ((object)from == (object)this)
			return;
		Clear();
		
		MergeFrom(from);
	}
    public void MergeFrom(IObjectBase from) { MergeFrom((game_cup_season_reward_info)from); }
	public void MergeFrom(game_cup_season_reward_info from)
	{
		if ((object)from == (object)this)
			return;
		
		foreach (KeyValuePair<short, int> pairs in from.GetPropTable()) {
			SetPropTable(pairs.Key, pairs.Value);
		}
	}
    public bool Serialize(Stream stream)
    {
        BinaryWriter writer = new BinaryWriter(stream);
        
		uint propTableCount = (uint)propTable_.Count;
		if (!Internal.Serialize(writer, propTableCount))
			return false;
		foreach (KeyValuePair<short, int> pairs in propTable_) {
			if (!Internal.Serialize(writer, pairs.Key))
				return false;	
			if (!Internal.Serialize(writer, pairs.Value))
				return false;	
		}
		
        return true;
    }
    /// <summary>
    /// Keys read from the stream are stored as they come, and nothing checks them against the field
    /// constants above.
    /// </summary>
    public bool Deserialize(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);
        
		uint propTableCount = 0;
		if (!Internal.Deserialize(reader, out propTableCount))
			return false;
		for (uint propTableIndex = 0; propTableIndex < propTableCount; ++propTableIndex) {
			short propTableKey;
			if (!Internal.Deserialize(reader, out propTableKey))
				return false;
			
			int propTableValue;
			if (!Internal.Deserialize(reader, out propTableValue))
				return false;
			
			SetPropTable(propTableKey, propTableValue);
		}
		
        return true;
    }
	
	public Dictionary<short, int> GetPropTable() {
		return propTable_;
	}
	public bool GetPropTable(short key, out int value)
	{
		return propTable_.TryGetValue(key, out value);
	}
	/// <summary>
	/// Returns 0 for an absent property, which cannot be told apart from a stored 0 without the
	/// bool overload.
	/// </summary>
	public int GetPropTable(short key)
	{
		int value = 0;
		propTable_.TryGetValue(key, out value);
		return value;	
	}
	/// <summary>
	/// Overwrites any existing value for the key, so the last write wins.
	/// </summary>
	public void SetPropTable(short key, int value) {
		propTable_[key] = value;
	}
}

}
