/*
 * Defines two wire-format message types on SpringCat.NET.Wave.IObjectBase: game_cup_info, a flat
 * table of short keys to int values, and game_cup_class_info, which keeps game_cup_info messages
 * under short keys beside its own short-to-int table. Each table goes on the wire as a uint count
 * followed by key/value pairs, and Deserialize reads them back in that order through the Set
 * methods. Size adds up the bytes this layout charges. Clone, CopyFrom and the copy constructor
 * all go through MergeFrom, which writes the source's entries over any entries with the same key.
 */
namespace tellalix.protocol {
  /// <summary>
  /// Its only state is propTable_, so Size, Serialize, Deserialize and MergeFrom each just walk
  /// that one dictionary.
  /// </summary>
  public class game_cup_info : SpringCat.NET.Wave.IObjectBase {
    /// <summary>
    /// Gives two-letter names to short constants taken from prop; they have the same short type as
    /// the keys of propTable_, so they can be passed straight to GetPropTable and SetPropTable.
    /// </summary>
    public static class game_cup_info_field {
      public const short CT = prop.server_side_time;
      public const short GL = prop.car_grade_limit;
      public const short PL = prop.level_limit;
      public const short RF = prop.retry_item_count;
      public const short RI = prop.retry_item_no;
      public const short RT = prop.cup_cost;
    }
    /// <summary>
    /// Starts empty and is the only store the getters read; a key holds one value at most, so a
    /// later SetPropTable with the same key replaces the earlier value.
    /// </summary>
    private System.Collections.Generic.Dictionary<short, int> propTable_ = new System.Collections.Generic.Dictionary<short, int>();
    public game_cup_info() {
      
    }
    /// <summary>
    /// Runs MergeFrom on a still-empty instance, so the new object holds exactly the keys and
    /// values of from.
    /// </summary>
    public game_cup_info(game_cup_info from) {
      MergeFrom(from);
    }
    /// <summary>
    /// One TypeInfo is built per class and shared by all instances; RuntimeTypeInfo hands back this
    /// same object.
    /// </summary>
    private static SpringCat.NET.Wave.TypeInfo game_cup_infoTypeInfo_ =
      new SpringCat.NET.Wave.TypeInfo((uint)30080495, 1, "tellalix.protocol.game_cup_info");
    public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() {
      return game_cup_infoTypeInfo_;
    }
    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() {
      return StaticTypeInfo();
    }
    public SpringCat.NET.Wave.IObjectBase NewInstance() {
      return new game_cup_info();
    }
    public SpringCat.NET.Wave.IObjectBase Clone() {
      return new game_cup_info(this);
    }
    public void Clear() {
      
      propTable_.Clear();
    }
    /// <summary>
    /// Returns true whatever the table holds, an empty table included.
    /// </summary>
    public bool Initialized() {
      return true;
    }
    /// <summary>
    /// Charges 4 bytes for the uint count, 2 per short key and 4 per int value; 3 entries give 4 +
    /// 6 + 12 = 22, and an empty table still costs 4.
    /// </summary>
    public int Size() {
      
      int size = 0;
      {  // propTable
        size += 4;
        size += 2 * propTable_.Count;
        size += 4 * propTable_.Count;
      }
      
      return size;
    }
    public void CopyFrom(SpringCat.NET.Wave.IObjectBase from) {
      CopyFrom((game_cup_info)from);
    }
    public void CopyFrom(game_cup_info from) {
      // Without this check, copying an object onto itself would Clear the source before reading it
      // and leave it empty. A null from passes the check, so the table is cleared before the call
      // on from fails.
      if (ReferenceEquals(from, this)) return;
      Clear();
      MergeFrom(from);
    }
    public void MergeFrom(SpringCat.NET.Wave.IObjectBase from) {
      MergeFrom((game_cup_info)from);
    }
    /// <summary>
    /// Keys found only here stay, keys in from are added, and a key in both takes from's value;
    /// merging an object into itself returns at once.
    /// </summary>
    public void MergeFrom(game_cup_info from) {
      if (ReferenceEquals(from, this)) return;
      
      {  // propTable
        foreach (System.Collections.Generic.KeyValuePair<short, int> it in from.GetPropTable()) {
          SetPropTable(it.Key, it.Value);
        }
      }
    }
    /// <summary>
    /// Writes the count and then each key followed by its value, in the dictionary's enumeration
    /// order; it returns false at the first write that Internal.Serialize reports as failed, and
    /// whatever was already written stays in the stream.
    /// </summary>
    public bool Serialize(System.IO.Stream stream) {
      System.IO.BinaryWriter wr = new System.IO.BinaryWriter(stream);
      {  // propTable
        uint count = (uint)propTable_.Count;
        if (!SpringCat.NET.Wave.Internal.Serialize(wr, count)) return false;
        foreach (System.Collections.Generic.KeyValuePair<short, int> it in propTable_) {
          if (!SpringCat.NET.Wave.Internal.Serialize(wr, it.Key)) return false;
          if (!SpringCat.NET.Wave.Internal.Serialize(wr, it.Value)) return false;
        }
      }
      return true;
    }
    /// <summary>
    /// propTable_ is not cleared first, so existing keys missing from the stream survive; if a read
    /// fails part way, the pairs read before it have already been stored.
    /// </summary>
    public bool Deserialize(System.IO.Stream stream) {
      System.IO.BinaryReader rd = new System.IO.BinaryReader(stream);
      {  // propTable
        uint count = 0;
        if (!SpringCat.NET.Wave.Internal.Deserialize(rd, out count)) return false;
        // count comes straight from the stream, so the loop runs until that many pairs are read or
        // a read fails; a key repeated in the stream keeps its last value.
        for (uint i = 0; i < count; i++) {
          short key; {
            if(!SpringCat.NET.Wave.Internal.Deserialize(rd, out key)) return false;
          }
          int value; {
            if(!SpringCat.NET.Wave.Internal.Deserialize(rd, out value)) return false;
          }
          SetPropTable(key, value);
        }
      }
      return true;
    }
    
    
    
    
    /// <summary>
    /// Returns the live dictionary, not a copy: changes made through it change this object, and
    /// MergeFrom reads the source this way.
    /// </summary>
    public System.Collections.Generic.Dictionary<short, int> GetPropTable() {
      return propTable_;
    }
    public bool GetPropTable(short key, out int value) {
      return propTable_.TryGetValue(key, out value);
    }
    /// <summary>
    /// Yields 0 for a missing key, which looks the same as a stored 0; the out overload above tells
    /// the two apart by its bool result.
    /// </summary>
    public int GetPropTable(short key) {
      int __value = 0;
      propTable_.TryGetValue(key, out __value);
      return __value;
    }
    public void SetPropTable(short key, int value) {
      propTable_[key] = value;
    }
  }
}
namespace tellalix.protocol {
  /// <summary>
  /// Maps short keys to nested game_cup_info messages, followed by the class's own short-keyed int props.
  /// </summary>
  public class game_cup_class_info : SpringCat.NET.Wave.IObjectBase {
    /// <summary>
    /// Holds game_cup_info objects by reference: SetCupTable and MergeFrom store the given instance
    /// itself, so a Clone or CopyFrom shares each nested cup with its source.
    /// </summary>
    private System.Collections.Generic.Dictionary<short, game_cup_info> cupTable_ = new System.Collections.Generic.Dictionary<short, game_cup_info>();
    private System.Collections.Generic.Dictionary<short, int> propTable_ = new System.Collections.Generic.Dictionary<short, int>();
    public game_cup_class_info() {
      
    }
    public game_cup_class_info(game_cup_class_info from) {
      MergeFrom(from);
    }
    private static SpringCat.NET.Wave.TypeInfo game_cup_class_infoTypeInfo_ =
      new SpringCat.NET.Wave.TypeInfo((uint)190807919, 1, "tellalix.protocol.game_cup_class_info");
    public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() {
      return game_cup_class_infoTypeInfo_;
    }
    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() {
      return StaticTypeInfo();
    }
    public SpringCat.NET.Wave.IObjectBase NewInstance() {
      return new game_cup_class_info();
    }
    public SpringCat.NET.Wave.IObjectBase Clone() {
      return new game_cup_class_info(this);
    }
    public void Clear() {
      
      cupTable_.Clear();
      propTable_.Clear();
    }
    public bool Initialized() {
      return true;
    }
    /// <summary>
    /// Per cup, 2 bytes of key plus whatever Internal.Size reports for the nested game_cup_info;
    /// the prop part uses the flat rule, so 2 class props add 4 + 2 * 6 = 16.
    /// </summary>
    public int Size() {
      
      int size = 0;
      {  // cupTable
        size += 4;
        size += 2 * cupTable_.Count;
        foreach (System.Collections.Generic.KeyValuePair<short, game_cup_info> it in cupTable_) {
          size += SpringCat.NET.Wave.Internal.Size(it.Value);
        }
      }
      {  // propTable: the class's own props (track, lap, weather ...), after the cups
        size += 4;
        size += (2 + 4) * propTable_.Count;
      }
      
      return size;
    }
    public void CopyFrom(SpringCat.NET.Wave.IObjectBase from) {
      CopyFrom((game_cup_class_info)from);
    }
    public void CopyFrom(game_cup_class_info from) {
      if (ReferenceEquals(from, this)) return;
      // Clear followed by MergeFrom leaves an exact copy of from, while MergeFrom alone would keep
      // extra keys.
      Clear();
      MergeFrom(from);
    }
    public void MergeFrom(SpringCat.NET.Wave.IObjectBase from) {
      MergeFrom((game_cup_class_info)from);
    }
    /// <summary>
    /// Merges cups and then props, the last writer winning per key; a cup key in both objects ends
    /// up pointing at from's game_cup_info instance, and the two cups' props are not combined.
    /// </summary>
    public void MergeFrom(game_cup_class_info from) {
      if (ReferenceEquals(from, this)) return;
      
      {  // cupTable
        foreach (System.Collections.Generic.KeyValuePair<short, game_cup_info> it in from.GetCupTable()) {
          SetCupTable(it.Key, it.Value);
        }
      }
      {  // propTable
        foreach (System.Collections.Generic.KeyValuePair<short, int> it in from.GetPropTable()) {
          SetPropTable(it.Key, it.Value);
        }
      }
    }
    /// <summary>
    /// cupTable_ is written before propTable_ and Deserialize reads them in that same order;
    /// changing the order on only one side shifts every byte that follows.
    /// </summary>
    public bool Serialize(System.IO.Stream stream) {
      System.IO.BinaryWriter wr = new System.IO.BinaryWriter(stream);
      {  // cupTable
        uint count = (uint)cupTable_.Count;
        if (!SpringCat.NET.Wave.Internal.Serialize(wr, count)) return false;
        foreach (System.Collections.Generic.KeyValuePair<short, game_cup_info> it in cupTable_) {
          if (!SpringCat.NET.Wave.Internal.Serialize(wr, it.Key)) return false;
          if (!SpringCat.NET.Wave.Internal.Serialize(wr, it.Value)) return false;
        }
      }
      {  // propTable
        uint count = (uint)propTable_.Count;
        if (!SpringCat.NET.Wave.Internal.Serialize(wr, count)) return false;
        foreach (System.Collections.Generic.KeyValuePair<short, int> it in propTable_) {
          if (!SpringCat.NET.Wave.Internal.Serialize(wr, it.Key)) return false;
          if (!SpringCat.NET.Wave.Internal.Serialize(wr, it.Value)) return false;
        }
      }
      return true;
    }
    public bool Deserialize(System.IO.Stream stream) {
      System.IO.BinaryReader rd = new System.IO.BinaryReader(stream);
      {  // cupTable
        uint count = 0;
        if (!SpringCat.NET.Wave.Internal.Deserialize(rd, out count)) return false;
        for (uint i = 0; i < count; i++) {
          short key; {
            if(!SpringCat.NET.Wave.Internal.Deserialize(rd, out key)) return false;
          }
          // A new game_cup_info for each entry gives every key its own object; it is stored only
          // after its read succeeds, so a failing cup is never added.
          game_cup_info value = new game_cup_info(); {
            if(!SpringCat.NET.Wave.Internal.Deserialize(rd, value)) return false;
          }
          SetCupTable(key, value);
        }
      }
      {  // propTable
        uint count = 0;
        if (!SpringCat.NET.Wave.Internal.Deserialize(rd, out count)) return false;
        for (uint i = 0; i < count; i++) {
          short key;
          if (!SpringCat.NET.Wave.Internal.Deserialize(rd, out key)) return false;
          int value;
          if (!SpringCat.NET.Wave.Internal.Deserialize(rd, out value)) return false;
          SetPropTable(key, value);
        }
      }
      return true;
    }
    
    
    
    
    public System.Collections.Generic.Dictionary<short, game_cup_info> GetCupTable() {
      return cupTable_;
    }
    public bool GetCupTable(short key, out game_cup_info value) {
      return cupTable_.TryGetValue(key, out value);
    }
    public void SetCupTable(short key, game_cup_info value) {
      cupTable_[key] = value;
    }
    public System.Collections.Generic.Dictionary<short, int> GetPropTable() {
      return propTable_;
    }
    /// <summary>
    /// Unlike game_cup_info, this class has no bool overload for propTable_, so a missing key and a
    /// stored 0 can only be told apart through GetPropTable().
    /// </summary>
    public int GetPropTable(short key) {
      int value = 0;
      propTable_.TryGetValue(key, out value);
      return value;
    }
    public void SetPropTable(short key, int value) {
      propTable_[key] = value;
    }
  }
}
