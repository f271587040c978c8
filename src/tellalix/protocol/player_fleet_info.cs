/*
 * Defines three crew objects on the SpringCat.NET.Wave object contract. player_crew_info holds int
 * properties and texts, player_crew_table_info maps short keys to player_crew_info objects, and
 * player_crew_set_info holds int properties only. Each class clones through MergeFrom, which
 * overwrites matching keys and keeps the rest, and CopyFrom clears before merging. Serialize and
 * Deserialize walk the fields in one fixed order, a count and then pairs per table, and Size adds
 * up the same bytes. The table class hands each crew to SpringCat.NET.Wave.Internal for its size
 * and encoding, and it keeps crews by reference when merging.
 */
using System.Collections.Generic;
using System.IO;


namespace tellalix.protocol{
  /// <summary>
  /// A crew's short-keyed integer properties, written as a 4-byte count followed by 2-byte key and
  /// 4-byte value pairs, then its short-keyed texts (a count, then key and Unicode string pairs).
  /// </summary>
  public class player_crew_info : SpringCat.NET.Wave.IObjectBase
  {
    public enum PropType
    {
      CREW_LEVEL = prop.crew_lv,
      POSITION = 25029,
    }
    private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
    private Dictionary<short, string> textTable_ = new Dictionary<short, string>();

    public player_crew_info()
    {
    }

    public player_crew_info(player_crew_info from)
    {
      // Clone builds on this constructor, so a clone gets new dictionaries holding the same keys,
      // ints and strings.
      this.MergeFrom(from);
    }


    private static SpringCat.NET.Wave.TypeInfo player_crew_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo( (uint)165340687,1,"tellalix.protocol.player_crew_info");
    public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
    {
      return player_crew_infoTypeInfo_;
    }


    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
    {
      return StaticTypeInfo();
    }


    public SpringCat.NET.Wave.IObjectBase NewInstance()
    {
      return new player_crew_info();
    }


    public SpringCat.NET.Wave.IObjectBase Clone()
    {
      return new player_crew_info(this);
    }


    public void Clear()
    {
      this.propTable_.Clear();
      this.textTable_.Clear();
    }


    public bool Initialized()
    {
      return true;
    }


    public int Size()
    {
      int ret_ = 0;
      // Example: 5 properties and no texts give 4 + 5*2 + 5*4 + 4 = 38 bytes.
      ret_ += 4;
      ret_ += 2*propTable_.Count;
      ret_ += 4*propTable_.Count;
      // The text table follows: a count, then a 2-byte key and a Unicode string per entry.
      ret_ += 4;
      foreach (KeyValuePair<short, string> entry in textTable_)
      {
        // SizeUnicodeString gives each string's encoded length, which has to agree with what
        // SerializeUnicodeString writes in Serialize.
        ret_ += 2 + SpringCat.NET.Wave.Internal.SizeUnicodeString(entry.Value);
      }
      return ret_;
    }


    public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
    {
      this.CopyFrom((player_crew_info)from);
    }


    public void CopyFrom(player_crew_info from)
    {
      // This check keeps Clear from wiping both tables of the source when an object is copied onto
      // itself.
      if(from == this)
        return;
      this.Clear();
      this.MergeFrom(from);
    }


    public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
    {
      this.MergeFrom((player_crew_info)from);
    }


    public void MergeFrom(player_crew_info from)
    {
      if(from == this)
        return;
      foreach (KeyValuePair<short, int> entry in from.GetPropTable())
      {
        this.SetPropTable(entry.Key, entry.Value);
      }
      // No accessor returns the whole text table, so the other instance's private field is read
      // directly. Texts already held under other keys remain.
      foreach (KeyValuePair<short, string> entry in from.textTable_)
      {
        this.SetTextTable(entry.Key, entry.Value);
      }
    }


    public bool Serialize(Stream stream)
    {
      // The writer is never disposed, so the caller's stream stays open after the call.
      BinaryWriter bw_ = new BinaryWriter(stream);

      // Fields are written in the order Deserialize reads them: the property count and pairs
      // first, then the text count and pairs. The first failed write returns false, and bytes
      // already written stay in the stream.
      uint propTable_Count_ = (uint)this.propTable_.Count;
      if(!SpringCat.NET.Wave.Internal.Serialize(bw_, propTable_Count_))
        return false;
      foreach (KeyValuePair<short, int> entry in this.propTable_)
      {
        if(!SpringCat.NET.Wave.Internal.Serialize(bw_, entry.Key))
          return false;
        if(!SpringCat.NET.Wave.Internal.Serialize(bw_, entry.Value))
          return false;
      }
      uint textTable_Count_ = (uint)this.textTable_.Count;
      if(!SpringCat.NET.Wave.Internal.Serialize(bw_, textTable_Count_))
        return false;
      foreach (KeyValuePair<short, string> entry in this.textTable_)
      {
        if(!SpringCat.NET.Wave.Internal.Serialize(bw_, entry.Key))
          return false;
        if(!SpringCat.NET.Wave.Internal.SerializeUnicodeString(bw_, entry.Value))
          return false;
      }

      return true;
    }


    public bool Deserialize(Stream stream)
    {
      BinaryReader br_ = new BinaryReader(stream);
      uint propTable_Count_ = 0;
      // Pairs are merged into the current tables through SetPropTable and SetTextTable, so call
      // Clear first to get exactly the stream's contents. Pairs read before a failure stay
      // applied.
      if(!SpringCat.NET.Wave.Internal.Deserialize(br_, out propTable_Count_))
        return false;
      for (uint i=0;i<propTable_Count_;i++)
      {
        short new_propTable_key_i = 0;
        if(!SpringCat.NET.Wave.Internal.Deserialize(br_, out new_propTable_key_i))
          return false;
        int new_propTable_value_i = 0;
        if(!SpringCat.NET.Wave.Internal.Deserialize(br_, out new_propTable_value_i))
          return false;
        this.SetPropTable(new_propTable_key_i, new_propTable_value_i);
      }
      uint textTable_Count_ = 0;
      if(!SpringCat.NET.Wave.Internal.Deserialize(br_, out textTable_Count_))
        return false;
      for (uint i=0;i<textTable_Count_;i++)
      {
        short new_textTable_key_i = 0;
        if(!SpringCat.NET.Wave.Internal.Deserialize(br_, out new_textTable_key_i))
          return false;
        string new_textTable_value_i;
        if(!SpringCat.NET.Wave.Internal.DeserializeUnicodeString(br_, out new_textTable_value_i))
          return false;
        this.SetTextTable(new_textTable_key_i, new_textTable_value_i);
      }

      return true;
    }


    public Dictionary<short, int>  GetPropTable()
    {
      return this.propTable_;
    }


    public bool GetPropTable(short key, out int value)
    {
      return this.propTable_.TryGetValue(key, out value);
    }


    /// <summary>
    /// A missing key reads as 0, the same as a stored 0. The out overload tells them apart.
    /// </summary>
    public int GetPropTable(short key)
    {
      int ret = 0;
      this.propTable_.TryGetValue(key, out ret);
      return ret;
    }

    
    public void SetPropTable(short key, int value)
    {
      this.propTable_[key] = value;
    }


    /// <summary>
    /// A missing key reads as null.
    /// </summary>
    public string GetTextTable(short key)
    {
      string ret = null;
      this.textTable_.TryGetValue(key, out ret);
      return ret;
    }


    public void SetTextTable(short key, string value)
    {
      this.textTable_[key] = value;
    }
  }


  public class player_crew_table_info : SpringCat.NET.Wave.IObjectBase
  {
    /// <summary>
    /// Values are player_crew_info objects held by reference; setting or merging does not copy
    /// them.
    /// </summary>
    private Dictionary<short, player_crew_info> crewTable_ = new Dictionary<short, player_crew_info>();

    public player_crew_table_info()
    {
    }

    public player_crew_table_info(player_crew_table_info from)
    {
      // MergeFrom stores the source's crew objects directly, so a copy or Clone shares each
      // player_crew_info with the original. Changing one crew's properties shows in both tables.
      this.MergeFrom(from);
    }


    private static SpringCat.NET.Wave.TypeInfo player_crew_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo( (uint)193757599,1,"tellalix.protocol.player_crew_table_info");
    public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
    {
      return player_crew_table_infoTypeInfo_;
    }


    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
    {
      return StaticTypeInfo();
    }


    public SpringCat.NET.Wave.IObjectBase NewInstance()
    {
      return new player_crew_table_info();
    }


    public SpringCat.NET.Wave.IObjectBase Clone()
    {
      return new player_crew_table_info(this);
    }


    public void Clear()
    {
      this.crewTable_.Clear();
    }


    public bool Initialized()
    {
      return true;
    }


    public int Size()
    {
      int ret_ = 0;
      ret_ += 4;
      // Keys count 2 bytes each, while each crew's length comes from Internal.Size. For example, 3
      // crews add 4 + 6 bytes plus the three reported sizes.
      ret_ += 2*crewTable_.Count;
      foreach (KeyValuePair<short, player_crew_info> entry in crewTable_)
      {
        ret_ += SpringCat.NET.Wave.Internal.Size(entry.Value);
      }
      return ret_;
    }


    public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
    {
      this.CopyFrom((player_crew_table_info)from);
    }


    public void CopyFrom(player_crew_table_info from)
    {
      if(from == this)
        return;
      this.Clear();
      this.MergeFrom(from);
    }


    public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
    {
      this.MergeFrom((player_crew_table_info)from);
    }


    public void MergeFrom(player_crew_table_info from)
    {
      if(from == this)
        return;
      foreach (KeyValuePair<short, player_crew_info> entry in from.GetCrewTable())
      {
        this.SetCrewTable(entry.Key, entry.Value);
      }
    }


    public bool Serialize(Stream stream)
    {
      BinaryWriter bw_ = new BinaryWriter(stream);

      uint crewTable_Count_ = (uint)this.crewTable_.Count;
      if(!SpringCat.NET.Wave.Internal.Serialize(bw_, crewTable_Count_))
        return false;
      foreach (KeyValuePair<short, player_crew_info> entry in this.crewTable_)
      {
        if(!SpringCat.NET.Wave.Internal.Serialize(bw_, entry.Key))
          return false;
        // Each crew's encoding follows its key in the stream, and Deserialize reads it back in the
        // same key-then-crew order.
        if(!SpringCat.NET.Wave.Internal.Serialize(bw_, entry.Value))
          return false;
      }

      return true;
    }


    public bool Deserialize(Stream stream)
    {
      BinaryReader br_ = new BinaryReader(stream);
      uint crewTable_Count_ = 0;
      if(!SpringCat.NET.Wave.Internal.Deserialize(br_, out crewTable_Count_))
        return false;
      for (uint i=0;i<crewTable_Count_;i++)
      {
        short new_crewTable_key_i = 0;
        if(!SpringCat.NET.Wave.Internal.Deserialize(br_, out new_crewTable_key_i))
          return false;
        // A fresh crew is built per entry and stored only after it reads fully. On a failed read
        // it is dropped, but crews stored earlier in the loop remain.
        player_crew_info new_crewTable_value_i = new player_crew_info();
        if(!SpringCat.NET.Wave.Internal.Deserialize(br_, new_crewTable_value_i))
          return false;
        // A repeated key in the stream replaces the crew stored earlier under it.
        this.SetCrewTable(new_crewTable_key_i, new_crewTable_value_i);
      }

      return true;
    }


    public Dictionary<short, player_crew_info>  GetCrewTable()
    {
      return this.crewTable_;
    }


    public bool GetCrewTable(short key, out player_crew_info value)
    {
      return this.crewTable_.TryGetValue(key, out value);
    }


    public void SetCrewTable(short key, player_crew_info value)
    {
      this.crewTable_[key] = value;
    }
  }


  /// <summary>
  /// Holds only short-keyed int properties. It uses the same layout and merge rules as the property
  /// table of player_crew_info, but has no text table.
  /// </summary>
  public class player_crew_set_info : SpringCat.NET.Wave.IObjectBase
  {
    private Dictionary<short, int> propTable_ = new Dictionary<short, int>();

    public player_crew_set_info()
    {
    }

    public player_crew_set_info(player_crew_set_info from)
    {
      this.MergeFrom(from);
    }


    private static SpringCat.NET.Wave.TypeInfo player_crew_set_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo( (uint)241974655,1,"tellalix.protocol.player_crew_set_info");
    public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
    {
      return player_crew_set_infoTypeInfo_;
    }


    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
    {
      return StaticTypeInfo();
    }


    public SpringCat.NET.Wave.IObjectBase NewInstance()
    {
      return new player_crew_set_info();
    }


    public SpringCat.NET.Wave.IObjectBase Clone()
    {
      return new player_crew_set_info(this);
    }


    public void Clear()
    {
      this.propTable_.Clear();
    }


    public bool Initialized()
    {
      return true;
    }


    public int Size()
    {
      int ret_ = 0;
      ret_ += 4;
      ret_ += 2*propTable_.Count;
      // For example, 2 entries give 4 + 4 + 8 = 16 bytes.
      ret_ += 4*propTable_.Count;
      return ret_;
    }


    public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
    {
      this.CopyFrom((player_crew_set_info)from);
    }


    public void CopyFrom(player_crew_set_info from)
    {
      if(from == this)
        return;
      this.Clear();
      this.MergeFrom(from);
    }


    public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
    {
      this.MergeFrom((player_crew_set_info)from);
    }


    public void MergeFrom(player_crew_set_info from)
    {
      if(from == this)
        return;
      foreach (KeyValuePair<short, int> entry in from.GetPropTable())
      {
        this.SetPropTable(entry.Key, entry.Value);
      }
    }


    public bool Serialize(Stream stream)
    {
      BinaryWriter bw_ = new BinaryWriter(stream);

      uint propTable_Count_ = (uint)this.propTable_.Count;
      if(!SpringCat.NET.Wave.Internal.Serialize(bw_, propTable_Count_))
        return false;
      foreach (KeyValuePair<short, int> entry in this.propTable_)
      {
        if(!SpringCat.NET.Wave.Internal.Serialize(bw_, entry.Key))
          return false;
        if(!SpringCat.NET.Wave.Internal.Serialize(bw_, entry.Value))
          return false;
      }

      return true;
    }


    public bool Deserialize(Stream stream)
    {
      BinaryReader br_ = new BinaryReader(stream);
      uint propTable_Count_ = 0;
      if(!SpringCat.NET.Wave.Internal.Deserialize(br_, out propTable_Count_))
        return false;
      for (uint i=0;i<propTable_Count_;i++)
      {
        short new_propTable_key_i = 0;
        if(!SpringCat.NET.Wave.Internal.Deserialize(br_, out new_propTable_key_i))
          return false;
        int new_propTable_value_i = 0;
        if(!SpringCat.NET.Wave.Internal.Deserialize(br_, out new_propTable_value_i))
          return false;
        this.SetPropTable(new_propTable_key_i, new_propTable_value_i);
      }

      return true;
    }


    public Dictionary<short, int>  GetPropTable()
    {
      return this.propTable_;
    }


    public bool GetPropTable(short key, out int value)
    {
      return this.propTable_.TryGetValue(key, out value);
    }


    public int GetPropTable(short key)
    {
      int ret = 0;
      this.propTable_.TryGetValue(key, out ret);
      return ret;
    }

    
    public void SetPropTable(short key, int value)
    {
      this.propTable_[key] = value;
    }
  }
}
