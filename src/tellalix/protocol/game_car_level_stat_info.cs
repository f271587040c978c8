/*
 * Holds one car-level stat record as a map from Int16 keys to Int32 values, and writes it to or
 * reads it from a binary stream. Serialize writes the entry count and then each key and value
 * through the Wave library's Internal helpers. Deserialize reads them back in that order and adds
 * them to whatever the map already holds. The copy constructor, Clone and CopyFrom all route into
 * MergeFrom, which writes the source's entries one key at a time.
 */
using System;
using System.Collections.Generic;

using SpringCat.NET.Wave;

namespace tellalix.protocol {
public class game_car_level_stat_info :IObjectBase {
    // Speed, nitro gauge, cornering (grip 1-3) and acceleration (accel 1-3) on road, road in rain and off road.
    public enum PropType {
        ACC_MAX_OFFROAD = prop.grip3,
        ACC_MAX_ONROAD = prop.grip1,
        ACC_MAX_ONROAD_RAIN = prop.grip2,
        ACC_MIN_OFFROAD = prop.accel3,
        ACC_MIN_ONROAD = prop.accel1,
        ACC_MIN_ONROAD_RAIN = prop.accel2,
        RPM_MAX = prop.nitro,
        SPEED_MAX = prop.speed3,
    }

    public game_car_level_stat_info() {
    }

    public game_car_level_stat_info(game_car_level_stat_info from) {
        MergeFrom(from);
    }

    /// <summary>
    /// Every object of this class shares this one TypeInfo, and both StaticTypeInfo and
    /// RuntimeTypeInfo return it.
    /// </summary>
    private static TypeInfo game_car_level_stat_infoTypeInfo_ = new TypeInfo(91831615, 1, "tellalix.protocol.game_car_level_stat_info");
    public static TypeInfo StaticTypeInfo() {
        return game_car_level_stat_infoTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo() {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance() {
        return new game_car_level_stat_info();
    }

    public IObjectBase Clone() {
        return new game_car_level_stat_info(this);
    }

    public void Clear() {
        propTable_.Clear();
    }

    public bool Initialized() {
        return true;
    }

    /// <summary>
    /// Counts 4 bytes for the entry count plus 6 bytes per entry: 2 for the Int16 key and 4 for the
    /// Int32 value. With three entries that is 4 + 18 = 22.
    /// </summary>
    public int Size() {
        int size = 0;
        size += sizeof(uint);
        size += (sizeof(Int16))                              * propTable_.Count;
        size += (sizeof(Int32))                              * propTable_.Count;

        return size;
    }

    public void CopyFrom(IObjectBase from) {
        CopyFrom((game_car_level_stat_info)from);
    }

    public void CopyFrom(game_car_level_stat_info from) {
        // The early return on a self-copy is needed because Clear would otherwise empty the source
        // before MergeFrom reads it.
        if(System.Object.ReferenceEquals(  from,  this)) {
            return;
        }
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from) {
        MergeFrom((game_car_level_stat_info)from);
    }

    public void MergeFrom(game_car_level_stat_info from) {
        if(System.Object.ReferenceEquals(  from, this)) {
            return;
        }

        // Keys that are already present get the source's value, and keys the source lacks are
        // kept, so the result is a union rather than a replacement.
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

    public bool Deserialize(System.IO.Stream stream) {
        System.IO.BinaryReader r = new System.IO.BinaryReader(stream);

        uint propTable_count = 0;
        // This count sets how many pairs the loop reads. Entries go on top of the current map
        // without clearing it, and a failed read returns false but keeps the pairs already stored.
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
    /// Returns 0 for a missing key, which looks the same as a stored 0. Use the out overload to
    /// tell the two cases apart.
    /// </summary>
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
