/*
 * Defines message types that are built in memory and converted to and from a binary stream. Each
 * type holds either a dictionary keyed by Int16 or an array. Notice entries (a property table plus
 * a message string) are gathered into arrays, and those arrays are grouped by Int16 key.
 * Managed-event entries are nested the same way. Every type reads and writes in one layout: a
 * UInt32 count first, then each element in turn, and Size adds up the bytes that layout needs.
 * Clone, the copy constructor and CopyFrom all go through MergeFrom, so nested objects are shared
 * by reference rather than copied.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
  /// <summary>
  /// Holds one table that maps an Int16 key to a game_daily_mission_info. It is written as a UInt32
  /// entry count followed by key/value pairs.
  /// </summary>
  public class game_daily_mission_table_info : IObjectBase
  {
    /// <summary>
    /// Returns the live dictionary, not a copy, so a caller that changes it changes this object.
    /// MergeFrom relies on this when it enumerates another instance's table.
    /// </summary>
    public Dictionary<Int16, game_daily_mission_info> GetDailyMissionTable()
    {
      return this.dailyMissionTable_;
    }

    /// <summary>
    /// Wraps TryGetValue: it returns false and leaves value at its default when the key is absent.
    /// </summary>
    public bool GetDailyMissionTable(Int16 key, out game_daily_mission_info value)
    {
      return this.dailyMissionTable_.TryGetValue(key, out value);
    }

    /// <summary>
    /// The indexer adds a new key or silently replaces the value of an existing key. Because of
    /// this, MergeFrom and Deserialize let later entries win over earlier ones.
    /// </summary>
    public void SetDailyMissionTable(Int16 key, game_daily_mission_info value)
    {
      this.dailyMissionTable_[key] = value;
    }

    private Dictionary<Int16, game_daily_mission_info> dailyMissionTable_ = new Dictionary<Int16, game_daily_mission_info>();

    public game_daily_mission_table_info()
    {
    }

    /// <summary>
    /// Starts from an empty table and merges, so the new object ends up with the same key/value
    /// pairs as from; the values themselves are the same references.
    /// </summary>
    public game_daily_mission_table_info(game_daily_mission_table_info from)
    {
      MergeFrom(from);
    }

    /// <summary>
    /// One TypeInfo per class, held in a static field, so every instance returns the same object
    /// from StaticTypeInfo and RuntimeTypeInfo.
    /// </summary>
    private static TypeInfo game_daily_mission_table_infoTypeInfo_ = new TypeInfo(194635359, 1, "tellalix.protocol.game_daily_mission_table_info");

    public static TypeInfo StaticTypeInfo()
    {
      return game_daily_mission_table_infoTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo()
    {
      return StaticTypeInfo();
    }

    public IObjectBase NewInstance()
    {
      return new game_daily_mission_table_info();
    }

    public IObjectBase Clone()
    {
      return new game_daily_mission_table_info(this);
    }

    public void Clear()
    {
      this.dailyMissionTable_.Clear();
    }

    /// <summary>
    /// No field is required, so every instance counts as initialized, including an empty one.
    /// </summary>
    public bool Initialized()
    {
      return true;
    }

    /// <summary>
    /// Mirrors the Serialize layout: 4 for the UInt32 count, 2 for each Int16 key, plus the size of
    /// each value as Internal.Size reports it. With 3 entries that is 4 + 6 + the three value
    /// sizes.
    /// </summary>
    public int Size()
    {
      int size = 0 ;
      size += 4 ; // num 1
      size += 2 * this.dailyMissionTable_.Count ;
      foreach(KeyValuePair<Int16, game_daily_mission_info> item_1 in this.dailyMissionTable_)
      {
        size += Internal.Size(item_1.Value) ;
      }
      return size;
    }

    public void CopyFrom(IObjectBase from)
    {
      this.CopyFrom((game_daily_mission_table_info)from);
    }

    /// <summary>
    /// Replace semantics: clear, then merge. The self check matters here, because clearing itself
    /// first would leave nothing to merge back in.
    /// </summary>
    public void CopyFrom(game_daily_mission_table_info from)
    {
      if (object.ReferenceEquals(from, this))
      {
        return;
      }
      this.Clear();
      this.MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
      this.MergeFrom((game_daily_mission_table_info)from);
    }

    /// <summary>
    /// Adds or overwrites keys from the other table and keeps any keys that only this table has.
    /// Self-merge returns at once without changes.
    /// </summary>
    public void MergeFrom(game_daily_mission_table_info from)
    {
      if (object.ReferenceEquals(from, this))
      {
        return;
      }
      foreach(KeyValuePair<Int16, game_daily_mission_info> item_2 in from.GetDailyMissionTable())
      {
        SetDailyMissionTable(item_2.Key, item_2.Value);
      }
    }

    /// <summary>
    /// The writer is not disposed, so the caller's stream stays open. On a failed write the method
    /// returns false, and any bytes already written stay in the stream.
    /// </summary>
    public bool Serialize(Stream stream)
    {
      BinaryWriter writer = new BinaryWriter(stream);
      // The dictionary count is written first so that Deserialize knows how many pairs to read
      // back.
      UInt32 num_1 = (UInt32)this.dailyMissionTable_.Count;
      if (!Internal.Serialize(writer, num_1)) {
        return false;
      }
      // Pairs come out in the dictionary's enumeration order, each written as key then value.
      foreach(KeyValuePair<Int16, game_daily_mission_info> item_3 in this.dailyMissionTable_)
      {
        if (!Internal.Serialize(writer, item_3.Key)) {
          return false;
        }
        if (!Internal.Serialize(writer, item_3.Value)) {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Reads the layout that Serialize writes. It does not clear first, so the pairs it reads are
    /// merged over the existing entries.
    /// </summary>
    public bool Deserialize(Stream stream)
    {
      BinaryReader reader = new BinaryReader(stream);
      UInt32 num1_1 = 0 ;
      if (!Internal.Deserialize(reader, out num1_1))
      {
        return false;
      }
      // If a read fails partway through, the pairs read so far stay in the table and the method
      // returns false.
      for(UInt32 i_1=0; i_1<num1_1; ++i_1)
      {
        Int16 dailyMissionTable_key_1;
        if (!Internal.Deserialize(reader, out dailyMissionTable_key_1))
        {
          return false;
        }
        // A fresh value object is created for each pair and filled in place by
        // Internal.Deserialize.
        game_daily_mission_info dailyMissionTable_value_1 = new game_daily_mission_info();
        if (!Internal.Deserialize(reader, dailyMissionTable_value_1))
        {
          return false;
        }
        SetDailyMissionTable(dailyMissionTable_key_1, dailyMissionTable_value_1);
      }
      return true;
    }
  }

  /// <summary>
  /// Holds one notice: an Int16-to-Int32 property table followed by a message string, serialized in
  /// that order.
  /// </summary>
  public class game_notice_info : IObjectBase
  {
    /// <summary>
    /// Compile-time copies of values from prop, typed short to match the Int16 keys of propTable_.
    /// </summary>
    public static class ETellalixProp
    {
      public const short ERP_CLOSETIME = prop.notice_message_expire_at;
      public const short ERP_NOTICENO = prop.notice_message_no;
      public const short ERP_PRIORITY = prop.notice_message_priority;
    }
    public Dictionary<Int16, Int32> GetPropTable()
    {
      return this.propTable_;
    }

    /// <summary>
    /// Use this overload when a missing key must be told apart from a stored zero.
    /// </summary>
    public bool GetPropTable(Int16 key, out Int32 value)
    {
      return this.propTable_.TryGetValue(key, out value);
    }

    /// <summary>
    /// Returns 0 both for a missing key and for a key stored as 0, because TryGetValue leaves value
    /// at its default on a miss.
    /// </summary>
    public Int32 GetPropTable(Int16 key)
    {
      Int32 value = new Int32();
      this.propTable_.TryGetValue(key, out value);
      return value;
    }

    public void SetPropTable(Int16 key, Int32 value)
    {
      this.propTable_[key] = value;
    }

    /// <summary>
    /// Starts empty. Keys are unique, and a later SetPropTable on the same key replaces the earlier
    /// value.
    /// </summary>
    private Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();

    public String GetNoticeMessage()
    {
      return this.noticeMessage_;
    }

    public void SetNoticeMessage(String value)
    {
      this.noticeMessage_ = value;
    }

    /// <summary>
    /// Starts as String.Empty rather than null, and Clear resets it to that same value.
    /// </summary>
    private String noticeMessage_ = String.Empty;

    public game_notice_info()
    {
    }

    public game_notice_info(game_notice_info from)
    {
      MergeFrom(from);
    }

    private static TypeInfo game_notice_infoTypeInfo_ = new TypeInfo(135811279, 1, "tellalix.protocol.game_notice_info");

    public static TypeInfo StaticTypeInfo()
    {
      return game_notice_infoTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo()
    {
      return StaticTypeInfo();
    }

    public IObjectBase NewInstance()
    {
      return new game_notice_info();
    }

    public IObjectBase Clone()
    {
      return new game_notice_info(this);
    }

    public void Clear()
    {
      this.propTable_.Clear();
      this.noticeMessage_ = String.Empty;
    }

    public bool Initialized()
    {
      return true;
    }

    /// <summary>
    /// Each entry costs 2 for the key and 4 for the Int32 value, on top of the 4-byte count and the
    /// string's size. With 3 entries: 4 + 6 + 12 = 22, plus SizeUnicodeString of the message.
    /// </summary>
    public int Size()
    {
      int size = 0 ;
      size += 4 ; // num 1
      size += 2 * this.propTable_.Count ;
      size += 4 * this.propTable_.Count ;
      size += Internal.SizeUnicodeString(this.noticeMessage_) ;
      return size;
    }

    public void CopyFrom(IObjectBase from)
    {
      this.CopyFrom((game_notice_info)from);
    }

    public void CopyFrom(game_notice_info from)
    {
      if (object.ReferenceEquals(from, this))
      {
        return;
      }
      this.Clear();
      this.MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
      this.MergeFrom((game_notice_info)from);
    }

    /// <summary>
    /// Merges the properties key by key, but the message is always replaced by the source's
    /// message, even when that message is empty.
    /// </summary>
    public void MergeFrom(game_notice_info from)
    {
      if (object.ReferenceEquals(from, this))
      {
        return;
      }
      foreach(KeyValuePair<Int16, Int32> item_1 in from.GetPropTable())
      {
        SetPropTable(item_1.Key, item_1.Value);
      }
      SetNoticeMessage(from.GetNoticeMessage());
    }

    public bool Serialize(Stream stream)
    {
      BinaryWriter writer = new BinaryWriter(stream);
      UInt32 num_1 = (UInt32)this.propTable_.Count;
      if (!Internal.Serialize(writer, num_1)) {
        return false;
      }
      foreach(KeyValuePair<Int16, Int32> item_2 in this.propTable_)
      {
        if (!Internal.Serialize(writer, item_2.Key)) {
          return false;
        }
        if (!Internal.Serialize(writer, item_2.Value)) {
          return false;
        }
      }
      // The string follows the whole property table, so Deserialize must read it last.
      if (!Internal.SerializeUnicodeString(writer, this.noticeMessage_)) {
        return false;
      }
      return true;
    }

    public bool Deserialize(Stream stream)
    {
      BinaryReader reader = new BinaryReader(stream);
      UInt32 num1_1 = 0 ;
      if (!Internal.Deserialize(reader, out num1_1))
      {
        return false;
      }
      for(UInt32 i_1=0; i_1<num1_1; ++i_1)
      {
        Int16 propTable_key_1;
        if (!Internal.Deserialize(reader, out propTable_key_1))
        {
          return false;
        }
        Int32 propTable_value_1;
        if (!Internal.Deserialize(reader, out propTable_value_1))
        {
          return false;
        }
        SetPropTable(propTable_key_1, propTable_value_1);
      }
      // Writes straight into the field through out, so the message is replaced whenever this call
      // runs, even if the read fails.
      if (!Internal.DeserializeUnicodeString(reader, out this.noticeMessage_))
      {
        return false;
      }
      return true;
    }
  }

  /// <summary>
  /// An ordered array of game_notice_info, serialized as a count followed by each element.
  /// </summary>
  public class game_notice_info_list : IObjectBase
  {
    /// <summary>
    /// Returns the internal array itself. Writing to its slots changes this list, but resizing
    /// requires the Set, Add and Remove methods.
    /// </summary>
    public game_notice_info[] GetInfoList()
    {
      return this.infoList_;
    }

    public game_notice_info GetInfoList(int index)
    {
      return this.infoList_[index];
    }

    /// <summary>
    /// Stores the caller's array as it is, with no copy, so later changes made through either
    /// reference are visible to both.
    /// </summary>
    public void SetInfoList(game_notice_info[] infoList)
    {
      this.infoList_ = infoList;
    }

    /// <summary>
    /// Array.Resize allocates a new array one slot longer, so each Add costs time proportional to
    /// the list length.
    /// </summary>
    public void AddInfoList(game_notice_info infoList)
    {
      Array.Resize(ref this.infoList_, this.infoList_.Length + 1);
      this.infoList_[this.infoList_.Length - 1] = infoList;
    }

    /// <summary>
    /// Removes only the first element that is reference-equal to the argument. Example: in [A, B,
    /// C], removing B stops the search at index 1, C moves down to index 1, and the array shrinks
    /// to [A, C]. If nothing matches, the list is left unchanged.
    /// </summary>
    public void RemoveInfoList(game_notice_info infoList)
    {
      int index = 0;
      for (; index < this.infoList_.Length; ++index)
      {
        if (object.ReferenceEquals(this.infoList_[index], infoList))
        {
          break;
        }
      }
      // The search ran off the end, so no element matched.
      if (index == this.infoList_.Length)
      {
        return;
      }
      // Shifts every later element one slot to the left, overwriting the removed one, before the
      // last slot is cut off.
      for (; index < this.infoList_.Length - 1; ++index)
      {
        this.infoList_[index] = this.infoList_[index + 1];
      }
      Array.Resize(ref this.infoList_, this.infoList_.Length - 1);
    }

    private game_notice_info[] infoList_ = new game_notice_info[0];

    public game_notice_info_list()
    {
    }

    public game_notice_info_list(game_notice_info_list from)
    {
      MergeFrom(from);
    }

    private static TypeInfo game_notice_info_listTypeInfo_ = new TypeInfo(232109476, 1, "tellalix.protocol.game_notice_info_list");

    public static TypeInfo StaticTypeInfo()
    {
      return game_notice_info_listTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo()
    {
      return StaticTypeInfo();
    }

    public IObjectBase NewInstance()
    {
      return new game_notice_info_list();
    }

    public IObjectBase Clone()
    {
      return new game_notice_info_list(this);
    }

    /// <summary>
    /// Resizing to 0 replaces the array with an empty one; arrays returned earlier by GetInfoList
    /// keep their old contents.
    /// </summary>
    public void Clear()
    {
      Array.Resize(ref this.infoList_, 0);
    }

    public bool Initialized()
    {
      return true;
    }

    /// <summary>
    /// 4 for the count, then the Internal.Size of each element in turn; an empty list costs 4.
    /// </summary>
    public int Size()
    {
      int size = 0 ;
      size += 4 ; // num 1
      for(UInt32 i_2=0; i_2!=this.infoList_.Length; ++i_2)
      {
        size += Internal.Size(this.infoList_[i_2]) ;
      }
      return size;
    }

    public void CopyFrom(IObjectBase from)
    {
      this.CopyFrom((game_notice_info_list)from);
    }

    public void CopyFrom(game_notice_info_list from)
    {
      if (object.ReferenceEquals(from, this))
      {
        return;
      }
      this.Clear();
      this.MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
      this.MergeFrom((game_notice_info_list)from);
    }

    /// <summary>
    /// Appends the other list's elements after this list's own elements. Example: with 2 here and 3
    /// there, the array grows to 5 and the source elements fill indices 2 to 4. The elements are
    /// shared by reference, not cloned.
    /// </summary>
    public void MergeFrom(game_notice_info_list from)
    {
      if (object.ReferenceEquals(from, this))
      {
        return;
      }
      int index = this.infoList_.Length;
      Array.Resize(ref this.infoList_, index + from.infoList_.Length);
      Array.Copy(from.infoList_, 0, this.infoList_, index, from.infoList_.Length);
    }

    /// <summary>
    /// Writes the count taken from the current array length, then each element in index order.
    /// </summary>
    public bool Serialize(Stream stream)
    {
      BinaryWriter writer = new BinaryWriter(stream);
      UInt32 num_2 = (UInt32)this.infoList_.Length;
      if (!Internal.Serialize(writer, num_2)) {
        return false;
      }
      for(UInt32 i_3=0; i_3<num_2; ++i_3)
      {
        if (!Internal.Serialize(writer, this.infoList_[i_3])) {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Reads into a temporary List and assigns the field only after every element has been read, so
    /// a failure leaves the existing array untouched. Unlike the dictionary types, a successful
    /// call replaces the contents instead of merging into them.
    /// </summary>
    public bool Deserialize(Stream stream)
    {
      BinaryReader reader = new BinaryReader(stream);
      UInt32 num1_1 = 0 ;
      if (!Internal.Deserialize(reader, out num1_1))
      {
        return false;
      }
      List<game_notice_info> infoList_values_1 = new List<game_notice_info>();
      for(UInt32 i_2=0; i_2<num1_1; ++i_2)
      {
        game_notice_info infoList_value_1 = new game_notice_info();
        if (!Internal.Deserialize(reader, infoList_value_1))
        {
          return false;
        }
        infoList_values_1.Add(infoList_value_1);
      }
      this.infoList_ = infoList_values_1.ToArray();
      return true;
    }
  }

  /// <summary>
  /// Groups notice lists by Int16 key, serialized as a count followed by key/list pairs.
  /// </summary>
  public class game_each_notice_info_list : IObjectBase
  {
    public Dictionary<Int16, game_notice_info_list> GetInfoTable()
    {
      return this.infoTable_;
    }

    public bool GetInfoTable(Int16 key, out game_notice_info_list value)
    {
      return this.infoTable_.TryGetValue(key, out value);
    }

    public void SetInfoTable(Int16 key, game_notice_info_list value)
    {
      this.infoTable_[key] = value;
    }

    private Dictionary<Int16, game_notice_info_list> infoTable_ = new Dictionary<Int16, game_notice_info_list>();

    public game_each_notice_info_list()
    {
    }

    public game_each_notice_info_list(game_each_notice_info_list from)
    {
      MergeFrom(from);
    }

    private static TypeInfo game_each_notice_info_listTypeInfo_ = new TypeInfo(101100516, 1, "tellalix.protocol.game_each_notice_info_list");

    public static TypeInfo StaticTypeInfo()
    {
      return game_each_notice_info_listTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo()
    {
      return StaticTypeInfo();
    }

    public IObjectBase NewInstance()
    {
      return new game_each_notice_info_list();
    }

    public IObjectBase Clone()
    {
      return new game_each_notice_info_list(this);
    }

    public void Clear()
    {
      this.infoTable_.Clear();
    }

    public bool Initialized()
    {
      return true;
    }

    /// <summary>
    /// 4 for the count, 2 for each key, plus each nested list's own size. For example, two keys
    /// holding empty lists give 4 + 4 + 4 + 4 = 16.
    /// </summary>
    public int Size()
    {
      int size = 0 ;
      size += 4 ; // num 1
      size += 2 * this.infoTable_.Count ;
      foreach(KeyValuePair<Int16, game_notice_info_list> item_2 in this.infoTable_)
      {
        size += Internal.Size(item_2.Value) ;
      }
      return size;
    }

    public void CopyFrom(IObjectBase from)
    {
      this.CopyFrom((game_each_notice_info_list)from);
    }

    public void CopyFrom(game_each_notice_info_list from)
    {
      if (object.ReferenceEquals(from, this))
      {
        return;
      }
      this.Clear();
      this.MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
      this.MergeFrom((game_each_notice_info_list)from);
    }

    /// <summary>
    /// Copies only the references to the nested lists, so after a Clone both objects share the same
    /// game_notice_info_list instances, and changing one list shows through both.
    /// </summary>
    public void MergeFrom(game_each_notice_info_list from)
    {
      if (object.ReferenceEquals(from, this))
      {
        return;
      }
      foreach(KeyValuePair<Int16, game_notice_info_list> item_3 in from.GetInfoTable())
      {
        SetInfoTable(item_3.Key, item_3.Value);
      }
    }

    public bool Serialize(Stream stream)
    {
      BinaryWriter writer = new BinaryWriter(stream);
      UInt32 num_3 = (UInt32)this.infoTable_.Count;
      if (!Internal.Serialize(writer, num_3)) {
        return false;
      }
      foreach(KeyValuePair<Int16, game_notice_info_list> item_4 in this.infoTable_)
      {
        if (!Internal.Serialize(writer, item_4.Key)) {
          return false;
        }
        if (!Internal.Serialize(writer, item_4.Value)) {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Each key gets a fresh game_notice_info_list that Internal.Deserialize fills in. The pairs
    /// are merged over existing keys, and pairs read before a failure are kept.
    /// </summary>
    public bool Deserialize(Stream stream)
    {
      BinaryReader reader = new BinaryReader(stream);
      UInt32 num1_2 = 0 ;
      if (!Internal.Deserialize(reader, out num1_2))
      {
        return false;
      }
      for(UInt32 i_4=0; i_4<num1_2; ++i_4)
      {
        Int16 infoTable_key_4;
        if (!Internal.Deserialize(reader, out infoTable_key_4))
        {
          return false;
        }
        game_notice_info_list infoTable_value_4 = new game_notice_info_list();
        if (!Internal.Deserialize(reader, infoTable_value_4))
        {
          return false;
        }
        SetInfoTable(infoTable_key_4, infoTable_value_4);
      }
      return true;
    }
  }

  /// <summary>
  /// Holds one Int16-to-Int32 property table with no other fields, written as a count followed by
  /// key/value pairs.
  /// </summary>
  public class game_managed_event_info : IObjectBase
  {
    public Dictionary<Int16, Int32> GetPropTable()
    {
      return this.propTable_;
    }

    public bool GetPropTable(Int16 key, out Int32 value)
    {
      return this.propTable_.TryGetValue(key, out value);
    }

    /// <summary>
    /// Returns 0 when the key is absent; use the out overload to tell absence apart from a stored
    /// 0.
    /// </summary>
    public Int32 GetPropTable(Int16 key)
    {
      Int32 value = new Int32();
      this.propTable_.TryGetValue(key, out value);
      return value;
    }

    public void SetPropTable(Int16 key, Int32 value)
    {
      this.propTable_[key] = value;
    }

    private Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();

    public game_managed_event_info()
    {
    }

    public game_managed_event_info(game_managed_event_info from)
    {
      MergeFrom(from);
    }

    private static TypeInfo game_managed_event_infoTypeInfo_ = new TypeInfo(79405135, 1, "tellalix.protocol.game_managed_event_info");

    public static TypeInfo StaticTypeInfo()
    {
      return game_managed_event_infoTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo()
    {
      return StaticTypeInfo();
    }

    public IObjectBase NewInstance()
    {
      return new game_managed_event_info();
    }

    public IObjectBase Clone()
    {
      return new game_managed_event_info(this);
    }

    public void Clear()
    {
      this.propTable_.Clear();
    }

    public bool Initialized()
    {
      return true;
    }

    /// <summary>
    /// Fixed cost per entry: 2 for the key and 4 for the value. With 2 entries: 4 + 4 + 8 = 16.
    /// </summary>
    public int Size()
    {
      int size = 0 ;
      size += 4 ; // num 1
      size += 2 * this.propTable_.Count ;
      size += 4 * this.propTable_.Count ;
      return size;
    }

    public void CopyFrom(IObjectBase from)
    {
      this.CopyFrom((game_managed_event_info)from);
    }

    public void CopyFrom(game_managed_event_info from)
    {
      if (object.ReferenceEquals(from, this))
      {
        return;
      }
      this.Clear();
      this.MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
      this.MergeFrom((game_managed_event_info)from);
    }

    /// <summary>
    /// Keys present in both tables take the source's value; keys present only here are kept.
    /// </summary>
    public void MergeFrom(game_managed_event_info from)
    {
      if (object.ReferenceEquals(from, this))
      {
        return;
      }
      foreach(KeyValuePair<Int16, Int32> item_1 in from.GetPropTable())
      {
        SetPropTable(item_1.Key, item_1.Value);
      }
    }

    public bool Serialize(Stream stream)
    {
      BinaryWriter writer = new BinaryWriter(stream);
      UInt32 num_1 = (UInt32)this.propTable_.Count;
      if (!Internal.Serialize(writer, num_1)) {
        return false;
      }
      foreach(KeyValuePair<Int16, Int32> item_2 in this.propTable_)
      {
        if (!Internal.Serialize(writer, item_2.Key)) {
          return false;
        }
        if (!Internal.Serialize(writer, item_2.Value)) {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// The table is not cleared first, and pairs read before a failed read remain in it.
    /// </summary>
    public bool Deserialize(Stream stream)
    {
      BinaryReader reader = new BinaryReader(stream);
      UInt32 num1_1 = 0 ;
      if (!Internal.Deserialize(reader, out num1_1))
      {
        return false;
      }
      for(UInt32 i_1=0; i_1<num1_1; ++i_1)
      {
        Int16 propTable_key_1;
        if (!Internal.Deserialize(reader, out propTable_key_1))
        {
          return false;
        }
        Int32 propTable_value_1;
        if (!Internal.Deserialize(reader, out propTable_value_1))
        {
          return false;
        }
        SetPropTable(propTable_key_1, propTable_value_1);
      }
      return true;
    }
  }

  /// <summary>
  /// An ordered array of game_managed_event_info, with the same add, remove, merge and
  /// serialization rules as the notice list.
  /// </summary>
  public class game_managed_event_list_info : IObjectBase
  {
    public game_managed_event_info[] GetInfoList()
    {
      return this.infoList_;
    }

    public game_managed_event_info GetInfoList(int index)
    {
      return this.infoList_[index];
    }

    public void SetInfoList(game_managed_event_info[] infoList)
    {
      this.infoList_ = infoList;
    }

    /// <summary>
    /// Grows the array by exactly one slot on each call, copying every existing element to the new
    /// array.
    /// </summary>
    public void AddInfoList(game_managed_event_info infoList)
    {
      Array.Resize(ref this.infoList_, this.infoList_.Length + 1);
      this.infoList_[this.infoList_.Length - 1] = infoList;
    }

    /// <summary>
    /// Matches by reference, not by content, and removes only the first match; a null argument
    /// removes the first null slot, if there is one.
    /// </summary>
    public void RemoveInfoList(game_managed_event_info infoList)
    {
      int index = 0;
      for (; index < this.infoList_.Length; ++index)
      {
        if (object.ReferenceEquals(this.infoList_[index], infoList))
        {
          break;
        }
      }
      if (index == this.infoList_.Length)
      {
        return;
      }
      for (; index < this.infoList_.Length - 1; ++index)
      {
        this.infoList_[index] = this.infoList_[index + 1];
      }
      Array.Resize(ref this.infoList_, this.infoList_.Length - 1);
    }

    private game_managed_event_info[] infoList_ = new game_managed_event_info[0];

    public game_managed_event_list_info()
    {
    }

    public game_managed_event_list_info(game_managed_event_list_info from)
    {
      MergeFrom(from);
    }

    private static TypeInfo game_managed_event_list_infoTypeInfo_ = new TypeInfo(49168783, 1, "tellalix.protocol.game_managed_event_list_info");

    public static TypeInfo StaticTypeInfo()
    {
      return game_managed_event_list_infoTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo()
    {
      return StaticTypeInfo();
    }

    public IObjectBase NewInstance()
    {
      return new game_managed_event_list_info();
    }

    public IObjectBase Clone()
    {
      return new game_managed_event_list_info(this);
    }

    public void Clear()
    {
      Array.Resize(ref this.infoList_, 0);
    }

    public bool Initialized()
    {
      return true;
    }

    public int Size()
    {
      int size = 0 ;
      size += 4 ; // num 1
      for(UInt32 i_1=0; i_1!=this.infoList_.Length; ++i_1)
      {
        size += Internal.Size(this.infoList_[i_1]) ;
      }
      return size;
    }

    public void CopyFrom(IObjectBase from)
    {
      this.CopyFrom((game_managed_event_list_info)from);
    }

    public void CopyFrom(game_managed_event_list_info from)
    {
      if (object.ReferenceEquals(from, this))
      {
        return;
      }
      this.Clear();
      this.MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
      this.MergeFrom((game_managed_event_list_info)from);
    }

    /// <summary>
    /// Appends a copy of the source's element references to the end of this array. Self-merge
    /// returns early, which keeps the list from doubling.
    /// </summary>
    public void MergeFrom(game_managed_event_list_info from)
    {
      if (object.ReferenceEquals(from, this))
      {
        return;
      }
      int index = this.infoList_.Length;
      Array.Resize(ref this.infoList_, index + from.infoList_.Length);
      Array.Copy(from.infoList_, 0, this.infoList_, index, from.infoList_.Length);
    }

    public bool Serialize(Stream stream)
    {
      BinaryWriter writer = new BinaryWriter(stream);
      UInt32 num_1 = (UInt32)this.infoList_.Length;
      if (!Internal.Serialize(writer, num_1)) {
        return false;
      }
      for(UInt32 i_2=0; i_2<num_1; ++i_2)
      {
        if (!Internal.Serialize(writer, this.infoList_[i_2])) {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Existing elements are replaced only after all of the count's elements have been read; any
    /// read failure returns false and keeps the previous array.
    /// </summary>
    public bool Deserialize(Stream stream)
    {
      BinaryReader reader = new BinaryReader(stream);
      UInt32 num1_1 = 0 ;
      if (!Internal.Deserialize(reader, out num1_1))
      {
        return false;
      }
      List<game_managed_event_info> infoList_values_1 = new List<game_managed_event_info>();
      for(UInt32 i_2=0; i_2<num1_1; ++i_2)
      {
        game_managed_event_info infoList_value_1 = new game_managed_event_info();
        if (!Internal.Deserialize(reader, infoList_value_1))
        {
          return false;
        }
        infoList_values_1.Add(infoList_value_1);
      }
      this.infoList_ = infoList_values_1.ToArray();
      return true;
    }
  }

  /// <summary>
  /// Maps an Int16 key to a list of managed events, with the count and then the key/list pairs on
  /// the wire.
  /// </summary>
  public class game_managed_event_each_type_info : IObjectBase
  {
    public Dictionary<Int16, game_managed_event_list_info> GetInfoTable()
    {
      return this.infoTable_;
    }

    public bool GetInfoTable(Int16 key, out game_managed_event_list_info value)
    {
      return this.infoTable_.TryGetValue(key, out value);
    }

    public void SetInfoTable(Int16 key, game_managed_event_list_info value)
    {
      this.infoTable_[key] = value;
    }

    private Dictionary<Int16, game_managed_event_list_info> infoTable_ = new Dictionary<Int16, game_managed_event_list_info>();

    public game_managed_event_each_type_info()
    {
    }

    public game_managed_event_each_type_info(game_managed_event_each_type_info from)
    {
      MergeFrom(from);
    }

    private static TypeInfo game_managed_event_each_type_infoTypeInfo_ = new TypeInfo(97465631, 1, "tellalix.protocol.game_managed_event_each_type_info");

    public static TypeInfo StaticTypeInfo()
    {
      return game_managed_event_each_type_infoTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo()
    {
      return StaticTypeInfo();
    }

    public IObjectBase NewInstance()
    {
      return new game_managed_event_each_type_info();
    }

    public IObjectBase Clone()
    {
      return new game_managed_event_each_type_info(this);
    }

    public void Clear()
    {
      this.infoTable_.Clear();
    }

    public bool Initialized()
    {
      return true;
    }

    /// <summary>
    /// Same formula as the notice grouping: 4 for the count, plus, for each key, 2 and the nested
    /// list's size.
    /// </summary>
    public int Size()
    {
      int size = 0 ;
      size += 4 ; // num 1
      size += 2 * this.infoTable_.Count ;
      foreach(KeyValuePair<Int16, game_managed_event_list_info> item_2 in this.infoTable_)
      {
        size += Internal.Size(item_2.Value) ;
      }
      return size;
    }

    public void CopyFrom(IObjectBase from)
    {
      this.CopyFrom((game_managed_event_each_type_info)from);
    }

    public void CopyFrom(game_managed_event_each_type_info from)
    {
      if (object.ReferenceEquals(from, this))
      {
        return;
      }
      this.Clear();
      this.MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
      this.MergeFrom((game_managed_event_each_type_info)from);
    }

    /// <summary>
    /// Stores the source's list objects under the same keys, so clones share the nested lists
    /// instead of copying them.
    /// </summary>
    public void MergeFrom(game_managed_event_each_type_info from)
    {
      if (object.ReferenceEquals(from, this))
      {
        return;
      }
      foreach(KeyValuePair<Int16, game_managed_event_list_info> item_3 in from.GetInfoTable())
      {
        SetInfoTable(item_3.Key, item_3.Value);
      }
    }

    public bool Serialize(Stream stream)
    {
      BinaryWriter writer = new BinaryWriter(stream);
      UInt32 num_3 = (UInt32)this.infoTable_.Count;
      if (!Internal.Serialize(writer, num_3)) {
        return false;
      }
      foreach(KeyValuePair<Int16, game_managed_event_list_info> item_4 in this.infoTable_)
      {
        if (!Internal.Serialize(writer, item_4.Key)) {
          return false;
        }
        if (!Internal.Serialize(writer, item_4.Value)) {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Reads the count, then for each key a fresh list filled by Internal.Deserialize. Entries are
    /// merged into the current table, not substituted for it.
    /// </summary>
    public bool Deserialize(Stream stream)
    {
      BinaryReader reader = new BinaryReader(stream);
      UInt32 num1_2 = 0 ;
      if (!Internal.Deserialize(reader, out num1_2))
      {
        return false;
      }
      for(UInt32 i_4=0; i_4<num1_2; ++i_4)
      {
        Int16 infoTable_key_4;
        if (!Internal.Deserialize(reader, out infoTable_key_4))
        {
          return false;
        }
        game_managed_event_list_info infoTable_value_4 = new game_managed_event_list_info();
        if (!Internal.Deserialize(reader, infoTable_value_4))
        {
          return false;
        }
        SetInfoTable(infoTable_key_4, infoTable_value_4);
      }
      return true;
    }
  }
}
