/*
 * Maps short keys to nested records that each carry their own short-to-int table, and encodes the
 * map as a uint count followed by each key and its record's encoding. Size adds the count, two
 * bytes per key and each record's reported size. Deserialize reads in the same order that
 * Serialize writes. Copies made by CopyFrom, Clone or the copy constructor get their own
 * dictionary but hold the same record objects as the source.
 */
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;
 
namespace  tellalix.protocol
{
    public  class game_expert_cup_condition_table_info : IObjectBase
    {
        public  game_expert_cup_condition_table_info()
        {
        }
        public  game_expert_cup_condition_table_info(game_expert_cup_condition_table_info from)
        {
            MergeFrom(from);
        }
        static private TypeInfo game_expert_cup_condition_table_infoTypeInfo_ =  new TypeInfo(12334543, 1, "tellalix.protocol.game_expert_cup_condition_table_info");
        static public TypeInfo StaticTypeInfo()
        {
            return game_expert_cup_condition_table_infoTypeInfo_;
        }
        
        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }
        
        public IObjectBase NewInstance()
        {
            return new game_expert_cup_condition_table_info();
        }
        
        public IObjectBase Clone()
        {
            // The clone and this instance share nested records, so a change to one record's props
            // shows in both.
            return new game_expert_cup_condition_table_info(this);
        }
        public void Clear()
        {
            conditionTable_.Clear();
        }
        
        public bool Initialized()
        {
            return true;
        }
        
        public int Size()
        {
            int size  = 0;
            size += sizeof(uint);
            size += sizeof(short) * conditionTable_.Count;
            // Records differ in size, so each one is measured; two entries whose records report 10
            // bytes each give 4 + 4 + 20 = 28.
            foreach (KeyValuePair<short, game_expert_cup_condition_info> key_pair in conditionTable_)
            {
                size += Internal.Size(key_pair.Value as IObjectBase);
            }
            return size;
        }
        
        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((game_expert_cup_condition_table_info)from);
        }
        
        public void CopyFrom(game_expert_cup_condition_table_info from)
        {
            if (from == this)
            {
                return;
            }
            // Afterwards only the source's keys remain; a null from throws only after Clear has
            // already emptied this table.
            Clear();        MergeFrom(from);
            
        }
        
        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_expert_cup_condition_table_info)from);
        }
        
        public void MergeFrom(game_expert_cup_condition_table_info from)
        {
            if (from == this)
            {
                return;
            }
            // Each source record is stored here by reference, replacing any record already under
            // that key.
            foreach (KeyValuePair<short, game_expert_cup_condition_info> key_value in from.GetConditionTable())
            {
                SetConditionTable(key_value.Key, key_value.Value);
            }
        }
        
        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);
            uint count = (uint)conditionTable_.Count;
            if (!Internal.Serialize(writer, count))
            {
                return false;
            }
            // Write order follows dictionary enumeration; Deserialize stores each entry by its
            // key, so a different order reads back to the same table.
            foreach (KeyValuePair<short, game_expert_cup_condition_info> key_value in conditionTable_)
            {
                if (!Internal.Serialize(writer, key_value.Key))
                {
                    return false;
                }
                if (!Internal.Serialize(writer, key_value.Value as IObjectBase))
                {
                    return false;
                }
            }
            return true;
        }
        
        public bool Deserialize(Stream stream)
        {
            // Decoded entries join the current table rather than replacing it, so call Clear first
            // to get an exact copy of the stream.
            BinaryReader reader = new BinaryReader(stream);
            
            uint _conditionTable_count;
            if (!Internal.Deserialize(reader, out _conditionTable_count))
            {
                return false;
            }
            for (uint _conditionTable_i = 0; _conditionTable_i < _conditionTable_count; ++_conditionTable_i)
            {
                short _conditionTable_key;
                if (!Internal.Deserialize(reader, out _conditionTable_key))
                {
                    return false;
                }
                // A new record per entry keeps keys from sharing one object, since the table
                // stores references.
                game_expert_cup_condition_info _conditionTable_value = new game_expert_cup_condition_info();
                if (!Internal.Deserialize(reader, _conditionTable_value as IObjectBase))
                {
                    // The failing key is left unset, while keys decoded before it remain.
                    return false;
                }
                SetConditionTable(_conditionTable_key, _conditionTable_value);
            }
            return true;
        }
        private Dictionary<short, game_expert_cup_condition_info> conditionTable_ = new Dictionary<short, game_expert_cup_condition_info>();
        public Dictionary<short, game_expert_cup_condition_info> GetConditionTable()
        {
            return conditionTable_;
        }
        
        /// <summary>
        /// Returns false with value null for an absent key.
        /// </summary>
        public bool GetConditionTable(short key, out game_expert_cup_condition_info  value)
        {
            return conditionTable_.TryGetValue(key, out value);
        }
        
        public void SetConditionTable(short key, game_expert_cup_condition_info value)
        {
            // A repeated key replaces the earlier record, and the replaced object itself is not
            // changed.
            conditionTable_[key] = value;
        }
        
    }
 } 
