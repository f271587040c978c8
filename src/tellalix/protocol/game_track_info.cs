/*
 * Holds one track record as a map from Int16 keys to Int32 values. game_track_table_info stores
 * these records under Int16 keys. The record is written as a count followed by key/value pairs and
 * read back into the same map, and cloning and copying go through MergeFrom.
 */
using System;
using System.Collections.Generic;

using SpringCat.NET.Wave;

namespace tellalix.protocol {
public class game_track_info :IObjectBase {

    public game_track_info() {
    }

    public game_track_info(game_track_info from) {
        MergeFrom(from);
    }

    private static TypeInfo game_track_infoTypeInfo_ = new TypeInfo(120574303, 1, "tellalix.protocol.game_track_info");
    public static TypeInfo StaticTypeInfo() {
        return game_track_infoTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo() {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance() {
        return new game_track_info();
    }

    public IObjectBase Clone() {
        return new game_track_info(this);
    }

    public void Clear() {
        propTable_.Clear();
    }

    /// <summary>
    /// Nothing is checked here, so an empty table also reports true.
    /// </summary>
    public bool Initialized() {
        return true;
    }

    /// <summary>
    /// Each entry adds 6 bytes after the 4-byte count. For example, four entries give 4 + 24 = 28.
    /// </summary>
    public int Size() {
        int size = 0;
        size += sizeof(uint);
        size += (sizeof(Int16))                              * propTable_.Count;
        size += (sizeof(Int32))                              * propTable_.Count;

        return size;
    }

    public void CopyFrom(IObjectBase from) {
        CopyFrom((game_track_info)from);
    }

    public void CopyFrom(game_track_info from) {
        if(System.Object.ReferenceEquals(  from,  this)) {
            return;
        }
        // Clearing before the merge drops keys that the source does not have, which MergeFrom
        // alone would keep.
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from) {
        MergeFrom((game_track_info)from);
    }

    public void MergeFrom(game_track_info from) {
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
        // The count written here must equal the pairs that follow, because Deserialize reads
        // exactly that many.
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

    public bool Deserialize(System.IO.Stream stream) {
        System.IO.BinaryReader r = new System.IO.BinaryReader(stream);

        uint propTable_count = 0;
        if(!Internal.Deserialize(r, out propTable_count)) {
            return false;
        }
        // Entries are added to whatever is already in the map. A failed read leaves the earlier
        // entries in place.
        for(uint propTable_index = 0; propTable_index < propTable_count; ++propTable_index) {
            Int16 propTable_key    = 0;
            if(!Internal.Deserialize(r, out propTable_key)) {
                return false;
            }
            Int32 propTable_value  = 0;
            if(!Internal.Deserialize(r, out propTable_value)) {
                return false;
            }
            SetPropTable(propTable_key, propTable_value);
        }

        return true;
    }

    public Dictionary<Int16, Int32>                GetPropTable() {
        return propTable_;
    }

    public bool GetPropTable(Int16 key, out Int32 value)  {
        return propTable_.TryGetValue(key, out value);
    }

    /// <summary>
    /// Returns 0 for a missing key. The out overload tells a missing key apart from a stored 0.
    /// </summary>
    public Int32 GetPropTable(Int16 key) {
        Int32 value = 0;
        propTable_.TryGetValue(key, out value);
        return value;
    }

    public void SetPropTable(Int16 key, Int32 value) {
        propTable_[key] = value;
    }

    /// <summary>
    /// Never null, because it is created here and only cleared, never reassigned.
    /// </summary>
    private System.Collections.Generic.Dictionary<Int16, Int32>                propTable_ = new System.Collections.Generic.Dictionary<Int16, Int32>();
}
}
