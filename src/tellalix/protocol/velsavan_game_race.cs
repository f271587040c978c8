/*
 * Defines six more wire-format message types built like the cup messages: each keeps one
 * dictionary keyed by short, and three of them hold int values while three hold a nested message
 * type. Serialize writes a uint count and then key/value pairs, and Deserialize reads them back,
 * creating a fresh nested instance for each entry. Size adds 4 for the count, 2 per key, and
 * either 4 per int or the nested size. Copying goes through MergeFrom, which overwrites entries
 * with the same key and shares nested instances by reference.
 */
namespace tellalix.protocol {
  /// <summary>
  /// Each short key maps to a game_cup_class_info, which holds game_cup_info entries in turn, so
  /// the data held here reaches three levels of tables.
  /// </summary>
  public class game_cup_class_table_info : SpringCat.NET.Wave.IObjectBase {
    /// <summary>
    /// SetClassTable and MergeFrom store the given game_cup_class_info itself and never copy it, so
    /// a clone and its source share each class object and an edit to one shows in both.
    /// </summary>
    private System.Collections.Generic.Dictionary<short, game_cup_class_info> classTable_ = new System.Collections.Generic.Dictionary<short, game_cup_class_info>();
    public game_cup_class_table_info() {
      
    }
    /// <summary>
    /// Copies only the dictionary entries; the game_cup_class_info objects are the ones from
    /// already holds.
    /// </summary>
    public game_cup_class_table_info(game_cup_class_table_info from) {
      MergeFrom(from);
    }
    private static SpringCat.NET.Wave.TypeInfo game_cup_class_table_infoTypeInfo_ =
      new SpringCat.NET.Wave.TypeInfo((uint)168417535, 1, "tellalix.protocol.game_cup_class_table_info");
    public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() {
      return game_cup_class_table_infoTypeInfo_;
    }
    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() {
      return StaticTypeInfo();
    }
    public SpringCat.NET.Wave.IObjectBase NewInstance() {
      return new game_cup_class_table_info();
    }
    public SpringCat.NET.Wave.IObjectBase Clone() {
      return new game_cup_class_table_info(this);
    }
    public void Clear() {
      
      classTable_.Clear();
    }
    public bool Initialized() {
      return true;
    }
    /// <summary>
    /// Each entry costs its 2-byte key plus the nested size from Internal.Size, so the total grows
    /// with every cup and prop inside every class; an empty table costs 4 bytes and 3 classes cost
    /// 4 + 6 = 10 before their nested sizes.
    /// </summary>
    public int Size() {
      
      int size = 0;
      {  // classTable
        size += 4;
        size += 2 * classTable_.Count;
        foreach (System.Collections.Generic.KeyValuePair<short, game_cup_class_info> it in classTable_) {
          size += SpringCat.NET.Wave.Internal.Size(it.Value);
        }
      }
      
      return size;
    }
    public void CopyFrom(SpringCat.NET.Wave.IObjectBase from) {
      CopyFrom((game_cup_class_table_info)from);
    }
    public void CopyFrom(game_cup_class_table_info from) {
      // The same-object check comes before Clear, because when from is this object, clearing first
      // would empty the source as well.
      if (ReferenceEquals(from, this)) return;
      Clear();
      MergeFrom(from);
    }
    public void MergeFrom(SpringCat.NET.Wave.IObjectBase from) {
      MergeFrom((game_cup_class_table_info)from);
    }
    /// <summary>
    /// A key present in both objects ends up with from's class object in place of this one's; the
    /// two classes' cups are not combined.
    /// </summary>
    public void MergeFrom(game_cup_class_table_info from) {
      if (ReferenceEquals(from, this)) return;
      
      {  // classTable
        foreach (System.Collections.Generic.KeyValuePair<short, game_cup_class_info> it in from.GetClassTable()) {
          SetClassTable(it.Key, it.Value);
        }
      }
    }
    /// <summary>
    /// Each key is followed at once by its whole nested message, so a reader has to consume a full
    /// game_cup_class_info before the next key; a false from any nested write ends the method with
    /// false.
    /// </summary>
    public bool Serialize(System.IO.Stream stream) {
      System.IO.BinaryWriter wr = new System.IO.BinaryWriter(stream);
      {  // classTable
        uint count = (uint)classTable_.Count;
        if (!SpringCat.NET.Wave.Internal.Serialize(wr, count)) return false;
        foreach (System.Collections.Generic.KeyValuePair<short, game_cup_class_info> it in classTable_) {
          if (!SpringCat.NET.Wave.Internal.Serialize(wr, it.Key)) return false;
          if (!SpringCat.NET.Wave.Internal.Serialize(wr, it.Value)) return false;
        }
      }
      return true;
    }
    public bool Deserialize(System.IO.Stream stream) {
      System.IO.BinaryReader rd = new System.IO.BinaryReader(stream);
      {  // classTable
        uint count = 0;
        if (!SpringCat.NET.Wave.Internal.Deserialize(rd, out count)) return false;
        for (uint i = 0; i < count; i++) {
          short key; {
            if(!SpringCat.NET.Wave.Internal.Deserialize(rd, out key)) return false;
          }
          // A new game_cup_class_info for each entry gives each key its own object; it is filled
          // by Internal.Deserialize and stored only after that read succeeds.
          game_cup_class_info value = new game_cup_class_info(); {
            if(!SpringCat.NET.Wave.Internal.Deserialize(rd, value)) return false;
          }
          SetClassTable(key, value);
        }
      }
      return true;
    }
    
    
    
    
    /// <summary>
    /// Returns the dictionary itself; adding or removing classes through it changes what Size and
    /// Serialize see.
    /// </summary>
    public System.Collections.Generic.Dictionary<short, game_cup_class_info> GetClassTable() {
      return classTable_;
    }
    public bool GetClassTable(short key, out game_cup_class_info value) {
      return classTable_.TryGetValue(key, out value);
    }
    public void SetClassTable(short key, game_cup_class_info value) {
      classTable_[key] = value;
    }
  }
}
namespace tellalix.protocol {
  /// <summary>
  /// A flat table of short keys to int values, laid out on the wire like game_cup_info's
  /// propTable_; it is also the value type nested inside game_each_race_condition_table_info.
  /// </summary>
  public class game_race_condition_table_info : SpringCat.NET.Wave.IObjectBase {
    private System.Collections.Generic.Dictionary<short, int> conditionTable_ = new System.Collections.Generic.Dictionary<short, int>();
    public game_race_condition_table_info() {
      
    }
    public game_race_condition_table_info(game_race_condition_table_info from) {
      MergeFrom(from);
    }
    private static SpringCat.NET.Wave.TypeInfo game_race_condition_table_infoTypeInfo_ =
      new SpringCat.NET.Wave.TypeInfo((uint)106778015, 1, "tellalix.protocol.game_race_condition_table_info");
    public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() {
      return game_race_condition_table_infoTypeInfo_;
    }
    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() {
      return StaticTypeInfo();
    }
    public SpringCat.NET.Wave.IObjectBase NewInstance() {
      return new game_race_condition_table_info();
    }
    public SpringCat.NET.Wave.IObjectBase Clone() {
      return new game_race_condition_table_info(this);
    }
    public void Clear() {
      
      conditionTable_.Clear();
    }
    public bool Initialized() {
      return true;
    }
    /// <summary>
    /// The result depends only on the entry count, never on the values: 5 conditions give 4 + 2 * 5
    /// + 4 * 5 = 34 bytes.
    /// </summary>
    public int Size() {
      
      int size = 0;
      {  // conditionTable
        size += 4;
        size += 2 * conditionTable_.Count;
        size += 4 * conditionTable_.Count;
      }
      
      return size;
    }
    public void CopyFrom(SpringCat.NET.Wave.IObjectBase from) {
      CopyFrom((game_race_condition_table_info)from);
    }
    public void CopyFrom(game_race_condition_table_info from) {
      if (ReferenceEquals(from, this)) return;
      Clear();
      MergeFrom(from);
    }
    public void MergeFrom(SpringCat.NET.Wave.IObjectBase from) {
      MergeFrom((game_race_condition_table_info)from);
    }
    /// <summary>
    /// Entries of from overwrite the same keys here and keys missing from from are kept, so
    /// MergeFrom never removes a condition.
    /// </summary>
    public void MergeFrom(game_race_condition_table_info from) {
      if (ReferenceEquals(from, this)) return;
      
      {  // conditionTable
        foreach (System.Collections.Generic.KeyValuePair<short, int> it in from.GetConditionTable()) {
          SetConditionTable(it.Key, it.Value);
        }
      }
    }
    /// <summary>
    /// The pairs follow the dictionary's enumeration order, which Dictionary does not specify, so
    /// two tables with equal contents are not promised identical bytes.
    /// </summary>
    public bool Serialize(System.IO.Stream stream) {
      System.IO.BinaryWriter wr = new System.IO.BinaryWriter(stream);
      {  // conditionTable
        uint count = (uint)conditionTable_.Count;
        if (!SpringCat.NET.Wave.Internal.Serialize(wr, count)) return false;
        foreach (System.Collections.Generic.KeyValuePair<short, int> it in conditionTable_) {
          if (!SpringCat.NET.Wave.Internal.Serialize(wr, it.Key)) return false;
          if (!SpringCat.NET.Wave.Internal.Serialize(wr, it.Value)) return false;
        }
      }
      return true;
    }
    public bool Deserialize(System.IO.Stream stream) {
      System.IO.BinaryReader rd = new System.IO.BinaryReader(stream);
      {  // conditionTable
        uint count = 0;
        if (!SpringCat.NET.Wave.Internal.Deserialize(rd, out count)) return false;
        // Each pair is applied with SetConditionTable, so a duplicate key later in the stream
        // replaces the earlier value and the table can end up with fewer entries than the count
        // read.
        for (uint i = 0; i < count; i++) {
          short key; {
            if(!SpringCat.NET.Wave.Internal.Deserialize(rd, out key)) return false;
          }
          int value; {
            if(!SpringCat.NET.Wave.Internal.Deserialize(rd, out value)) return false;
          }
          SetConditionTable(key, value);
        }
      }
      return true;
    }
    
    
    
    
    public System.Collections.Generic.Dictionary<short, int> GetConditionTable() {
      return conditionTable_;
    }
    public bool GetConditionTable(short key, out int value) {
      return conditionTable_.TryGetValue(key, out value);
    }
    /// <summary>
    /// Returns 0 for an unknown key; the bool overload above is the way to tell a stored 0 from a
    /// missing key.
    /// </summary>
    public int GetConditionTable(short key) {
      int __value = 0;
      conditionTable_.TryGetValue(key, out __value);
      return __value;
    }
    public void SetConditionTable(short key, int value) {
      conditionTable_[key] = value;
    }
  }
}
namespace tellalix.protocol {
  /// <summary>
  /// One short key per nested game_race_condition_table_info, so this is the second level above the
  /// flat condition table.
  /// </summary>
  public class game_each_race_condition_table_info : SpringCat.NET.Wave.IObjectBase {
    private System.Collections.Generic.Dictionary<short, game_race_condition_table_info> raceConditionTable_ = new System.Collections.Generic.Dictionary<short, game_race_condition_table_info>();
    public game_each_race_condition_table_info() {
      
    }
    public game_each_race_condition_table_info(game_each_race_condition_table_info from) {
      MergeFrom(from);
    }
    private static SpringCat.NET.Wave.TypeInfo game_each_race_condition_table_infoTypeInfo_ =
      new SpringCat.NET.Wave.TypeInfo((uint)66703215, 1, "tellalix.protocol.game_each_race_condition_table_info");
    public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() {
      return game_each_race_condition_table_infoTypeInfo_;
    }
    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() {
      return StaticTypeInfo();
    }
    public SpringCat.NET.Wave.IObjectBase NewInstance() {
      return new game_each_race_condition_table_info();
    }
    public SpringCat.NET.Wave.IObjectBase Clone() {
      return new game_each_race_condition_table_info(this);
    }
    public void Clear() {
      
      raceConditionTable_.Clear();
    }
    public bool Initialized() {
      return true;
    }
    /// <summary>
    /// The fixed part is 4 bytes plus 2 per key, 4 + 6 = 10 for 3 keys, and then each nested table
    /// adds whatever Internal.Size reports for it.
    /// </summary>
    public int Size() {
      
      int size = 0;
      {  // raceConditionTable
        size += 4;
        size += 2 * raceConditionTable_.Count;
        foreach (System.Collections.Generic.KeyValuePair<short, game_race_condition_table_info> it in raceConditionTable_) {
          size += SpringCat.NET.Wave.Internal.Size(it.Value);
        }
      }
      
      return size;
    }
    public void CopyFrom(SpringCat.NET.Wave.IObjectBase from) {
      CopyFrom((game_each_race_condition_table_info)from);
    }
    public void CopyFrom(game_each_race_condition_table_info from) {
      if (ReferenceEquals(from, this)) return;
      Clear();
      MergeFrom(from);
    }
    public void MergeFrom(SpringCat.NET.Wave.IObjectBase from) {
      MergeFrom((game_each_race_condition_table_info)from);
    }
    /// <summary>
    /// Only the outer keys are merged: for a key in both objects the nested table is replaced by
    /// from's instance, and conditions are not merged one by one.
    /// </summary>
    public void MergeFrom(game_each_race_condition_table_info from) {
      if (ReferenceEquals(from, this)) return;
      
      {  // raceConditionTable
        foreach (System.Collections.Generic.KeyValuePair<short, game_race_condition_table_info> it in from.GetRaceConditionTable()) {
          SetRaceConditionTable(it.Key, it.Value);
        }
      }
    }
    /// <summary>
    /// A nested table that fails to serialize makes the whole call return false, with the earlier
    /// entries already in the stream.
    /// </summary>
    public bool Serialize(System.IO.Stream stream) {
      System.IO.BinaryWriter wr = new System.IO.BinaryWriter(stream);
      {  // raceConditionTable
        uint count = (uint)raceConditionTable_.Count;
        if (!SpringCat.NET.Wave.Internal.Serialize(wr, count)) return false;
        foreach (System.Collections.Generic.KeyValuePair<short, game_race_condition_table_info> it in raceConditionTable_) {
          if (!SpringCat.NET.Wave.Internal.Serialize(wr, it.Key)) return false;
          if (!SpringCat.NET.Wave.Internal.Serialize(wr, it.Value)) return false;
        }
      }
      return true;
    }
    public bool Deserialize(System.IO.Stream stream) {
      System.IO.BinaryReader rd = new System.IO.BinaryReader(stream);
      {  // raceConditionTable
        uint count = 0;
        if (!SpringCat.NET.Wave.Internal.Deserialize(rd, out count)) return false;
        for (uint i = 0; i < count; i++) {
          short key; {
            if(!SpringCat.NET.Wave.Internal.Deserialize(rd, out key)) return false;
          }
          // The nested read goes into a freshly created table, so entries from an earlier key
          // cannot carry over into it.
          game_race_condition_table_info value = new game_race_condition_table_info(); {
            if(!SpringCat.NET.Wave.Internal.Deserialize(rd, value)) return false;
          }
          SetRaceConditionTable(key, value);
        }
      }
      return true;
    }
    
    
    
    
    public System.Collections.Generic.Dictionary<short, game_race_condition_table_info> GetRaceConditionTable() {
      return raceConditionTable_;
    }
    /// <summary>
    /// For a missing key value is null, as Dictionary.TryGetValue gives for a reference type, and
    /// the result is false.
    /// </summary>
    public bool GetRaceConditionTable(short key, out game_race_condition_table_info value) {
      return raceConditionTable_.TryGetValue(key, out value);
    }
    public void SetRaceConditionTable(short key, game_race_condition_table_info value) {
      raceConditionTable_[key] = value;
    }
  }
}
namespace tellalix.protocol {
  /// <summary>
  /// A flat short-to-int table built the same way as game_race_condition_table_info, differing only
  /// in its TypeInfo and accessor names.
  /// </summary>
  public class game_cup_no_table_info : SpringCat.NET.Wave.IObjectBase {
    private System.Collections.Generic.Dictionary<short, int> cupNoTable_ = new System.Collections.Generic.Dictionary<short, int>();
    public game_cup_no_table_info() {
      
    }
    public game_cup_no_table_info(game_cup_no_table_info from) {
      MergeFrom(from);
    }
    private static SpringCat.NET.Wave.TypeInfo game_cup_no_table_infoTypeInfo_ =
      new SpringCat.NET.Wave.TypeInfo((uint)72441743, 1, "tellalix.protocol.game_cup_no_table_info");
    public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() {
      return game_cup_no_table_infoTypeInfo_;
    }
    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() {
      return StaticTypeInfo();
    }
    public SpringCat.NET.Wave.IObjectBase NewInstance() {
      return new game_cup_no_table_info();
    }
    public SpringCat.NET.Wave.IObjectBase Clone() {
      return new game_cup_no_table_info(this);
    }
    public void Clear() {
      
      cupNoTable_.Clear();
    }
    public bool Initialized() {
      return true;
    }
    /// <summary>
    /// An empty table still goes out as a 4-byte count, so Size returns 4; 10 entries give 4 + 20 +
    /// 40 = 64.
    /// </summary>
    public int Size() {
      
      int size = 0;
      {  // cupNoTable
        size += 4;
        size += 2 * cupNoTable_.Count;
        size += 4 * cupNoTable_.Count;
      }
      
      return size;
    }
    public void CopyFrom(SpringCat.NET.Wave.IObjectBase from) {
      CopyFrom((game_cup_no_table_info)from);
    }
    public void CopyFrom(game_cup_no_table_info from) {
      if (ReferenceEquals(from, this)) return;
      Clear();
      MergeFrom(from);
    }
    public void MergeFrom(SpringCat.NET.Wave.IObjectBase from) {
      MergeFrom((game_cup_no_table_info)from);
    }
    /// <summary>
    /// Adds and overwrites only; a key that exists only in this object keeps its value.
    /// </summary>
    public void MergeFrom(game_cup_no_table_info from) {
      if (ReferenceEquals(from, this)) return;
      
      {  // cupNoTable
        foreach (System.Collections.Generic.KeyValuePair<short, int> it in from.GetCupNoTable()) {
          SetCupNoTable(it.Key, it.Value);
        }
      }
    }
    public bool Serialize(System.IO.Stream stream) {
      System.IO.BinaryWriter wr = new System.IO.BinaryWriter(stream);
      {  // cupNoTable
        uint count = (uint)cupNoTable_.Count;
        if (!SpringCat.NET.Wave.Internal.Serialize(wr, count)) return false;
        foreach (System.Collections.Generic.KeyValuePair<short, int> it in cupNoTable_) {
          if (!SpringCat.NET.Wave.Internal.Serialize(wr, it.Key)) return false;
          if (!SpringCat.NET.Wave.Internal.Serialize(wr, it.Value)) return false;
        }
      }
      return true;
    }
    /// <summary>
    /// cupNoTable_ is not cleared before reading, so entries already present and absent from the
    /// stream survive next to the ones read.
    /// </summary>
    public bool Deserialize(System.IO.Stream stream) {
      System.IO.BinaryReader rd = new System.IO.BinaryReader(stream);
      {  // cupNoTable
        uint count = 0;
        if (!SpringCat.NET.Wave.Internal.Deserialize(rd, out count)) return false;
        for (uint i = 0; i < count; i++) {
          short key; {
            if(!SpringCat.NET.Wave.Internal.Deserialize(rd, out key)) return false;
          }
          int value; {
            if(!SpringCat.NET.Wave.Internal.Deserialize(rd, out value)) return false;
          }
          SetCupNoTable(key, value);
        }
      }
      return true;
    }
    
    
    
    
    public System.Collections.Generic.Dictionary<short, int> GetCupNoTable() {
      return cupNoTable_;
    }
    public bool GetCupNoTable(short key, out int value) {
      return cupNoTable_.TryGetValue(key, out value);
    }
    /// <summary>
    /// A missing key and a key stored with 0 both return 0 here.
    /// </summary>
    public int GetCupNoTable(short key) {
      int __value = 0;
      cupNoTable_.TryGetValue(key, out __value);
      return __value;
    }
    /// <summary>
    /// Inserts or overwrites; the class has no method that removes a single key, so removal goes
    /// through the dictionary returned by GetCupNoTable().
    /// </summary>
    public void SetCupNoTable(short key, int value) {
      cupNoTable_[key] = value;
    }
  }
}
namespace tellalix.protocol {
  /// <summary>
  /// The value type held under each key of game_race_position_table_info: a flat table of short
  /// keys to int values, laid out like the other int tables.
  /// </summary>
  public class game_race_position_info : SpringCat.NET.Wave.IObjectBase {
    private System.Collections.Generic.Dictionary<short, int> propTable_ = new System.Collections.Generic.Dictionary<short, int>();
    public game_race_position_info() {
      
    }
    public game_race_position_info(game_race_position_info from) {
      MergeFrom(from);
    }
    private static SpringCat.NET.Wave.TypeInfo game_race_position_infoTypeInfo_ =
      new SpringCat.NET.Wave.TypeInfo((uint)157390943, 1, "tellalix.protocol.game_race_position_info");
    public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() {
      return game_race_position_infoTypeInfo_;
    }
    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() {
      return StaticTypeInfo();
    }
    public SpringCat.NET.Wave.IObjectBase NewInstance() {
      return new game_race_position_info();
    }
    public SpringCat.NET.Wave.IObjectBase Clone() {
      return new game_race_position_info(this);
    }
    public void Clear() {
      
      propTable_.Clear();
    }
    public bool Initialized() {
      return true;
    }
    /// <summary>
    /// For 2 props this gives 4 + 4 + 8 = 16 bytes.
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
      CopyFrom((game_race_position_info)from);
    }
    public void CopyFrom(game_race_position_info from) {
      if (ReferenceEquals(from, this)) return;
      Clear();
      MergeFrom(from);
    }
    public void MergeFrom(SpringCat.NET.Wave.IObjectBase from) {
      MergeFrom((game_race_position_info)from);
    }
    public void MergeFrom(game_race_position_info from) {
      if (ReferenceEquals(from, this)) return;
      
      {  // propTable
        foreach (System.Collections.Generic.KeyValuePair<short, int> it in from.GetPropTable()) {
          SetPropTable(it.Key, it.Value);
        }
      }
    }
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
    /// If the stream ends after a key but before its value, the method returns false and that key
    /// is not stored, because SetPropTable runs only after both reads succeed.
    /// </summary>
    public bool Deserialize(System.IO.Stream stream) {
      System.IO.BinaryReader rd = new System.IO.BinaryReader(stream);
      {  // propTable
        uint count = 0;
        if (!SpringCat.NET.Wave.Internal.Deserialize(rd, out count)) return false;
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
    
    
    
    
    public System.Collections.Generic.Dictionary<short, int> GetPropTable() {
      return propTable_;
    }
    public bool GetPropTable(short key, out int value) {
      return propTable_.TryGetValue(key, out value);
    }
    public int GetPropTable(short key) {
      int __value = 0;
      propTable_.TryGetValue(key, out __value);
      return __value;
    }
    public void SetPropTable(short key, int value) {
      // Assigning through the indexer adds a new key or replaces an existing one without throwing.
      propTable_[key] = value;
    }
  }
}
namespace tellalix.protocol {
  /// <summary>
  /// Maps short keys to game_race_position_info objects, which are stored and shared by reference
  /// like the values of the other nested tables.
  /// </summary>
  public class game_race_position_table_info : SpringCat.NET.Wave.IObjectBase {
    private System.Collections.Generic.Dictionary<short, game_race_position_info> positionTable_ = new System.Collections.Generic.Dictionary<short, game_race_position_info>();
    public game_race_position_table_info() {
      
    }
    public game_race_position_table_info(game_race_position_table_info from) {
      MergeFrom(from);
    }
    private static SpringCat.NET.Wave.TypeInfo game_race_position_table_infoTypeInfo_ =
      new SpringCat.NET.Wave.TypeInfo((uint)198655983, 1, "tellalix.protocol.game_race_position_table_info");
    public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() {
      return game_race_position_table_infoTypeInfo_;
    }
    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() {
      return StaticTypeInfo();
    }
    public SpringCat.NET.Wave.IObjectBase NewInstance() {
      return new game_race_position_table_info();
    }
    public SpringCat.NET.Wave.IObjectBase Clone() {
      return new game_race_position_table_info(this);
    }
    public void Clear() {
      
      positionTable_.Clear();
    }
    public bool Initialized() {
      return true;
    }
    /// <summary>
    /// With 3 positions the fixed part is 4 + 3 * 2 = 10 bytes, and each game_race_position_info
    /// then adds its own Internal.Size.
    /// </summary>
    public int Size() {
      
      int size = 0;
      {  // positionTable
        size += 4;
        size += 2 * positionTable_.Count;
        foreach (System.Collections.Generic.KeyValuePair<short, game_race_position_info> it in positionTable_) {
          size += SpringCat.NET.Wave.Internal.Size(it.Value);
        }
      }
      
      return size;
    }
    public void CopyFrom(SpringCat.NET.Wave.IObjectBase from) {
      CopyFrom((game_race_position_table_info)from);
    }
    public void CopyFrom(game_race_position_table_info from) {
      if (ReferenceEquals(from, this)) return;
      Clear();
      MergeFrom(from);
    }
    public void MergeFrom(SpringCat.NET.Wave.IObjectBase from) {
      MergeFrom((game_race_position_table_info)from);
    }
    /// <summary>
    /// Clone goes through here, so the cloned table holds the same game_race_position_info objects
    /// as the source, and changing a prop through one shows in the other.
    /// </summary>
    public void MergeFrom(game_race_position_table_info from) {
      if (ReferenceEquals(from, this)) return;
      
      {  // positionTable
        foreach (System.Collections.Generic.KeyValuePair<short, game_race_position_info> it in from.GetPositionTable()) {
          SetPositionTable(it.Key, it.Value);
        }
      }
    }
    /// <summary>
    /// The count is written from positionTable_.Count before the loop; changing the dictionary
    /// during the loop makes its enumerator throw, so the table must stay unchanged while Serialize
    /// runs.
    /// </summary>
    public bool Serialize(System.IO.Stream stream) {
      System.IO.BinaryWriter wr = new System.IO.BinaryWriter(stream);
      {  // positionTable
        uint count = (uint)positionTable_.Count;
        if (!SpringCat.NET.Wave.Internal.Serialize(wr, count)) return false;
        foreach (System.Collections.Generic.KeyValuePair<short, game_race_position_info> it in positionTable_) {
          if (!SpringCat.NET.Wave.Internal.Serialize(wr, it.Key)) return false;
          if (!SpringCat.NET.Wave.Internal.Serialize(wr, it.Value)) return false;
        }
      }
      return true;
    }
    public bool Deserialize(System.IO.Stream stream) {
      System.IO.BinaryReader rd = new System.IO.BinaryReader(stream);
      {  // positionTable
        uint count = 0;
        if (!SpringCat.NET.Wave.Internal.Deserialize(rd, out count)) return false;
        for (uint i = 0; i < count; i++) {
          short key; {
            if(!SpringCat.NET.Wave.Internal.Deserialize(rd, out key)) return false;
          }
          // Each entry gets a new game_race_position_info, filled before SetPositionTable adds it,
          // so a failed read leaves no half-read entry in the table.
          game_race_position_info value = new game_race_position_info(); {
            if(!SpringCat.NET.Wave.Internal.Deserialize(rd, value)) return false;
          }
          SetPositionTable(key, value);
        }
      }
      return true;
    }
    
    
    
    
    /// <summary>
    /// Returns the live dictionary, so edits made through it change what Size and Serialize report.
    /// </summary>
    public System.Collections.Generic.Dictionary<short, game_race_position_info> GetPositionTable() {
      return positionTable_;
    }
    public bool GetPositionTable(short key, out game_race_position_info value) {
      return positionTable_.TryGetValue(key, out value);
    }
    public void SetPositionTable(short key, game_race_position_info value) {
      positionTable_[key] = value;
    }
  }
}
