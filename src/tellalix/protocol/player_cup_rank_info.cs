/*
 * Keeps one record as a single table of integer values keyed by short, and implements IObjectBase
 * so it can be sized, copied, cloned and streamed. Copying goes through MergeFrom and
 * SetPropTable. The wire form is the entry count followed by key/value pairs, read back in the
 * same order by Deserialize. player_cup_rank_table_info stores instances of this type as nested
 * values.
 */
using System.IO;
using System.Collections.Generic;

using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class player_cup_rank_info : IObjectBase
    {
        public static class player_cup_rank_info_field
        {
            /// <summary>
            /// Each constant is an alias of a prop value and can be passed as a key to the table
            /// accessors.
            /// </summary>
            public const short CG = prop.car_grade;
            public const short CL = prop.class_no;
            public const short CN = prop.cup_no;
            public const short H = prop.player_no_high;
            public const short L = prop.player_no_low;
            public const short RC = prop.remain_chance;
            public const short RN = prop.race_rank;
        }
        //  CONSTRUCTORS
        public player_cup_rank_info()
        {
        }

        public player_cup_rank_info(player_cup_rank_info from)
        {
            // A new object built this way holds every entry of from and shares nothing mutable
            // with it, since the values are ints.
            MergeFrom(from);
        }

        //  TYPE INFORMATION INTERFACE
        private static TypeInfo player_cup_rank_infoTypeInfo_ = 
            new TypeInfo(127181743, 1, "tellalix.protocol.player_cup_rank_info");

        public static TypeInfo StaticTypeInfo()
        {
            return player_cup_rank_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new player_cup_rank_info();
        }

        public IObjectBase Clone()
        {
            return new player_cup_rank_info(this);
        }

        //  DATA MANAGEMENT INTERFACE
        public void Clear()
        {
            // After this the table is empty, matching a new instance.
            propTable_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            // Example with 3 entries: 4 + 3*2 + 3*4 = 22, and an empty table gives 4.
            int size = 0;
			
            // Reserve for protocol type
            size += sizeof(int);

            // Reserve for map size
            size += sizeof(short) * propTable_.Count;
            size += sizeof(int) * propTable_.Count;

            return size;
        }

        public void CopyFrom(IObjectBase from)
        {
            // The cast throws InvalidCastException for any other IObjectBase type.
            CopyFrom((player_cup_rank_info)from);
        }

        public void CopyFrom(player_cup_rank_info from)
        {
            // Without this guard, Clear would empty the source before it was merged back, losing
            // all entries.
            if (from == this)
                return;

            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((player_cup_rank_info)from);
        }

        public void MergeFrom(player_cup_rank_info from)
        {
            if (from == this)
                return;

            // Shared keys take the source's value; keys absent from the source keep their current
            // value.
            foreach (KeyValuePair<short, int> kvp in from.GetPropTable())
            {
                SetPropTable(kvp.Key, kvp.Value);
            }
        }

        //  SERIALIZATION INTERFACE
        public bool Serialize(Stream stream)
        {
            BinaryWriter dest = new BinaryWriter(stream);

            // Write collection header for propTable_
			uint sizePropTable = (uint) propTable_.Count;
            // The first failed write returns false, so the stream may end partway through the
            // record.
            if (!Internal.Serialize(dest, sizePropTable))
                return false;

            foreach (KeyValuePair<short, int> kvp in propTable_)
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
			
            // Read collection header for propTable_
			uint sizePropTable;
            // The table is not cleared first, so read pairs are added to existing entries, and
            // later duplicates overwrite earlier ones.
            if (!Internal.Deserialize(src, out sizePropTable))
                return false;

            for (uint i = 0; i < sizePropTable; ++i)
            {
                short key;
                if (!Internal.Deserialize(src, out key))
                    return false;

                int value;
                // On a failed read, false is returned and the pairs already stored remain.
                if (!Internal.Deserialize(src, out value))
                    return false;

                SetPropTable(key, value);
            }
			
            return true;
        }

        //  REFLECTION INTERFACE

        // X1 accessor
        public Dictionary<short, int> GetPropTable()
        {
            // Hands out the live dictionary; changes made through it change this object.
            return propTable_;
        }

        public bool GetPropTable(short key, out int value)
        {
            return propTable_.TryGetValue(key, out value);
        }

        public int GetPropTable(short key)
        {
            // A missing key gives 0, which matches a stored 0; use the out overload to tell them
            // apart.
            int value = 0;
            propTable_.TryGetValue(key, out value);
            return value;
        }

        public void SetPropTable(short key, int value)
        {
            // Adds a new key or replaces an existing value; it never throws for duplicates.
            propTable_[key] = value;
        }


        // Data section
        private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
    } // class player_cup_rank_info
} // namespace tellalix.protocol
