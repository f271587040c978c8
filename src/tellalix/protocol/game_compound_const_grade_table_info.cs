/*
 * Holds a table of game_compound_const_table_info entries keyed by Int16 and moves it to and from
 * a binary stream through the IObjectBase contract. Serialize writes a UInt32 entry count and then
 * each key and value in dictionary enumeration order. Deserialize reads that same layout back and
 * stores each pair through SetCompoundGradeTable. Size predicts the written length from the same
 * layout. Clone, the copy constructor and CopyFrom all end in MergeFrom, which puts the source's
 * value objects into this table as they are, so both tables then share those entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol 
{
public class game_compound_const_grade_table_info : IObjectBase
{
    public game_compound_const_grade_table_info()
    {
    }

    public game_compound_const_grade_table_info(game_compound_const_grade_table_info from)
    {
        MergeFrom(from);
    }

    /// <summary>
    /// One TypeInfo is shared by every instance; StaticTypeInfo and RuntimeTypeInfo both hand back
    /// this same object.
    /// </summary>
    static TypeInfo game_compound_const_grade_table_infoTypeInfo_ = new TypeInfo(83495023, 1, "tellalix.protocol.game_compound_const_grade_table_info");

    public static TypeInfo StaticTypeInfo()
    {
        return game_compound_const_grade_table_infoTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo()
    {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance()
    {
        return new game_compound_const_grade_table_info();
    }

    public IObjectBase Clone()
    {
        return new game_compound_const_grade_table_info(this);
    }

    /// <summary>
    /// Keys are unique: setting a key that is already present replaces its value instead of adding
    /// a second entry.
    /// </summary>
    Dictionary<Int16, game_compound_const_table_info> compoundGradeTable_ = new Dictionary<Int16, game_compound_const_table_info>();

    public void Clear()
    {
        compoundGradeTable_.Clear();
    }

    public bool Initialized()
    {
        return true;
    }

    public Int32 Size()
    {
        Int32 size = 0;

        // The 4 bytes are for the UInt32 count, then 2 bytes per Int16 key, plus whatever
        // Internal.Size reports for each value; for example, 3 entries whose values report 10
        // bytes each give 4 + 6 + 30 = 40.
        size += 4;
        size += 2 * compoundGradeTable_.Count;
        foreach (var item in compoundGradeTable_)
        {
            size += Internal.Size(item.Value);
        }

        return size;
    }

    public void CopyFrom(IObjectBase from)
    {
        CopyFrom((game_compound_const_grade_table_info)from);
    }

    public void CopyFrom(game_compound_const_grade_table_info from)
    {
        // Without this check, Clear would empty the source before MergeFrom reads it, and the
        // object would end up empty.
        if (from == this)
            return;
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
        MergeFrom((game_compound_const_grade_table_info)from);
    }

    /// <summary>
    /// Keys found in both tables take the source's value and keys found only here are kept; a null
    /// source throws when its table is read.
    /// </summary>
    public void MergeFrom(game_compound_const_grade_table_info from)
    {
        if (from == this)
            return;
        foreach (var item in from.GetCompoundGradeTable())
        {
            SetCompoundGradeTable(item.Key, item.Value);
        }
    }

    public bool Serialize(Stream stream)
    {
        BinaryWriter o = new BinaryWriter(stream);

        UInt32 compoundGradeTableCount = (UInt32)compoundGradeTable_.Count;
        if (!Internal.Serialize(o, compoundGradeTableCount))
        {
            return false;
        }
        foreach (var item in compoundGradeTable_)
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

        UInt32 compoundGradeTableCount = 0;
        if (!Internal.Deserialize(o, out compoundGradeTableCount))
        {
            return false;
        }
        // Pairs are added to what the table already holds, and a key repeated in the stream
        // overwrites the earlier one; if a read fails partway, the pairs already read stay and
        // false is returned.
        for (UInt32 i = 0; i < compoundGradeTableCount; ++i)
        {
            Int16 compoundGradeTableKey;
            if (!Internal.Deserialize(o, out compoundGradeTableKey))
            {
                return false;
            }
            // A new value object is made for each entry, so every key read from the stream gets
            // its own instance.
            game_compound_const_table_info compoundGradeTablevalue = new game_compound_const_table_info();
            if (!Internal.Deserialize(o, compoundGradeTablevalue))
            {
                return false;
            }
            SetCompoundGradeTable(compoundGradeTableKey, compoundGradeTablevalue);
        }

        return true;
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, so changes made through it alter this object and
    /// what Serialize writes.
    /// </summary>
    public Dictionary<Int16, game_compound_const_table_info> GetCompoundGradeTable()
    {
        return compoundGradeTable_;
    }

    public bool GetCompoundGradeTable(Int16 key, out game_compound_const_table_info value)
    {
        return compoundGradeTable_.TryGetValue(key, out value);
    }

    public void SetCompoundGradeTable(Int16 key, game_compound_const_table_info value)
    {
        compoundGradeTable_[key] = value;
    }
};

};
