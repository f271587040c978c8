/*
 * Maps short keys to nested player_league_position_car_info objects and implements IObjectBase so
 * the collection can be sized, copied, cloned and streamed. Each nested value goes through
 * Internal.Size, Internal.Serialize and Internal.Deserialize. The wire form is an entry count
 * followed by key and nested-object pairs, read back in the same order. Copies share the nested
 * objects with their source, because entries are stored by reference.
 */
using System.IO;
using System.Collections.Generic;

using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class player_league_position_table_info : IObjectBase
    {
        //  CONSTRUCTORS
        public player_league_position_table_info()
        {
        }

        public player_league_position_table_info(player_league_position_table_info from)
        {
            // The new dictionary holds the same player_cup_position_car_info... rather the same
            // player_league_position_car_info instances as from, so editing a nested entry affects
            // both objects.
            MergeFrom(from);
        }

        //  TYPE INFORMATION INTERFACE
        private static TypeInfo player_league_position_table_infoTypeInfo_ = 
            new TypeInfo(37430063, 1, "tellalix.protocol.player_league_position_table_info");

        public static TypeInfo StaticTypeInfo()
        {
            // One static TypeInfo serves every instance, and RuntimeTypeInfo returns it as well.
            return player_league_position_table_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            // Returns an empty table, unlike Clone, which copies the entries.
            return new player_league_position_table_info();
        }

        public IObjectBase Clone()
        {
            return new player_league_position_table_info(this);
        }

        //  DATA MANAGEMENT INTERFACE
        public void Clear()
        {
            // Empties the mapping but leaves the nested objects themselves unchanged.
            positionTable_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            // For 2 entries: 4 + 2*2 = 8, plus Internal.Size for each nested object.
            int size = 0;
			
            // Reserve for protocol type
            size += sizeof(int);

            // Reserve for map size
            size += sizeof(short) * positionTable_.Count;

            foreach (KeyValuePair<short, player_league_position_car_info> kvp in positionTable_)
            {
                size += Internal.Size(kvp.Value);
            }

            return size;
        }

        public void CopyFrom(IObjectBase from)
        {
            // A wrong runtime type makes this cast throw InvalidCastException.
            CopyFrom((player_league_position_table_info)from);
        }

        public void CopyFrom(player_league_position_table_info from)
        {
            // Without this guard, Clear would remove the source's entries before MergeFrom could
            // copy them.
            if (from == this)
                return;

            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((player_league_position_table_info)from);
        }

        public void MergeFrom(player_league_position_table_info from)
        {
            if (from == this)
                return;

            // Each nested object is stored by reference, replacing entries with the same key and
            // keeping keys the source lacks.
            foreach (KeyValuePair<short, player_league_position_car_info> kvp in from.GetPositionTable())
            {
                SetPositionTable(kvp.Key, kvp.Value);
            }
        }

        //  SERIALIZATION INTERFACE
        public bool Serialize(Stream stream)
        {
            BinaryWriter dest = new BinaryWriter(stream);

            // Write collection header for positionTable_
			uint sizePositionTable = (uint) positionTable_.Count;
            // The first failed write returns false, possibly after part of the record was written.
            if (!Internal.Serialize(dest, sizePositionTable))
                return false;

            foreach (KeyValuePair<short, player_league_position_car_info> kvp in positionTable_)
            {
                if (!Internal.Serialize(dest, kvp.Key))
                    return false;

                if (!Internal.Serialize(dest, kvp.Value))
                    return false;
            }
			
            return true;
        }

        public bool Deserialize(Stream stream)
        {
            BinaryReader src = new BinaryReader(stream);
			
            // Read collection header for positionTable_
			uint sizePositionTable;
            // Nothing is cleared first, so decoded entries are added to existing ones, and a
            // repeated key keeps its last value.
            if (!Internal.Deserialize(src, out sizePositionTable))
                return false;

            for (uint i = 0; i < sizePositionTable; ++i)
            {
                short key;
                if (!Internal.Deserialize(src, out key))
                    return false;

                // Each entry gets a fresh nested object, stored only if Internal.Deserialize
                // succeeds; otherwise the method returns false and the object is dropped.
                player_league_position_car_info value = new player_league_position_car_info();
                if (!Internal.Deserialize(src, value))
                    return false;

                SetPositionTable(key, value);
            }
			
            return true;
        }

        //  REFLECTION INTERFACE

        // X1 accessor
        public Dictionary<short, player_league_position_car_info> GetPositionTable()
        {
            // The live dictionary is returned, so changes through it alter this object.
            return positionTable_;
        }

        public bool GetPositionTable(short key, out player_league_position_car_info value)
        {
            // On a miss, value is null and the method returns false.
            return positionTable_.TryGetValue(key, out value);
        }

        public void SetPositionTable(short key, player_league_position_car_info value)
        {
            // Adds or replaces without throwing, keeping the reference given.
            positionTable_[key] = value;
        }


        // Data section
        private Dictionary<short, player_league_position_car_info> positionTable_ = new Dictionary<short, player_league_position_car_info>();
    } // class player_league_position_table_info
} // namespace tellalix.protocol
