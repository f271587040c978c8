/*
 * Maps short keys to nested player_cup_rank_table_info objects, which in turn map keys to
 * player_cup_rank_info records, giving a three-level structure under IObjectBase. Sizing, writing
 * and reading of each nested table go through Internal.Size, Internal.Serialize and
 * Internal.Deserialize. The wire form is a count followed by key and nested-table pairs. Copies
 * made with MergeFrom, CopyFrom or Clone share the nested tables with their source.
 */
using System.IO;
using System.Collections.Generic;

using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class player_cup_rank_summary_table_info : IObjectBase
    {
        //  CONSTRUCTORS
        public player_cup_rank_summary_table_info()
        {
        }

        public player_cup_rank_summary_table_info(player_cup_rank_summary_table_info from)
        {
            // Only the top-level dictionary is new; each nested player_cup_rank_table_info is the
            // same object as in from, so changes inside one are seen through both.
            MergeFrom(from);
        }

        //  TYPE INFORMATION INTERFACE
        private static TypeInfo player_cup_rank_summary_table_infoTypeInfo_ = 
            new TypeInfo(212748143, 1, "tellalix.protocol.player_cup_rank_summary_table_info");

        public static TypeInfo StaticTypeInfo()
        {
            return player_cup_rank_summary_table_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new player_cup_rank_summary_table_info();
        }

        public IObjectBase Clone()
        {
            return new player_cup_rank_summary_table_info(this);
        }

        //  DATA MANAGEMENT INTERFACE
        public void Clear()
        {
            // Drops the references to the nested tables without clearing those tables.
            rankSummaryTable_.Clear();
        }

        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            // With 2 entries: 4 + 2*2 = 8, plus Internal.Size of each nested table, which itself
            // depends on how many records that table holds.
            int size = 0;
			
            // Reserve for protocol type
            size += sizeof(int);

            // Reserve for map size
            size += sizeof(short) * rankSummaryTable_.Count;

            foreach (KeyValuePair<short, player_cup_rank_table_info> kvp in rankSummaryTable_)
            {
                size += Internal.Size(kvp.Value);
            }

            return size;
        }

        public void CopyFrom(IObjectBase from)
        {
            // Throws InvalidCastException when from is of another IObjectBase type.
            CopyFrom((player_cup_rank_summary_table_info)from);
        }

        public void CopyFrom(player_cup_rank_summary_table_info from)
        {
            // The guard keeps Clear from emptying the source before MergeFrom reads it.
            if (from == this)
                return;

            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((player_cup_rank_summary_table_info)from);
        }

        public void MergeFrom(player_cup_rank_summary_table_info from)
        {
            if (from == this)
                return;

            // Nested tables are stored by reference, replacing entries with the same key and
            // leaving other keys in place.
            foreach (KeyValuePair<short, player_cup_rank_table_info> kvp in from.GetRankSummaryTable())
            {
                SetRankSummaryTable(kvp.Key, kvp.Value);
            }
        }

        //  SERIALIZATION INTERFACE
        public bool Serialize(Stream stream)
        {
            BinaryWriter dest = new BinaryWriter(stream);

            // Write collection header for rankSummaryTable_
			uint sizeRankSummaryTable = (uint) rankSummaryTable_.Count;
            // A failed write anywhere, including deep inside a nested table, returns false with
            // output possibly incomplete.
            if (!Internal.Serialize(dest, sizeRankSummaryTable))
                return false;

            foreach (KeyValuePair<short, player_cup_rank_table_info> kvp in rankSummaryTable_)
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
			
            // Read collection header for rankSummaryTable_
			uint sizeRankSummaryTable;
            // No clear happens first; decoded entries are added to what is already held, and a
            // repeated key keeps its last table.
            if (!Internal.Deserialize(src, out sizeRankSummaryTable))
                return false;

            for (uint i = 0; i < sizeRankSummaryTable; ++i)
            {
                short key;
                if (!Internal.Deserialize(src, out key))
                    return false;

                // Each entry gets its own new table, which is only stored if Internal.Deserialize
                // succeeds; on failure it is discarded and false is returned.
                player_cup_rank_table_info value = new player_cup_rank_table_info();
                if (!Internal.Deserialize(src, value))
                    return false;

                SetRankSummaryTable(key, value);
            }
			
            return true;
        }

        //  REFLECTION INTERFACE

        // X1 accessor
        public Dictionary<short, player_cup_rank_table_info> GetRankSummaryTable()
        {
            // The internal dictionary is returned directly, so edits through it change this
            // object.
            return rankSummaryTable_;
        }

        public bool GetRankSummaryTable(short key, out player_cup_rank_table_info value)
        {
            // A missing key makes this return false with value set to null.
            return rankSummaryTable_.TryGetValue(key, out value);
        }

        public void SetRankSummaryTable(short key, player_cup_rank_table_info value)
        {
            // Stores the reference given, adding or replacing, so later edits to value show up
            // here.
            rankSummaryTable_[key] = value;
        }


        // Data section
        private Dictionary<short, player_cup_rank_table_info> rankSummaryTable_ = new Dictionary<short, player_cup_rank_table_info>();
    } // class player_cup_rank_summary_table_info
} // namespace tellalix.protocol
