/*
 * Holds game_player_level_info records keyed by Int16, and writes them to or reads them from a
 * binary stream. Serialize writes the count, then each key followed by its nested record.
 * Deserialize makes a fresh record per entry and fills it through Internal.Deserialize. Copying
 * and merging pass the record references along, so copies share level objects with their source.
 */
using System;
using System.Collections.Generic;

using SpringCat.NET.Wave;

namespace tellalix.protocol {
public class game_player_level_table_info :IObjectBase {

    public game_player_level_table_info() {
    }

    public game_player_level_table_info(game_player_level_table_info from) {
        MergeFrom(from);
    }

    private static TypeInfo game_player_level_table_infoTypeInfo_ = new TypeInfo(179870111, 1, "tellalix.protocol.game_player_level_table_info");
    public static TypeInfo StaticTypeInfo() {
        return game_player_level_table_infoTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo() {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance() {
        return new game_player_level_table_info();
    }

    public IObjectBase Clone() {
        return new game_player_level_table_info(this);
    }

    public void Clear() {
        levelTable_.Clear();
    }

    public bool Initialized() {
        return true;
    }

    /// <summary>
    /// Adds 4 bytes for the count and 2 per key, then whatever Internal.Size reports for each
    /// nested record.
    /// </summary>
    public int Size() {
        int size = 0;
        size += sizeof(uint);
        size += (sizeof(Int16))                              * levelTable_.Count;
        foreach(var levelTable_item in levelTable_) {
            size += Internal.Size(levelTable_item.Value);
        }
        return size;
    }

    public void CopyFrom(IObjectBase from) {
        CopyFrom((game_player_level_table_info)from);
    }

    /// <summary>
    /// After this call the table holds exactly the source's keys, each pointing to the same level
    /// object as in the source.
    /// </summary>
    public void CopyFrom(game_player_level_table_info from) {
        if(System.Object.ReferenceEquals(  from,  this)) {
            return;
        }
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from) {
        MergeFrom((game_player_level_table_info)from);
    }

    public void MergeFrom(game_player_level_table_info from) {
        if(System.Object.ReferenceEquals(  from, this)) {
            return;
        }

        // Each SetLevelTable call stores the source's reference, so changing a level through
        // either table changes it in both.
        foreach(var item in from.GetLevelTable()) {
            SetLevelTable(item.Key,item.Value);
        }
    }

    public bool Serialize(System.IO.Stream stream) {
        System.IO.BinaryWriter w = new System.IO.BinaryWriter(stream);

        uint levelTable_count = (uint)levelTable_.Count;
        if(!Internal.Serialize(w, levelTable_count)) {

            return false;
        }
        foreach(var levelTable_item in levelTable_) {
            if(!Internal.Serialize(w, levelTable_item.Key)) {

                return false;
            }
            // The nested record goes out through Internal.Serialize right after its key. A failure
            // stops the loop with false.
            if(!Internal.Serialize(w, levelTable_item.Value)) {

                return false;
            }
        }


        return true;
    }

    public bool Deserialize(System.IO.Stream stream) {
        System.IO.BinaryReader r = new System.IO.BinaryReader(stream);

        uint levelTable_count = 0;
        if(!Internal.Deserialize(r, out levelTable_count)) {
            return false;
        }
        // A failed read returns false, and levels already read stay stored in the table.
        for(uint levelTable_index = 0; levelTable_index < levelTable_count; ++levelTable_index) {
            Int16     levelTable_key    = 0;
            if(!Internal.Deserialize(r, out levelTable_key)) {
                return false;
            }
            game_player_level_info levelTable_value  = new game_player_level_info();
            if(!Internal.Deserialize(r, levelTable_value)) {
                return false;
            }
            SetLevelTable(levelTable_key, levelTable_value);
        }

        return true;
    }

    public Dictionary<Int16, game_player_level_info>                GetLevelTable() {
        return levelTable_;
    }

    /// <summary>
    /// When the key is absent, this returns false and sets value to null.
    /// </summary>
    public bool GetLevelTable(Int16 key, out game_player_level_info value)  {
        return levelTable_.TryGetValue(key, out value);
    }

    public void SetLevelTable(Int16 key, game_player_level_info value) {
        levelTable_[key] = value;
    }

    /// <summary>
    /// Never null, because it is created here and only cleared, never reassigned.
    /// </summary>
    private System.Collections.Generic.Dictionary<Int16, game_player_level_info>                levelTable_ = new System.Collections.Generic.Dictionary<Int16, game_player_level_info>();
}
}
