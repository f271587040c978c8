/*
 * Holds an Int16-keyed table whose values are game_compound_const_grade_table_info objects, each
 * of which is itself an Int16-keyed table, so the data forms two levels of keyed lookup. Serialize
 * writes a UInt32 count and then, for each entry, the key followed by that nested table's own
 * encoding. Deserialize reads the same layout and builds a fresh nested table for each key. Size
 * mirrors that layout. MergeFrom, used by Clone, the copy constructor and CopyFrom, stores the
 * source's nested table objects themselves, so a clone and its source share them and changing one
 * through an entry changes the other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol 
{
public class game_compound_const_spec_grade_table_info : IObjectBase
{
    public game_compound_const_spec_grade_table_info()
    {
    }

    public game_compound_const_spec_grade_table_info(game_compound_const_spec_grade_table_info from)
    {
        MergeFrom(from);
    }

    /// <summary>
    /// One shared TypeInfo instance, returned by both StaticTypeInfo and RuntimeTypeInfo.
    /// </summary>
    static TypeInfo game_compound_const_spec_grade_table_infoTypeInfo_ = new TypeInfo(180303231, 1, "tellalix.protocol.game_compound_const_spec_grade_table_info");

    public static TypeInfo StaticTypeInfo()
    {
        return game_compound_const_spec_grade_table_infoTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo()
    {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance()
    {
        return new game_compound_const_spec_grade_table_info();
    }

    public IObjectBase Clone()
    {
        return new game_compound_const_spec_grade_table_info(this);
    }

    /// <summary>
    /// Each value is a whole nested table; replacing a key swaps out the nested object instead of
    /// merging into it.
    /// </summary>
    Dictionary<Int16, game_compound_const_grade_table_info> compoundSpecGradeTable_ = new Dictionary<Int16, game_compound_const_grade_table_info>();

    public void Clear()
    {
        compoundSpecGradeTable_.Clear();
    }

    public bool Initialized()
    {
        return true;
    }

    public Int32 Size()
    {
        Int32 size = 0;

        // The 4 bytes are for the count, then 2 per Int16 key plus each nested table's reported
        // size; two entries whose values report 28 and 4 bytes give 4 + 4 + 32 = 40.
        size += 4;
        size += 2 * compoundSpecGradeTable_.Count;
        foreach (var item in compoundSpecGradeTable_)
        {
            size += Internal.Size(item.Value);
        }

        return size;
    }

    public void CopyFrom(IObjectBase from)
    {
        CopyFrom((game_compound_const_spec_grade_table_info)from);
    }

    public void CopyFrom(game_compound_const_spec_grade_table_info from)
    {
        // Skipping self-copy matters because Clear would otherwise empty the very table MergeFrom
        // is about to read.
        if (from == this)
            return;
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
        MergeFrom((game_compound_const_spec_grade_table_info)from);
    }

    /// <summary>
    /// Merging only happens at this outer level: if a key exists on both sides, the source's nested
    /// table replaces ours outright and its inner entries are not combined with ours.
    /// </summary>
    public void MergeFrom(game_compound_const_spec_grade_table_info from)
    {
        if (from == this)
            return;
        foreach (var item in from.GetCompoundSpecGradeTable())
        {
            SetCompoundSpecGradeTable(item.Key, item.Value);
        }
    }

    public bool Serialize(Stream stream)
    {
        BinaryWriter o = new BinaryWriter(stream);

        UInt32 compoundSpecGradeTableCount = (UInt32)compoundSpecGradeTable_.Count;
        if (!Internal.Serialize(o, compoundSpecGradeTableCount))
        {
            return false;
        }
        foreach (var item in compoundSpecGradeTable_)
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

        UInt32 compoundSpecGradeTableCount = 0;
        if (!Internal.Deserialize(o, out compoundSpecGradeTableCount))
        {
            return false;
        }
        // New pairs are added on top of any existing entries, and a repeated key overwrites the
        // earlier one; a failure partway returns false and keeps what was read.
        for (UInt32 i = 0; i < compoundSpecGradeTableCount; ++i)
        {
            Int16 compoundSpecGradeTableKey;
            if (!Internal.Deserialize(o, out compoundSpecGradeTableKey))
            {
                return false;
            }
            // A fresh nested table for each key, so entries read from the stream never share
            // objects.
            game_compound_const_grade_table_info compoundSpecGradeTablevalue = new game_compound_const_grade_table_info();
            if (!Internal.Deserialize(o, compoundSpecGradeTablevalue))
            {
                return false;
            }
            SetCompoundSpecGradeTable(compoundSpecGradeTableKey, compoundSpecGradeTablevalue);
        }

        return true;
    }

    /// <summary>
    /// The live dictionary; changes through it show up in later Serialize calls.
    /// </summary>
    public Dictionary<Int16, game_compound_const_grade_table_info> GetCompoundSpecGradeTable()
    {
        return compoundSpecGradeTable_;
    }

    public bool GetCompoundSpecGradeTable(Int16 key, out game_compound_const_grade_table_info value)
    {
        return compoundSpecGradeTable_.TryGetValue(key, out value);
    }

    public void SetCompoundSpecGradeTable(Int16 key, game_compound_const_grade_table_info value)
    {
        compoundSpecGradeTable_[key] = value;
    }
};

};
