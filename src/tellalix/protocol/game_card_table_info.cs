/*
 * Holds a table of game_card_info records keyed by Int16, and writes it to or reads it from a
 * binary stream. Serialize writes the entry count, then each key followed by its nested card
 * through Internal.Serialize. Deserialize builds a new game_card_info for each entry, fills it
 * with Internal.Deserialize and stores it. Merging and copying pass the card references along, so
 * a Clone shares its card objects with the source.
 */
using System;
using System.Collections.Generic;

using SpringCat.NET.Wave;

namespace tellalix.protocol {
public class game_card_table_info :IObjectBase {

    public game_card_table_info() {
    }

    public game_card_table_info(game_card_table_info from) {
        MergeFrom(from);
    }

    private static TypeInfo game_card_table_infoTypeInfo_ = new TypeInfo(81973807, 1, "tellalix.protocol.game_card_table_info");
    public static TypeInfo StaticTypeInfo() {
        return game_card_table_infoTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo() {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance() {
        return new game_card_table_info();
    }

    public IObjectBase Clone() {
        return new game_card_table_info(this);
    }

    public void Clear() {
        cardTable_.Clear();
    }

    public bool Initialized() {
        return true;
    }

    /// <summary>
    /// The fixed part is 4 bytes for the count plus 2 bytes per key. Each card adds whatever
    /// Internal.Size reports for it, so the total grows with the cards' own entries.
    /// </summary>
    public int Size() {
        int size = 0;
        size += sizeof(uint);
        size += (sizeof(Int16))                              * cardTable_.Count;
        foreach(var cardTable_item in cardTable_) {
            size += Internal.Size(cardTable_item.Value);
        }
        return size;
    }

    public void CopyFrom(IObjectBase from) {
        CopyFrom((game_card_table_info)from);
    }

    public void CopyFrom(game_card_table_info from) {
        if(System.Object.ReferenceEquals(  from,  this)) {
            return;
        }
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from) {
        MergeFrom((game_card_table_info)from);
    }

    /// <summary>
    /// Only references are copied. Afterward both tables point to the same game_card_info objects,
    /// so an edit to a card through one table shows in the other.
    /// </summary>
    public void MergeFrom(game_card_table_info from) {
        if(System.Object.ReferenceEquals(  from, this)) {
            return;
        }

        foreach(var item in from.GetCardTable()) {
            SetCardTable(item.Key,item.Value);
        }
    }

    public bool Serialize(System.IO.Stream stream) {
        System.IO.BinaryWriter w = new System.IO.BinaryWriter(stream);

        uint cardTable_count = (uint)cardTable_.Count;
        if(!Internal.Serialize(w, cardTable_count)) {

            return false;
        }
        foreach(var cardTable_item in cardTable_) {
            if(!Internal.Serialize(w, cardTable_item.Key)) {

                return false;
            }
            if(!Internal.Serialize(w, cardTable_item.Value)) {

                return false;
            }
        }


        return true;
    }

    public bool Deserialize(System.IO.Stream stream) {
        System.IO.BinaryReader r = new System.IO.BinaryReader(stream);

        uint cardTable_count = 0;
        if(!Internal.Deserialize(r, out cardTable_count)) {
            return false;
        }
        // A new card object per entry keeps entries from sharing state. A failed read returns
        // false, and cards stored before the failure stay in the table.
        for(uint cardTable_index = 0; cardTable_index < cardTable_count; ++cardTable_index) {
            Int16     cardTable_key    = 0;
            if(!Internal.Deserialize(r, out cardTable_key)) {
                return false;
            }
            game_card_info cardTable_value  = new game_card_info();
            if(!Internal.Deserialize(r, cardTable_value)) {
                return false;
            }
            SetCardTable(cardTable_key, cardTable_value);
        }

        return true;
    }

    public Dictionary<Int16, game_card_info>                GetCardTable() {
        return cardTable_;
    }

    /// <summary>
    /// When the key is absent, this returns false and sets value to null.
    /// </summary>
    public bool GetCardTable(Int16 key, out game_card_info value)  {
        return cardTable_.TryGetValue(key, out value);
    }

    /// <summary>
    /// Replaces any card already stored under the key. A null value is stored as it is.
    /// </summary>
    public void SetCardTable(Int16 key, game_card_info value) {
        cardTable_[key] = value;
    }

    private System.Collections.Generic.Dictionary<Int16, game_card_info>                cardTable_ = new System.Collections.Generic.Dictionary<Int16, game_card_info>();
}
}
