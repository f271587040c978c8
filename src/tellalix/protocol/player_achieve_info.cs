/*
 * Holds a table of short keys mapped to int values and runs it through the SpringCat.NET.Wave
 * object contract: creating an empty instance, cloning, copying, merging, reporting size and
 * binary serialization. Copying and cloning both go through MergeFrom, which writes each source
 * entry with SetPropTable, so CopyFrom is Clear followed by a merge. Serialize writes a count and
 * then key/value pairs in dictionary order. Deserialize reads the same layout back and adds each
 * pair on top of any entries already held. Size predicts the written length from the entry count
 * alone.
 */
using System.Collections.Generic;
using System.IO;


namespace tellalix.protocol{
  public class player_achieve_info : SpringCat.NET.Wave.IObjectBase
  {
    /// <summary>
    /// Keys are unique, so a later SetPropTable on the same key replaces the earlier value. The
    /// same rule settles duplicate keys met by Deserialize.
    /// </summary>
    private Dictionary<short, int> propTable_ = new Dictionary<short, int>();

    public player_achieve_info()
    {
    }

    public player_achieve_info(player_achieve_info from)
    {
      // Merging into a freshly built, empty table makes the new object an entry-by-entry copy,
      // with its own dictionary.
      this.MergeFrom(from);
    }


    private static SpringCat.NET.Wave.TypeInfo player_achieve_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo( (uint)241720319,1,"tellalix.protocol.player_achieve_info");
    public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
    {
      return player_achieve_infoTypeInfo_;
    }


    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
    {
      return StaticTypeInfo();
    }


    public SpringCat.NET.Wave.IObjectBase NewInstance()
    {
      return new player_achieve_info();
    }


    public SpringCat.NET.Wave.IObjectBase Clone()
    {
      return new player_achieve_info(this);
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
      // The total assumes a 4-byte count, then 2 bytes per short key and 4 per int value. For
      // example, 3 entries give 4 + 6 + 12 = 22 bytes.
      ret_ += 4;
      ret_ += 2*propTable_.Count;
      ret_ += 4*propTable_.Count;
      return ret_;
    }


    public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
    {
      this.CopyFrom((player_achieve_info)from);
    }


    public void CopyFrom(player_achieve_info from)
    {
      // Without this check, Clear would empty the source itself before MergeFrom read it, so every
      // entry would be lost.
      if(from == this)
        return;
      this.Clear();
      this.MergeFrom(from);
    }


    public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
    {
      this.MergeFrom((player_achieve_info)from);
    }


    public void MergeFrom(player_achieve_info from)
    {
      if(from == this)
        return;
      // Entries are added over what this object already holds. Keys present in both end with the
      // value from 'from', and the other keys of this object stay.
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


    /// <summary>
    /// A missing key reads as 0, the same as a stored 0. Use the out overload to tell them apart.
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
  }
}
