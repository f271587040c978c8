/*
 * Defines three stream-encoded reward records for the IObjectBase contract.
 * game_stage_reward_table_info maps Int16 keys to game_item_info values.
 * game_league_season_rank_reward_info pairs an Int16-to-Int32 table with one game_item_info.
 * game_league_season_rank_reward_table_info maps Int16 keys to those season records, so it nests
 * the second class inside a keyed table. Each class writes a UInt32 count followed by key/value
 * pairs, or its fields in a fixed order, and its Deserialize must read in the same order. Size
 * follows that layout, and Clone, the copy constructors and CopyFrom all end in MergeFrom.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol 
{
/// <summary>
/// Int16-keyed table of game_item_info values, encoded as a UInt32 count followed by key/value
/// pairs.
/// </summary>
public class game_stage_reward_table_info : IObjectBase
{
    public game_stage_reward_table_info()
    {
    }

    public game_stage_reward_table_info(game_stage_reward_table_info from)
    {
        MergeFrom(from);
    }

    /// <summary>
    /// One TypeInfo shared by every instance and returned by both type-info methods.
    /// </summary>
    static TypeInfo game_stage_reward_table_infoTypeInfo_ = new TypeInfo(114948095, 1, "tellalix.protocol.game_stage_reward_table_info");

    public static TypeInfo StaticTypeInfo()
    {
        return game_stage_reward_table_infoTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo()
    {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance()
    {
        return new game_stage_reward_table_info();
    }

    public IObjectBase Clone()
    {
        return new game_stage_reward_table_info(this);
    }

    /// <summary>
    /// Setting an existing key replaces its value, so each key holds one item.
    /// </summary>
    Dictionary<Int16, game_item_info> stageRewardTable_ = new Dictionary<Int16, game_item_info>();

    public void Clear()
    {
        stageRewardTable_.Clear();
    }

    public bool Initialized()
    {
        return true;
    }

    public Int32 Size()
    {
        Int32 size = 0;

        // A 4-byte count, 2 bytes per key, plus each item's reported size; 5 items reporting 12
        // bytes each give 4 + 10 + 60 = 74.
        size += 4;
        size += 2 * stageRewardTable_.Count;
        foreach (var item in stageRewardTable_)
        {
            size += Internal.Size(item.Value);
        }

        return size;
    }

    public void CopyFrom(IObjectBase from)
    {
        CopyFrom((game_stage_reward_table_info)from);
    }

    public void CopyFrom(game_stage_reward_table_info from)
    {
        // Without this check, Clear would empty the source before MergeFrom reads from it.
        if (from == this)
            return;
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
        MergeFrom((game_stage_reward_table_info)from);
    }

    /// <summary>
    /// Keys held by both sides take the source's item, and keys only present here are kept.
    /// </summary>
    public void MergeFrom(game_stage_reward_table_info from)
    {
        if (from == this)
            return;
        foreach (var item in from.GetStageRewardTable())
        {
            SetStageRewardTable(item.Key, item.Value);
        }
    }

    public bool Serialize(Stream stream)
    {
        BinaryWriter o = new BinaryWriter(stream);

        UInt32 stageRewardTableCount = (UInt32)stageRewardTable_.Count;
        if (!Internal.Serialize(o, stageRewardTableCount))
        {
            return false;
        }
        foreach (var item in stageRewardTable_)
        {
            if (!Internal.Serialize(o, item.Key))
            {
                return false;
            }
            if (!Internal.Serialize(o, item.Value))
            {
                return false;
            }
        }

        return true;
    }

    public bool Deserialize(Stream stream)
    {
        BinaryReader o = new BinaryReader(stream);

        UInt32 stageRewardTableCount = 0;
        if (!Internal.Deserialize(o, out stageRewardTableCount))
        {
            return false;
        }
        // Read pairs are added to existing entries, and a repeated key overwrites the earlier one;
        // on a failed read, false is returned and the pairs read so far stay.
        for (UInt32 i = 0; i < stageRewardTableCount; ++i)
        {
            Int16 stageRewardTableKey;
            if (!Internal.Deserialize(o, out stageRewardTableKey))
            {
                return false;
            }
            // Each key gets a new item object that is filled from the stream.
            game_item_info stageRewardTablevalue = new game_item_info();
            if (!Internal.Deserialize(o, stageRewardTablevalue))
            {
                return false;
            }
            SetStageRewardTable(stageRewardTableKey, stageRewardTablevalue);
        }

        return true;
    }

    /// <summary>
    /// Returns the live dictionary; changes through it alter what Serialize writes.
    /// </summary>
    public Dictionary<Int16, game_item_info> GetStageRewardTable()
    {
        return stageRewardTable_;
    }

    public bool GetStageRewardTable(Int16 key, out game_item_info value)
    {
        return stageRewardTable_.TryGetValue(key, out value);
    }

    public void SetStageRewardTable(Int16 key, game_item_info value)
    {
        stageRewardTable_[key] = value;
    }
};


/// <summary>
/// A season rank reward: an Int16-to-Int32 table followed by one game_item_info, always encoded in
/// that order.
/// </summary>
public class game_league_season_rank_reward_info : IObjectBase
{
    public game_league_season_rank_reward_info()
    {
    }

    public game_league_season_rank_reward_info(game_league_season_rank_reward_info from)
    {
        MergeFrom(from);
    }

    static TypeInfo game_league_season_rank_reward_infoTypeInfo_ = new TypeInfo(304751, 1, "tellalix.protocol.game_league_season_rank_reward_info");

    public static TypeInfo StaticTypeInfo()
    {
        return game_league_season_rank_reward_infoTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo()
    {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance()
    {
        return new game_league_season_rank_reward_info();
    }

    public IObjectBase Clone()
    {
        return new game_league_season_rank_reward_info(this);
    }

    Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();
    /// <summary>
    /// Starts as a new empty item, so Size, Serialize and Deserialize have an object to work on
    /// before any SetItemInfo call.
    /// </summary>
    game_item_info itemInfo_ = new game_item_info();

    /// <summary>
    /// The item is cleared in place rather than replaced, so whoever else holds this object through
    /// GetItemInfo sees it emptied.
    /// </summary>
    public void Clear()
    {
        propTable_.Clear();
        itemInfo_.Clear();
    }

    public bool Initialized()
    {
        return true;
    }

    public Int32 Size()
    {
        Int32 size = 0;

        // The table takes a 4-byte count plus 6 bytes per entry (2 for the key, 4 for the value),
        // then the item's reported size is added; 2 entries and an item of 12 bytes give 4 + 12 +
        // 12 = 28.
        size += 4;
        size += 2 * propTable_.Count;
        size += 4 * propTable_.Count;
        
        size += Internal.Size(itemInfo_);

        return size;
    }

    public void CopyFrom(IObjectBase from)
    {
        CopyFrom((game_league_season_rank_reward_info)from);
    }

    public void CopyFrom(game_league_season_rank_reward_info from)
    {
        // Skipping self-copy keeps Clear from wiping the table and item that MergeFrom would read
        // next.
        if (from == this)
            return;
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
        MergeFrom((game_league_season_rank_reward_info)from);
    }

    /// <summary>
    /// The Int32 table is merged key by key, but the item is not merged: SetItemInfo replaces ours
    /// with the source's object.
    /// </summary>
    public void MergeFrom(game_league_season_rank_reward_info from)
    {
        if (from == this)
            return;
        foreach (var item in from.GetPropTable())
        {
            SetPropTable(item.Key, item.Value);
        }
        SetItemInfo(from.GetItemInfo());
    }

    public bool Serialize(Stream stream)
    {
        BinaryWriter o = new BinaryWriter(stream);

        UInt32 propTableCount = (UInt32)propTable_.Count;
        if (!Internal.Serialize(o, propTableCount))
        {
            return false;
        }
        foreach (var item in propTable_)
        {
            if (!Internal.Serialize(o, item.Key))
            {
                return false;
            }
            if (!Internal.Serialize(o, item.Value))
            {
                return false;
            }
        }

        // The item comes right after the last table pair, with no count or marker before it.
        if (!Internal.Serialize(o, itemInfo_))
        {
            return false;
        }

        return true;
    }

    public bool Deserialize(Stream stream)
    {
        BinaryReader o = new BinaryReader(stream);

        UInt32 propTableCount = 0;
        if (!Internal.Deserialize(o, out propTableCount))
        {
            return false;
        }
        // Pairs are added to existing entries, and a repeated key overwrites; a failure returns
        // false and keeps the pairs read so far.
        for (UInt32 i = 0; i < propTableCount; ++i)
        {
            Int16 propTableKey;
            if (!Internal.Deserialize(o, out propTableKey))
            {
                return false;
            }
            Int32 propTablevalue;
            if (!Internal.Deserialize(o, out propTablevalue))
            {
                return false;
            }
            SetPropTable(propTableKey, propTablevalue);
        }

        // Fills the current item object in place instead of making a new one, so any reference
        // obtained earlier from GetItemInfo sees the data read here.
        if (!Internal.Deserialize(o, itemInfo_))
        {
            return false;
        }

        return true;
    }

    public Dictionary<Int16, Int32> GetPropTable()
    {
        return propTable_;
    }

    public bool GetPropTable(Int16 key, out Int32 value)
    {
        return propTable_.TryGetValue(key, out value);
    }

    /// <summary>
    /// A missing key yields 0, which looks the same as a stored 0; the out overload tells them
    /// apart.
    /// </summary>
    public Int32 GetPropTable(Int16 key)
    {
        Int32 result = default(Int32);
        propTable_.TryGetValue(key, out result);
        return result;
    }

    public void SetPropTable(Int16 key, Int32 value)
    {
        propTable_[key] = value;
    }

    /// <summary>
    /// Returns the held object, not a copy; changes through it are written by Serialize.
    /// </summary>
    public game_item_info GetItemInfo()
    {
        return itemInfo_;
    }

    /// <summary>
    /// The given object is stored as the item; later Clear, Size, Serialize and Deserialize calls
    /// all act on it.
    /// </summary>
    public void SetItemInfo(game_item_info value)
    {
        itemInfo_ = value;
    }
};


/// <summary>
/// Int16-keyed table of season rank rewards; each value carries its own Int32 table and item.
/// </summary>
public class game_league_season_rank_reward_table_info : IObjectBase
{
    public game_league_season_rank_reward_table_info()
    {
    }

    public game_league_season_rank_reward_table_info(game_league_season_rank_reward_table_info from)
    {
        MergeFrom(from);
    }

    static TypeInfo game_league_season_rank_reward_table_infoTypeInfo_ = new TypeInfo(45236735, 1, "tellalix.protocol.game_league_season_rank_reward_table_info");

    public static TypeInfo StaticTypeInfo()
    {
        return game_league_season_rank_reward_table_infoTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo()
    {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance()
    {
        return new game_league_season_rank_reward_table_info();
    }

    public IObjectBase Clone()
    {
        return new game_league_season_rank_reward_table_info(this);
    }

    /// <summary>
    /// Setting an existing key replaces the whole season record rather than merging into it.
    /// </summary>
    Dictionary<Int16, game_league_season_rank_reward_info> seasonRankTable_ = new Dictionary<Int16, game_league_season_rank_reward_info>();

    public void Clear()
    {
        seasonRankTable_.Clear();
    }

    public bool Initialized()
    {
        return true;
    }

    public Int32 Size()
    {
        Int32 size = 0;

        // A 4-byte count, 2 bytes per key, plus each record's reported size; 2 records of 28 bytes
        // give 4 + 4 + 56 = 64.
        size += 4;
        size += 2 * seasonRankTable_.Count;
        foreach (var item in seasonRankTable_)
        {
            size += Internal.Size(item.Value);
        }

        return size;
    }

    public void CopyFrom(IObjectBase from)
    {
        CopyFrom((game_league_season_rank_reward_table_info)from);
    }

    public void CopyFrom(game_league_season_rank_reward_table_info from)
    {
        // Prevents Clear from emptying the source before it is read.
        if (from == this)
            return;
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
        MergeFrom((game_league_season_rank_reward_table_info)from);
    }

    /// <summary>
    /// Overlapping keys take the source's record object itself, so the two tables share it
    /// afterwards.
    /// </summary>
    public void MergeFrom(game_league_season_rank_reward_table_info from)
    {
        if (from == this)
            return;
        foreach (var item in from.GetSeasonRankTable())
        {
            SetSeasonRankTable(item.Key, item.Value);
        }
    }

    public bool Serialize(Stream stream)
    {
        BinaryWriter o = new BinaryWriter(stream);

        UInt32 seasonRankTableCount = (UInt32)seasonRankTable_.Count;
        if (!Internal.Serialize(o, seasonRankTableCount))
        {
            return false;
        }
        foreach (var item in seasonRankTable_)
        {
            if (!Internal.Serialize(o, item.Key))
            {
                return false;
            }
            if (!Internal.Serialize(o, item.Value))
            {
                return false;
            }
        }

        return true;
    }

    public bool Deserialize(Stream stream)
    {
        BinaryReader o = new BinaryReader(stream);

        UInt32 seasonRankTableCount = 0;
        if (!Internal.Deserialize(o, out seasonRankTableCount))
        {
            return false;
        }
        // Entries add to or overwrite what is already stored; a failure partway returns false and
        // keeps the records read so far.
        for (UInt32 i = 0; i < seasonRankTableCount; ++i)
        {
            Int16 seasonRankTableKey;
            if (!Internal.Deserialize(o, out seasonRankTableKey))
            {
                return false;
            }
            // A new record per key, so its Int32 table and item start empty before the stream
            // fills them.
            game_league_season_rank_reward_info seasonRankTablevalue = new game_league_season_rank_reward_info();
            if (!Internal.Deserialize(o, seasonRankTablevalue))
            {
                return false;
            }
            SetSeasonRankTable(seasonRankTableKey, seasonRankTablevalue);
        }

        return true;
    }

    /// <summary>
    /// Returns the live dictionary; changes through it are picked up by Serialize.
    /// </summary>
    public Dictionary<Int16, game_league_season_rank_reward_info> GetSeasonRankTable()
    {
        return seasonRankTable_;
    }

    public bool GetSeasonRankTable(Int16 key, out game_league_season_rank_reward_info value)
    {
        return seasonRankTable_.TryGetValue(key, out value);
    }

    public void SetSeasonRankTable(Int16 key, game_league_season_rank_reward_info value)
    {
        seasonRankTable_[key] = value;
    }
};

};
