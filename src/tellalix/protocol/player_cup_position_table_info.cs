/*
 * Maps short keys to nested player_cup_position_car_info objects and implements IObjectBase for
 * them. Size, Serialize and Deserialize hand each nested value to Internal.Size,
 * Internal.Serialize and Internal.Deserialize, so the wire form is a count followed by key and
 * nested record pairs. MergeFrom and the copy paths store the source's nested objects by
 * reference, not as copies.
 */
using System.IO;
using System.Collections.Generic;

using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class player_cup_position_table_info : IObjectBase
    {
        //  CONSTRUCTORS
        public player_cup_position_table_info()
        {
        }

        public player_cup_position_table_info(player_cup_position_table_info from)
        {
            // The copy shares every nested player_cup_position_car_info with from, so editing a
            // nested entry through one object shows up in the other.
            MergeFrom(from);
        }

        //  TYPE INFORMATION INTERFACE
        private static TypeInfo player_cup_position_table_infoTypeInfo_ = 
            new TypeInfo(37742735, 1, "tellalix.protocol.player_cup_position_table_info");

        public static TypeInfo StaticTypeInfo()
        {
            return player_cup_position_table_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new player_cup_position_table_info();
        }

        public IObjectBase Clone()
        {
            return new player_cup_position_table_info(this);
        }

        //  DATA MANAGEMENT INTERFACE
        public void Clear()
        {
            // Only removes the references; the nested objects themselves are untouched and may
            // still be held elsewhere.
            positionTable_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            // For 3 entries: 4 + 3*2 = 10, plus the three values returned by Internal.Size for the
            // nested records.
            int size = 0;
			
            // Reserve for protocol type
            size += sizeof(int);

            // Reserve for map size
            size += sizeof(short) * positionTable_.Count;

            foreach (KeyValuePair<short, player_cup_position_car_info> kvp in positionTable_)
            {
                size += Internal.Size(kvp.Value);
            }

            return size;
        }

        public void CopyFrom(IObjectBase from)
        {
            // Throws InvalidCastException if from is not this type.
            CopyFrom((player_cup_position_table_info)from);
        }

        public void CopyFrom(player_cup_position_table_info from)
        {
            // Skipping self-copy keeps Clear from wiping the source before it is read.
            if (from == this)
                return;

            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((player_cup_position_table_info)from);
        }

        public void MergeFrom(player_cup_position_table_info from)
        {
            if (from == this)
                return;

            // Each nested object is stored as the same reference, replacing any entry with that
            // key and keeping keys the source lacks.
            foreach (KeyValuePair<short, player_cup_position_car_info> kvp in from.GetPositionTable())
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
            if (!Internal.Serialize(dest, sizePositionTable))
                return false;

            // Any failed key or nested write ends the method with false, possibly after partial
            // output.
            foreach (KeyValuePair<short, player_cup_position_car_info> kvp in positionTable_)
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
            // Nothing is cleared before reading, so decoded entries join the existing ones and
            // repeated keys keep the last value.
            if (!Internal.Deserialize(src, out sizePositionTable))
                return false;

            for (uint i = 0; i < sizePositionTable; ++i)
            {
                short key;
                if (!Internal.Deserialize(src, out key))
                    return false;

                // A fresh nested object per entry keeps entries from sharing state; if filling it
                // fails, it is dropped and never added.
                player_cup_position_car_info value = new player_cup_position_car_info();
                if (!Internal.Deserialize(src, value))
                    return false;

                SetPositionTable(key, value);
            }
			
            return true;
        }

        //  REFLECTION INTERFACE

        // X1 accessor
        public Dictionary<short, player_cup_position_car_info> GetPositionTable()
        {
            // Returns the internal dictionary, so callers can change this object's contents
            // through it.
            return positionTable_;
        }

        public bool GetPositionTable(short key, out player_cup_position_car_info value)
        {
            // On a miss, value is null and the result is false.
            return positionTable_.TryGetValue(key, out value);
        }

        public void SetPositionTable(short key, player_cup_position_car_info value)
        {
            // The indexer stores the given reference as is, adding or replacing without throwing
            // on duplicates.
            positionTable_[key] = value;
        }


        // Data section
        private Dictionary<short, player_cup_position_car_info> positionTable_ = new Dictionary<short, player_cup_position_car_info>();
    } // class player_cup_position_table_info
} // namespace tellalix.protocol
