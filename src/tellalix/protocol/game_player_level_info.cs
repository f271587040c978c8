/*
 * Holds one player-level record as a map from Int16 keys to Int32 values.
 * game_player_level_table_info keeps these records per level key. The record is written as a count
 * followed by pairs and read back into the map, and CopyFrom, Clone and the copy constructor all
 * reach MergeFrom.
 */
using System;
using System.Collections.Generic;

using SpringCat.NET.Wave;

namespace tellalix.protocol {
public class game_player_level_info :IObjectBase {
    /// <summary>
    /// NECESSARY_EXP takes its value from prop.player_exp. Because it is an int-based enum member,
    /// it needs a cast to Int16 before use with GetPropTable.
    /// </summary>
    public enum PropTableIndex {
        NECESSARY_EXP = prop.player_exp,
    }

    public game_player_level_info() {
    }

    public game_player_level_info(game_player_level_info from) {
        MergeFrom(from);
    }

    private static TypeInfo game_player_level_infoTypeInfo_ = new TypeInfo(135151119, 1, "tellalix.protocol.game_player_level_info");
    public static TypeInfo StaticTypeInfo() {
        return game_player_level_infoTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo() {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance() {
        return new game_player_level_info();
    }

    /// <summary>
    /// Clone goes through the copy constructor, so the new object gets its own dictionary holding
    /// the same Int32 values.
    /// </summary>
    public IObjectBase Clone() {
        return new game_player_level_info(this);
    }

    public void Clear() {
        propTable_.Clear();
    }

    public bool Initialized() {
        return true;
    }

    /// <summary>
    /// A record with one entry gives 4 + 2 + 4 = 10 bytes, and each extra entry adds 6.
    /// </summary>
    public int Size() {
        int size = 0;
        size += sizeof(uint);
        size += (sizeof(Int16))                              * propTable_.Count;
        size += (sizeof(Int32))                              * propTable_.Count;

        return size;
    }

    public void CopyFrom(IObjectBase from) {
        CopyFrom((game_player_level_info)from);
    }

    public void CopyFrom(game_player_level_info from) {
        if(System.Object.ReferenceEquals(  from,  this)) {
            return;
        }
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from) {
        MergeFrom((game_player_level_info)from);
    }

    /// <summary>
    /// Keys the source lacks are kept, and keys it has are overwritten with its values.
    /// </summary>
    public void MergeFrom(game_player_level_info from) {
        if(System.Object.ReferenceEquals(  from, this)) {
            return;
        }

        foreach(var item in from.GetPropTable()) {
            SetPropTable(item.Key,item.Value);
        }
    }

    public bool Serialize(System.IO.Stream stream) {
        System.IO.BinaryWriter w = new System.IO.BinaryWriter(stream);

        uint propTable_count = (uint)propTable_.Count;
        if(!Internal.Serialize(w, propTable_count)) {

            return false;
        }
        foreach(var propTable_item in propTable_) {
            if(!Internal.Serialize(w, propTable_item.Key)) {

                return false;
            }
            if(!Internal.Serialize(w, propTable_item.Value)) {

                return false;
            }
        }


        return true;
    }

    /// <summary>
    /// Reading into a non-empty object merges into it. Call Clear first to end up with exactly the
    /// stream's contents.
    /// </summary>
    public bool Deserialize(System.IO.Stream stream) {
        System.IO.BinaryReader r = new System.IO.BinaryReader(stream);

        uint propTable_count = 0;
        if(!Internal.Deserialize(r, out propTable_count)) {
            return false;
        }
        for(uint propTable_index = 0; propTable_index < propTable_count; ++propTable_index) {
            Int16 propTable_key    = 0;
            if(!Internal.Deserialize(r, out propTable_key)) {
                return false;
            }
            Int32 propTable_value  = 0;
            if(!Internal.Deserialize(r, out propTable_value)) {
                return false;
            }
            // A key that repeats in the stream keeps the value read last.
            SetPropTable(propTable_key, propTable_value);
        }

        return true;
    }

    public Dictionary<Int16, Int32>                GetPropTable() {
        return propTable_;
    }

    /// <summary>
    /// Returns true only if the key is present. Otherwise value is set to 0.
    /// </summary>
    public bool GetPropTable(Int16 key, out Int32 value)  {
        return propTable_.TryGetValue(key, out value);
    }

    public Int32 GetPropTable(Int16 key) {
        Int32 value = 0;
        propTable_.TryGetValue(key, out value);
        return value;
    }

    public void SetPropTable(Int16 key, Int32 value) {
        propTable_[key] = value;
    }

    private System.Collections.Generic.Dictionary<Int16, Int32>                propTable_ = new System.Collections.Generic.Dictionary<Int16, Int32>();
}
}
