/*
 * Carries an int property table, a text table and a raw byte array under the SpringCat.NET.Wave
 * object contract. The stream holds the property count and pairs, then the text count and
 * key/string pairs, then the byte array through SpringCat.NET.Wave.Internal. Size, Serialize and
 * Deserialize all follow that order. MergeFrom overwrites matching table keys but appends the
 * bytes, and CopyFrom clears first so that a copy is exact. Looking up a text by a missing key
 * gives an empty string.
 */
using System;
using System.Collections.Generic;
using System.IO;


namespace tellalix.protocol{
  public class player_ghost_play_table_info : SpringCat.NET.Wave.IObjectBase
  {
    private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
    private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
    /// <summary>
    /// This class keeps the bytes as raw bytes. They start empty, so Size and Serialize see a zero
    /// length.
    /// </summary>
    private byte[] ghostInfo_ = new byte[0];

    public player_ghost_play_table_info()
    {
    }

    public player_ghost_play_table_info(player_ghost_play_table_info from)
    {
      this.MergeFrom(from);
    }


    private static SpringCat.NET.Wave.TypeInfo player_ghost_play_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo( (uint)168044527,1,"tellalix.protocol.player_ghost_play_table_info");
    public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
    {
      return player_ghost_play_table_infoTypeInfo_;
    }


    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
    {
      return StaticTypeInfo();
    }


    public SpringCat.NET.Wave.IObjectBase NewInstance()
    {
      return new player_ghost_play_table_info();
    }


    public SpringCat.NET.Wave.IObjectBase Clone()
    {
      return new player_ghost_play_table_info(this);
    }


    public void Clear()
    {
      this.propTable_.Clear();
      this.textTable_.Clear();
      // When bytes were held, Array.Resize gives the field a new empty array. Any array returned
      // earlier by GetGhostInfo stays untouched.
      Array.Resize(ref this.ghostInfo_, 0);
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
      ret_ += 4*propTable_.Count;
      ret_ += 4;
      // The 2-byte text keys are counted here, apart from the strings, which gives the same total
      // as adding 2 per entry.
      ret_ += 2*textTable_.Count;
      foreach (KeyValuePair<short, string> entry in textTable_)
      {
        ret_ += SpringCat.NET.Wave.Internal.SizeUnicodeString(entry.Value);
      }
      ret_ += 4;
      // For example, 1 property, no texts and a 10-byte ghost give 4 + 6 + 4 + 0 + 4 + 10 = 28
      // bytes. The last 4 stands for a length prefix before the raw bytes.
      ret_ += 1*ghostInfo_.Length;
      return ret_;
    }


    public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
    {
      this.CopyFrom((player_ghost_play_table_info)from);
    }


    public void CopyFrom(player_ghost_play_table_info from)
    {
      if(from == this)
        return;
      this.Clear();
      this.MergeFrom(from);
    }


    public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
    {
      this.MergeFrom((player_ghost_play_table_info)from);
    }


    public void MergeFrom(player_ghost_play_table_info from)
    {
      if(from == this)
        return;
      foreach (KeyValuePair<short, int> entry in from.GetPropTable())
      {
        this.SetPropTable(entry.Key, entry.Value);
      }
      foreach (KeyValuePair<short, string> entry in from.GetTextTable())
      {
        this.SetTextTable(entry.Key, entry.Value);
      }
      // Unlike the tables, the bytes are appended, not replaced. For example, merging 2 bytes onto
      // 3 gives 5, with the source's bytes after this object's.
      int ghostInfo_Count = this.ghostInfo_.Length;
      Array.Resize(ref this.ghostInfo_, ghostInfo_Count + from.ghostInfo_.Length);
      Array.Copy(from.ghostInfo_, 0, this.ghostInfo_, ghostInfo_Count, from.ghostInfo_.Length);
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

      // The byte array is written last, in one call, matching where Deserialize reads it.
      if(!SpringCat.NET.Wave.Internal.Serialize(bw_, this.ghostInfo_))
        return false;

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
      uint textTable_Count_ = 0;
      if(!SpringCat.NET.Wave.Internal.Deserialize(br_, out textTable_Count_))
        return false;
      for (uint i=0;i<textTable_Count_;i++)
      {
        short new_textTable_key_i = 0;
        if(!SpringCat.NET.Wave.Internal.Deserialize(br_, out new_textTable_key_i))
          return false;
        string new_textTable_value_i = string.Empty;
        if(!SpringCat.NET.Wave.Internal.DeserializeUnicodeString(br_, out new_textTable_value_i))
          return false;
        this.SetTextTable(new_textTable_key_i, new_textTable_value_i);
      }

      // The tables are merged into, but this field is assigned the array read from the stream, so
      // the old bytes are replaced.
      if(!SpringCat.NET.Wave.Internal.Deserialize(br_, out this.ghostInfo_))
        return false;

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


    public Dictionary<short, string>  GetTextTable()
    {
      return this.textTable_;
    }


    public bool GetTextTable(short key, out string value)
    {
      return this.textTable_.TryGetValue(key, out value);
    }


    public string GetTextTable(short key)
    {
      string ret = string.Empty;
      // TryGetValue sets ret to null on a miss, so it is reset to empty. A missing key therefore
      // reads as an empty string, unlike GetTextTable of player_crew_info.
      if (!this.textTable_.TryGetValue(key, out ret)) ret = string.Empty;
      return ret;
    }

    
    public void SetTextTable(short key, string value)
    {
      this.textTable_[key] = value;
    }


    public byte[] GetGhostInfo()
    {
      return this.ghostInfo_;
    }


    public byte GetGhostInfo(int index)
    {
      return this.ghostInfo_[index];
    }


    public void SetGhostInfo(int index, byte value)
    {
      // The index has to lie within the current array. This only overwrites a byte and never grows
      // the array; AddGhostInfo does that.
      this.ghostInfo_[index] = value;
    }


    public void SetGhostInfo(byte[] value)
    {
      // Keeps the caller's array, not a copy, so later changes through either reference show in
      // both.
      this.ghostInfo_ = value;
    }


    public void AddGhostInfo(byte value)
    {
      // Each call allocates a new array one byte longer and copies the old bytes into it before
      // setting the last slot.
      Array.Resize(ref this.ghostInfo_, this.ghostInfo_.Length + 1);
      this.ghostInfo_[this.ghostInfo_.Length-1] = value;
    }
  }
}
