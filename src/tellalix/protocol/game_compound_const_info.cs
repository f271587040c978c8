/*
 * Holds two Int16-keyed tables, one of Int32 values and one of game_card_ratio_info objects, and
 * carries both through the IObjectBase copy, size and stream contract. Serialize writes the Int32
 * table as a UInt32 count followed by key/value pairs, then writes the card-ratio table in the
 * same shape. Deserialize must read the two sections back in exactly that order, because nothing
 * in the stream marks where one ends. Size adds up both sections using the same layout. Copies go
 * through MergeFrom, which merges both tables key by key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol 
{
public class game_compound_const_info : IObjectBase
{
    public game_compound_const_info()
    {
    }

    public game_compound_const_info(game_compound_const_info from)
    {
        MergeFrom(from);
    }

    static TypeInfo game_compound_const_infoTypeInfo_ = new TypeInfo(211470255, 1, "tellalix.protocol.game_compound_const_info");

    public static TypeInfo StaticTypeInfo()
    {
        return game_compound_const_infoTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo()
    {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance()
    {
        return new game_compound_const_info();
    }

    public IObjectBase Clone()
    {
        return new game_compound_const_info(this);
    }

    /// <summary>
    /// Its values are plain Int32s, so the wire size of this table depends only on its entry count.
    /// </summary>
    Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();
    /// <summary>
    /// The wire size of this table depends on each stored value, so Size has to ask about every
    /// entry.
    /// </summary>
    Dictionary<Int16, game_card_ratio_info> cardRatioTable_ = new Dictionary<Int16, game_card_ratio_info>();

    public void Clear()
    {
        propTable_.Clear();
        cardRatioTable_.Clear();
    }

    public bool Initialized()
    {
        return true;
    }

    public Int32 Size()
    {
        Int32 size = 0;

        // Int32 table: a 4-byte count plus 2 bytes per key and 4 per value, 6 bytes per entry; 3
        // entries give 4 + 18 = 22.
        size += 4;
        size += 2 * propTable_.Count;
        size += 4 * propTable_.Count;
        
        // Card-ratio table: another 4-byte count, 2 bytes per key, plus what Internal.Size reports
        // for each value.
        size += 4;
        size += 2 * cardRatioTable_.Count;
        foreach (var item in cardRatioTable_)
        {
            size += Internal.Size(item.Value);
        }

        return size;
    }

    public void CopyFrom(IObjectBase from)
    {
        CopyFrom((game_compound_const_info)from);
    }

    public void CopyFrom(game_compound_const_info from)
    {
        // Without this check, Clear would wipe the source before MergeFrom reads from it.
        if (from == this)
            return;
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
        MergeFrom((game_compound_const_info)from);
    }

    public void MergeFrom(game_compound_const_info from)
    {
        if (from == this)
            return;
        // In each table, a key held by both sides takes the source's value and keys only held here
        // survive; the card-ratio values are stored as given, with no new objects built.
        foreach (var item in from.GetPropTable())
        {
            SetPropTable(item.Key, item.Value);
        }
        foreach (var item in from.GetCardRatioTable())
        {
            SetCardRatioTable(item.Key, item.Value);
        }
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

        // The second section starts right after the last Int32 pair, with its own UInt32 count.
        UInt32 cardRatioTableCount = (UInt32)cardRatioTable_.Count;
        if (!Internal.Serialize(o, cardRatioTableCount))
        {
            return false;
        }
        foreach (var item in cardRatioTable_)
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

        UInt32 propTableCount = 0;
        if (!Internal.Deserialize(o, out propTableCount))
        {
            return false;
        }
        // Pairs are added to any existing entries, and a repeated key overwrites the earlier one;
        // a failed read returns false and leaves the pairs read so far in place.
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

        // Read only after the whole Int32 section, matching the order Serialize writes.
        UInt32 cardRatioTableCount = 0;
        if (!Internal.Deserialize(o, out cardRatioTableCount))
        {
            return false;
        }
        for (UInt32 i = 0; i < cardRatioTableCount; ++i)
        {
            Int16 cardRatioTableKey;
            if (!Internal.Deserialize(o, out cardRatioTableKey))
            {
                return false;
            }
            // A new object for each entry, filled from the stream before it is stored.
            game_card_ratio_info cardRatioTablevalue = new game_card_ratio_info();
            if (!Internal.Deserialize(o, cardRatioTablevalue))
            {
                return false;
            }
            SetCardRatioTable(cardRatioTableKey, cardRatioTablevalue);
        }

        return true;
    }

    /// <summary>
    /// Returns the live dictionary; changes made through it change what Serialize writes.
    /// </summary>
    public Dictionary<Int16, Int32> GetPropTable()
    {
        return propTable_;
    }

    public bool GetPropTable(Int16 key, out Int32 value)
    {
        return propTable_.TryGetValue(key, out value);
    }

    /// <summary>
    /// A missing key yields 0, the same as a stored 0; use the out overload to tell the two apart.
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
    /// Returns the live dictionary, not a copy.
    /// </summary>
    public Dictionary<Int16, game_card_ratio_info> GetCardRatioTable()
    {
        return cardRatioTable_;
    }

    public bool GetCardRatioTable(Int16 key, out game_card_ratio_info value)
    {
        return cardRatioTable_.TryGetValue(key, out value);
    }

    public void SetCardRatioTable(Int16 key, game_card_ratio_info value)
    {
        cardRatioTable_[key] = value;
    }
};

};
