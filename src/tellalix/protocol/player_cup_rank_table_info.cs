/*
 * Maps short keys to nested player_cup_rank_info records and implements IObjectBase for the
 * collection. Each nested record is sized, written and read through Internal.Size,
 * Internal.Serialize and Internal.Deserialize. The wire form is an entry count followed by key and
 * record pairs. MergeFrom, CopyFrom and Clone copy the mapping but keep the same record objects.
 */
using System.IO;
using System.Collections.Generic;

using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class player_cup_rank_table_info : IObjectBase
    {
        //  CONSTRUCTORS
        public player_cup_rank_table_info()
        {
        }

        public player_cup_rank_table_info(player_cup_rank_table_info from)
        {
            // The clone's dictionary is new, but every player_cup_rank_info in it is the same
            // instance as in from.
            MergeFrom(from);
        }

        //  TYPE INFORMATION INTERFACE
        private static TypeInfo player_cup_rank_table_infoTypeInfo_ = 
            new TypeInfo(88228927, 1, "tellalix.protocol.player_cup_rank_table_info");

        public static TypeInfo StaticTypeInfo()
        {
            return player_cup_rank_table_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new player_cup_rank_table_info();
        }

        public IObjectBase Clone()
        {
            return new player_cup_rank_table_info(this);
        }

        //  DATA MANAGEMENT INTERFACE
        public void Clear()
        {
            // Removes the entries only; the record objects remain intact for anyone else holding
            // them.
            rankTable_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            // With 4 records: 4 + 4*2 = 12, plus Internal.Size for each record.
            int size = 0;
			
            // Reserve for protocol type
            size += sizeof(int);

            // Reserve for map size
            size += sizeof(short) * rankTable_.Count;

            foreach (KeyValuePair<short, player_cup_rank_info> kvp in rankTable_)
            {
                size += Internal.Size(kvp.Value);
            }

            return size;
        }

        public void CopyFrom(IObjectBase from)
        {
            // Throws InvalidCastException if from is not this type.
            CopyFrom((player_cup_rank_table_info)from);
        }

        public void CopyFrom(player_cup_rank_table_info from)
        {
            // Copying from itself is skipped, because Clear would otherwise remove the entries
            // before they were copied.
            if (from == this)
                return;

            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((player_cup_rank_table_info)from);
        }

        public void MergeFrom(player_cup_rank_table_info from)
        {
            if (from == this)
                return;

            // Records are stored by reference; same keys are replaced, other keys are kept.
            foreach (KeyValuePair<short, player_cup_rank_info> kvp in from.GetRankTable())
            {
                SetRankTable(kvp.Key, kvp.Value);
            }
        }

        //  SERIALIZATION INTERFACE
        public bool Serialize(Stream stream)
        {
            BinaryWriter dest = new BinaryWriter(stream);

            // Write collection header for rankTable_
			uint sizeRankTable = (uint) rankTable_.Count;
            // Returns false at the first failed write, which may leave a partial record in the
            // stream.
            if (!Internal.Serialize(dest, sizeRankTable))
                return false;

            foreach (KeyValuePair<short, player_cup_rank_info> kvp in rankTable_)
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
			
            // Read collection header for rankTable_
			uint sizeRankTable;
            // Existing entries are not cleared; read records are added to them, and a repeated key
            // keeps its last record.
            if (!Internal.Deserialize(src, out sizeRankTable))
                return false;

            for (uint i = 0; i < sizeRankTable; ++i)
            {
                short key;
                if (!Internal.Deserialize(src, out key))
                    return false;

                // A fresh record per entry; it is added only after Internal.Deserialize succeeds,
                // otherwise false is returned and it is dropped.
                player_cup_rank_info value = new player_cup_rank_info();
                if (!Internal.Deserialize(src, value))
                    return false;

                SetRankTable(key, value);
            }
			
            return true;
        }

        //  REFLECTION INTERFACE

        // X1 accessor
        public Dictionary<short, player_cup_rank_info> GetRankTable()
        {
            // Returns the internal dictionary, so callers can change this object through it.
            return rankTable_;
        }

        public bool GetRankTable(short key, out player_cup_rank_info value)
        {
            return rankTable_.TryGetValue(key, out value);
        }

        public void SetRankTable(short key, player_cup_rank_info value)
        {
            // Adds or replaces the entry, storing the reference as given.
            rankTable_[key] = value;
        }


        // Data section
        private Dictionary<short, player_cup_rank_info> rankTable_ = new Dictionary<short, player_cup_rank_info>();
    } // class player_cup_rank_table_info
} // namespace tellalix.protocol
