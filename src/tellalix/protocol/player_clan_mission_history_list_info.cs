/*
 * Keeps an ordered array of player_clan_mission_history_info entries and implements the
 * SpringCat.NET.Wave object contract over it. Every change to the array's length goes through
 * Array.Resize or assigns a whole new array. Serialize writes a count followed by each element
 * through SpringCat.NET.Wave.Internal. Deserialize reads that count and builds one new element per
 * item. Merging appends rather than matching entries, so CopyFrom clears first to get an exact
 * copy.
 */
using System;
using System.Collections.Generic;
using System.IO;


namespace tellalix.protocol{
  public class player_clan_mission_history_list_info : SpringCat.NET.Wave.IObjectBase
  {
    /// <summary>
    /// Starts as an empty array, so a new object reports a size of 4 and serializes as a zero
    /// count.
    /// </summary>
    private player_clan_mission_history_info[] listInfo_ = new player_clan_mission_history_info[0];

    public player_clan_mission_history_list_info()
    {
    }

    public player_clan_mission_history_list_info(player_clan_mission_history_list_info from)
    {
      this.MergeFrom(from);
    }


    private static SpringCat.NET.Wave.TypeInfo player_clan_mission_history_list_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo( (uint)243990959,1,"tellalix.protocol.player_clan_mission_history_list_info");
    public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
    {
      return player_clan_mission_history_list_infoTypeInfo_;
    }


    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
    {
      return StaticTypeInfo();
    }


    public SpringCat.NET.Wave.IObjectBase NewInstance()
    {
      return new player_clan_mission_history_list_info();
    }


    public SpringCat.NET.Wave.IObjectBase Clone()
    {
      return new player_clan_mission_history_list_info(this);
    }


    public void Clear()
    {
      // When the field held elements, Array.Resize gives it a new empty array. Arrays handed out
      // earlier by GetListInfo therefore keep their elements.
      Array.Resize(ref this.listInfo_, 0);
    }


    public bool Initialized()
    {
      return true;
    }


    public int Size()
    {
      int ret_ = 0;
      ret_ += 4;
      for(uint i=0;i!=listInfo_.Length;++i)
      {
        // Each element's length is taken from Internal.Size rather than from a fixed width per
        // entry.
        ret_ += SpringCat.NET.Wave.Internal.Size(this.listInfo_[i]);
      }
      return ret_;
    }


    public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
    {
      this.CopyFrom((player_clan_mission_history_list_info)from);
    }


    public void CopyFrom(player_clan_mission_history_list_info from)
    {
      if(from == this)
        return;
      this.Clear();
      this.MergeFrom(from);
    }


    public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
    {
      this.MergeFrom((player_clan_mission_history_list_info)from);
    }


    public void MergeFrom(player_clan_mission_history_list_info from)
    {
      if(from == this)
        return;
      int listInfo_Count = this.listInfo_.Length;
      // Appends: the array grows by the other list's length, and its elements are copied after the
      // existing ones. For example, 2 held plus 3 merged gives 5, in that order.
      Array.Resize(ref this.listInfo_, listInfo_Count + from.listInfo_.Length);
      Array.Copy(from.listInfo_, 0, this.listInfo_, listInfo_Count, from.listInfo_.Length);
    }


    public bool Serialize(Stream stream)
    {
      BinaryWriter bw_ = new BinaryWriter(stream);

      uint listInfo_Count_ = (uint)this.listInfo_.Length;
      if(!SpringCat.NET.Wave.Internal.Serialize(bw_, listInfo_Count_))
        return false;
      for (uint i=0;i<listInfo_Count_;i++)
      {
        if(!SpringCat.NET.Wave.Internal.Serialize(bw_, this.listInfo_[i]))
          return false;
      }

      return true;
    }


    public bool Deserialize(Stream stream)
    {
      BinaryReader br_ = new BinaryReader(stream);
      uint listInfo_Count_ = 0;
      if(!SpringCat.NET.Wave.Internal.Deserialize(br_, out listInfo_Count_))
        return false;
      // Elements are collected in a List and assigned only after every read succeeds, so a failed
      // read leaves the current array as it was. Unlike the keyed tables in the other protocol
      // classes, the old contents are replaced here, not merged.
      List<player_clan_mission_history_info> new_listInfo_ = new List<player_clan_mission_history_info>();
      for (uint i=0;i<listInfo_Count_;i++)
      {
        player_clan_mission_history_info new_listInfo_i = new player_clan_mission_history_info();

        if(!SpringCat.NET.Wave.Internal.Deserialize(br_, new_listInfo_i))
          return false;
        new_listInfo_.Add(new_listInfo_i);
      }
      this.listInfo_ = new_listInfo_.ToArray();

      return true;
    }


    public player_clan_mission_history_info[] GetListInfo()
    {
      return this.listInfo_;
    }


    public player_clan_mission_history_info GetListInfo(int index)
    {
      return this.listInfo_[index];
    }


    public void SetListInfo(player_clan_mission_history_info[] listInfo)
    {
      // Stores the caller's array itself, so later changes through either reference show in both.
      this.listInfo_ = listInfo;
    }


    public void AddListInfo(player_clan_mission_history_info listInfo)
    {
      // Each call copies the whole array into a new one that is one slot longer.
      Array.Resize(ref this.listInfo_, this.listInfo_.Length + 1);
      this.listInfo_[this.listInfo_.Length-1] = listInfo;
    }


    public void RemoveListInfo(player_clan_mission_history_info listInfo)
    {
      int index_ = 0;
      // Only the first element equal to listInfo under == is removed. With no match the array is
      // left as it is.
      for (; index_ < this.listInfo_.Length; ++index_) 
      {
        if(this.listInfo_[index_] == listInfo)
          break;
      }
      if(index_ == this.listInfo_.Length)
        return;
      // Later elements shift left one place before the array shrinks. For example, removing b from
      // [a, b, c] gives [a, c].
      for (; index_ < this.listInfo_.Length-1; ++index_) 
      {
        this.listInfo_[index_] = this.listInfo_[index_+1];
      }
      Array.Resize(ref this.listInfo_, this.listInfo_.Length-1);
    }
  }
}
