/*
 * Holds an Int16-keyed table of game_compound_const_info objects, each carrying its own Int32
 * table and card-ratio table. It serializes as a UInt32 count followed by key and value pairs in
 * enumeration order. Deserialize reads that layout back, builds a new value object per key and
 * stores it with SetCompoundConstTable. Size uses the same layout to predict the encoded length.
 * Copies go through MergeFrom, which stores the source's value objects themselves, so copies share
 * them with the source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol 
{
public class game_compound_const_table_info : IObjectBase
{
    public game_compound_const_table_info()
    {
    }

    public game_compound_const_table_info(game_compound_const_table_info from)
    {
        MergeFrom(from);
    }

    /// <summary>
    /// A single TypeInfo shared by all instances.
    /// </summary>
    static TypeInfo game_compound_const_table_infoTypeInfo_ = new TypeInfo(239870015, 1, "tellalix.protocol.game_compound_const_table_info");

    public static TypeInfo StaticTypeInfo()
    {
        return game_compound_const_table_infoTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo()
    {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance()
    {
        return new game_compound_const_table_info();
    }

    public IObjectBase Clone()
    {
        return new game_compound_const_table_info(this);
    }

    /// <summary>
    /// Setting an existing key replaces its value; there is at most one value per key.
    /// </summary>
    Dictionary<Int16, game_compound_const_info> compoundConstTable_ = new Dictionary<Int16, game_compound_const_info>();

    public void Clear()
    {
        compoundConstTable_.Clear();
    }

    public bool Initialized()
    {
        return true;
    }

    public Int32 Size()
    {
        Int32 size = 0;

        // A 4-byte count plus 2 bytes per key and each value's reported size; one entry whose
        // value reports 22 bytes gives 4 + 2 + 22 = 28.
        size += 4;
        size += 2 * compoundConstTable_.Count;
        foreach (var item in compoundConstTable_)
        {
            size += Internal.Size(item.Value);
        }

        return size;
    }

    public void CopyFrom(IObjectBase from)
    {
        CopyFrom((game_compound_const_table_info)from);
    }

    public void CopyFrom(game_compound_const_table_info from)
    {
        // Prevents Clear from emptying the source before it is read.
        if (from == this)
            return;
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
        MergeFrom((game_compound_const_table_info)from);
    }

    /// <summary>
    /// Overlapping keys take the source's value and other keys stay; the values are shared with the
    /// source, not duplicated.
    /// </summary>
    public void MergeFrom(game_compound_const_table_info from)
    {
        if (from == this)
            return;
        foreach (var item in from.GetCompoundConstTable())
        {
            SetCompoundConstTable(item.Key, item.Value);
        }
    }

    public bool Serialize(Stream stream)
    {
        BinaryWriter o = new BinaryWriter(stream);

        UInt32 compoundConstTableCount = (UInt32)compoundConstTable_.Count;
        if (!Internal.Serialize(o, compoundConstTableCount))
        {
            return false;
        }
        foreach (var item in compoundConstTable_)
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

        UInt32 compoundConstTableCount = 0;
        if (!Internal.Deserialize(o, out compoundConstTableCount))
        {
            return false;
        }
        // Entries add to or overwrite what is already stored; a failed read returns false and
        // leaves the pairs read so far.
        for (UInt32 i = 0; i < compoundConstTableCount; ++i)
        {
            Int16 compoundConstTableKey;
            if (!Internal.Deserialize(o, out compoundConstTableKey))
            {
                return false;
            }
            // A new value object is built per key and filled from the stream.
            game_compound_const_info compoundConstTablevalue = new game_compound_const_info();
            if (!Internal.Deserialize(o, compoundConstTablevalue))
            {
                return false;
            }
            SetCompoundConstTable(compoundConstTableKey, compoundConstTablevalue);
        }

        return true;
    }

    /// <summary>
    /// Returns the live dictionary, so edits through it change this object.
    /// </summary>
    public Dictionary<Int16, game_compound_const_info> GetCompoundConstTable()
    {
        return compoundConstTable_;
    }

    public bool GetCompoundConstTable(Int16 key, out game_compound_const_info value)
    {
        return compoundConstTable_.TryGetValue(key, out value);
    }

    public void SetCompoundConstTable(Int16 key, game_compound_const_info value)
    {
        compoundConstTable_[key] = value;
    }
};

};
