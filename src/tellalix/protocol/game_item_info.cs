/*
 * Holds item data as a map from Int16 keys to Int32 values, and writes it to or reads it from a
 * binary stream as a count followed by key/value pairs. Construction by copy, Clone and CopyFrom
 * all reuse MergeFrom. ETellalixProp holds one key as a short constant.
 */
using System;
using System.Collections.Generic;

using SpringCat.NET.Wave;

namespace tellalix.protocol {
public class game_item_info :IObjectBase {
    // Item table key of item 314 (trophy).
    public static class ETellalixProp {
        public const short ERP_ITEM314_PRICE = prop.trophy;
    }

    public game_item_info() {
    }

    /// <summary>
    /// Starts from an empty table and merges in every entry of from. A null from throws
    /// NullReferenceException at from.GetItemTable().
    /// </summary>
    public game_item_info(game_item_info from) {
        MergeFrom(from);
    }

    private static TypeInfo game_item_infoTypeInfo_ = new TypeInfo(115633343, 1, "tellalix.protocol.game_item_info");
    public static TypeInfo StaticTypeInfo() {
        return game_item_infoTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo() {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance() {
        return new game_item_info();
    }

    public IObjectBase Clone() {
        return new game_item_info(this);
    }

    public void Clear() {
        itemTable_.Clear();
    }

    public bool Initialized() {
        return true;
    }

    /// <summary>
    /// Uses a fixed 6 bytes per entry after the 4-byte count. For example, five items give 4 + 30 =
    /// 34.
    /// </summary>
    public int Size() {
        int size = 0;
        size += sizeof(uint);
        size += (sizeof(Int16))                              * itemTable_.Count;
        size += (sizeof(Int32))                              * itemTable_.Count;

        return size;
    }

    public void CopyFrom(IObjectBase from) {
        CopyFrom((game_item_info)from);
    }

    public void CopyFrom(game_item_info from) {
        if(System.Object.ReferenceEquals(  from,  this)) {
            return;
        }
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from) {
        MergeFrom((game_item_info)from);
    }

    /// <summary>
    /// Merging an object into itself returns at once, since every entry would only be written back
    /// to the same key.
    /// </summary>
    public void MergeFrom(game_item_info from) {
        if(System.Object.ReferenceEquals(  from, this)) {
            return;
        }

        foreach(var item in from.GetItemTable()) {
            SetItemTable(item.Key,item.Value);
        }
    }

    public bool Serialize(System.IO.Stream stream) {
        System.IO.BinaryWriter w = new System.IO.BinaryWriter(stream);

        uint itemTable_count = (uint)itemTable_.Count;
        // The count goes first so that Deserialize knows how many pairs follow. Each failed write
        // ends the method with false.
        if(!Internal.Serialize(w, itemTable_count)) {

            return false;
        }
        foreach(var itemTable_item in itemTable_) {
            if(!Internal.Serialize(w, itemTable_item.Key)) {

                return false;
            }
            if(!Internal.Serialize(w, itemTable_item.Value)) {

                return false;
            }
        }


        return true;
    }

    public bool Deserialize(System.IO.Stream stream) {
        System.IO.BinaryReader r = new System.IO.BinaryReader(stream);

        uint itemTable_count = 0;
        if(!Internal.Deserialize(r, out itemTable_count)) {
            return false;
        }
        // Duplicate keys in the stream are allowed. The later value wins because SetItemTable
        // overwrites.
        for(uint itemTable_index = 0; itemTable_index < itemTable_count; ++itemTable_index) {
            Int16 itemTable_key    = 0;
            if(!Internal.Deserialize(r, out itemTable_key)) {
                return false;
            }
            Int32 itemTable_value  = 0;
            if(!Internal.Deserialize(r, out itemTable_value)) {
                return false;
            }
            SetItemTable(itemTable_key, itemTable_value);
        }

        return true;
    }

    public Dictionary<Int16, Int32>                GetItemTable() {
        return itemTable_;
    }

    public bool GetItemTable(Int16 key, out Int32 value)  {
        return itemTable_.TryGetValue(key, out value);
    }

    /// <summary>
    /// A missing key yields 0. The bool overload tells a missing key apart from a stored 0.
    /// </summary>
    public Int32 GetItemTable(Int16 key) {
        Int32 value = 0;
        itemTable_.TryGetValue(key, out value);
        return value;
    }

    public void SetItemTable(Int16 key, Int32 value) {
        itemTable_[key] = value;
    }

    private System.Collections.Generic.Dictionary<Int16, Int32>                itemTable_ = new System.Collections.Generic.Dictionary<Int16, Int32>();
}
}
