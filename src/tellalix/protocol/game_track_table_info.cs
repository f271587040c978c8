/*
 * Holds game_track_info records keyed by Int16, and writes them to or reads them from a binary
 * stream. Serialize writes the entry count, then each key and its nested track through
 * Internal.Serialize. Deserialize creates a new game_track_info per entry, fills it through
 * Internal.Deserialize and stores it under the key. Copy and merge pass references along, so a
 * Clone shares its track objects with the source.
 */
using System;
using System.Collections.Generic;

using SpringCat.NET.Wave;

namespace tellalix.protocol {
public class game_track_table_info :IObjectBase {

    public game_track_table_info() {
    }

    public game_track_table_info(game_track_table_info from) {
        MergeFrom(from);
    }

    private static TypeInfo game_track_table_infoTypeInfo_ = new TypeInfo(93943535, 1, "tellalix.protocol.game_track_table_info");
    public static TypeInfo StaticTypeInfo() {
        return game_track_table_infoTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo() {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance() {
        return new game_track_table_info();
    }

    public IObjectBase Clone() {
        return new game_track_table_info(this);
    }

    public void Clear() {
        trackTable_.Clear();
    }

    public bool Initialized() {
        return true;
    }

    /// <summary>
    /// Counts 4 bytes for the count and 2 per key, plus the Internal.Size of each track. That last
    /// part grows with each track's own entries.
    /// </summary>
    public int Size() {
        int size = 0;
        size += sizeof(uint);
        size += (sizeof(Int16))                              * trackTable_.Count;
        foreach(var trackTable_item in trackTable_) {
            size += Internal.Size(trackTable_item.Value);
        }
        return size;
    }

    public void CopyFrom(IObjectBase from) {
        CopyFrom((game_track_table_info)from);
    }

    public void CopyFrom(game_track_table_info from) {
        if(System.Object.ReferenceEquals(  from,  this)) {
            return;
        }
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from) {
        MergeFrom((game_track_table_info)from);
    }

    /// <summary>
    /// Self-merge returns at once. Otherwise, matching keys are overwritten with the source's
    /// references and other keys stay as they are.
    /// </summary>
    public void MergeFrom(game_track_table_info from) {
        if(System.Object.ReferenceEquals(  from, this)) {
            return;
        }

        foreach(var item in from.GetTrackTable()) {
            SetTrackTable(item.Key,item.Value);
        }
    }

    public bool Serialize(System.IO.Stream stream) {
        System.IO.BinaryWriter w = new System.IO.BinaryWriter(stream);

        uint trackTable_count = (uint)trackTable_.Count;
        if(!Internal.Serialize(w, trackTable_count)) {

            return false;
        }
        // Tracks are written in the dictionary's enumeration order, each right after its key.
        foreach(var trackTable_item in trackTable_) {
            if(!Internal.Serialize(w, trackTable_item.Key)) {

                return false;
            }
            if(!Internal.Serialize(w, trackTable_item.Value)) {

                return false;
            }
        }


        return true;
    }

    public bool Deserialize(System.IO.Stream stream) {
        System.IO.BinaryReader r = new System.IO.BinaryReader(stream);

        uint trackTable_count = 0;
        if(!Internal.Deserialize(r, out trackTable_count)) {
            return false;
        }
        // A fresh track per entry prevents entries from sharing one object. A read failure returns
        // false and keeps the tracks stored before it.
        for(uint trackTable_index = 0; trackTable_index < trackTable_count; ++trackTable_index) {
            Int16     trackTable_key    = 0;
            if(!Internal.Deserialize(r, out trackTable_key)) {
                return false;
            }
            game_track_info trackTable_value  = new game_track_info();
            if(!Internal.Deserialize(r, trackTable_value)) {
                return false;
            }
            SetTrackTable(trackTable_key, trackTable_value);
        }

        return true;
    }

    public Dictionary<Int16, game_track_info>                GetTrackTable() {
        return trackTable_;
    }

    /// <summary>
    /// When the key is absent, this returns false and sets value to null.
    /// </summary>
    public bool GetTrackTable(Int16 key, out game_track_info value)  {
        return trackTable_.TryGetValue(key, out value);
    }

    public void SetTrackTable(Int16 key, game_track_info value) {
        trackTable_[key] = value;
    }

    /// <summary>
    /// Never null, because it is created here and only cleared, never reassigned.
    /// </summary>
    private System.Collections.Generic.Dictionary<Int16, game_track_info>                trackTable_ = new System.Collections.Generic.Dictionary<Int16, game_track_info>();
}
}
