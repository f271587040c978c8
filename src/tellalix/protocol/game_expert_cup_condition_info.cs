/*
 * Keeps a table of int values under short keys and writes it to or reads it from a binary stream
 * as a uint count followed by key and value pairs. Size reports the byte length of that layout.
 * CopyFrom and the copy constructor rebuild the table through MergeFrom. Lookups come in a bool
 * form and in a form that falls back to 0.
 */
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;
 
namespace  tellalix.protocol
{
    public  class game_expert_cup_condition_info : IObjectBase
    {
        public  game_expert_cup_condition_info()
        {
        }
        public  game_expert_cup_condition_info(game_expert_cup_condition_info from)
        {
            MergeFrom(from);
        }
        static private TypeInfo game_expert_cup_condition_infoTypeInfo_ =  new TypeInfo(34247615, 1, "tellalix.protocol.game_expert_cup_condition_info");
        static public TypeInfo StaticTypeInfo()
        {
            return game_expert_cup_condition_infoTypeInfo_;
        }
        
        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }
        
        public IObjectBase NewInstance()
        {
            return new game_expert_cup_condition_info();
        }
        
        public IObjectBase Clone()
        {
            // Both key and value are value types, so the clone's table is fully independent of
            // this one.
            return new game_expert_cup_condition_info(this);
        }
        public void Clear()
        {
            propTable_.Clear();
        }
        
        public bool Initialized()
        {
            return true;
        }
        
        public int Size()
        {
            int size  = 0;
            size += sizeof(uint);
            // Each pair costs 2 + 4 = 6 bytes, so three props give 4 + 6 + 12 = 22 bytes.
            size += sizeof(short) * propTable_.Count;
            size += sizeof(int) * propTable_.Count;
            return size;
        }
        
        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((game_expert_cup_condition_info)from);
        }
        
        public void CopyFrom(game_expert_cup_condition_info from)
        {
            if (from == this)
            {
                return;
            }
            // The self-check above matters because Clear would otherwise empty the source before
            // it is read.
            Clear();        MergeFrom(from);
            
        }
        
        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_expert_cup_condition_info)from);
        }
        
        public void MergeFrom(game_expert_cup_condition_info from)
        {
            if (from == this)
            {
                return;
            }
            // Existing keys are overwritten by the source's values and the others are kept;
            // merging {5: 1} into {5: 9, 6: 2} gives {5: 1, 6: 2}.
            foreach (KeyValuePair<short, int> key_value in from.GetPropTable())
            {
                SetPropTable(key_value.Key, key_value.Value);
            }
        }
        
        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);
            uint count = (uint)propTable_.Count;
            // A failed write returns false at once, with the earlier bytes already on the stream.
            if (!Internal.Serialize(writer, count))
            {
                return false;
            }
            foreach (KeyValuePair<short, int> key_value in propTable_)
            {
                if (!Internal.Serialize(writer, key_value.Key))
                {
                    return false;
                }
                if (!Internal.Serialize(writer, key_value.Value))
                {
                    return false;
                }
            }
            return true;
        }
        
        public bool Deserialize(Stream stream)
        {
            // Pairs read from the stream are added on top of whatever the table already holds;
            // nothing is cleared first.
            BinaryReader reader = new BinaryReader(stream);
            
            uint _propTable_count;
            if (!Internal.Deserialize(reader, out _propTable_count))
            {
                return false;
            }
            for (uint _propTable_i = 0; _propTable_i < _propTable_count; ++_propTable_i)
            {
                short _propTable_key;
                if (!Internal.Deserialize(reader, out _propTable_key))
                {
                    // Stopping here leaves every pair read before the failure in the table.
                    return false;
                }
                int _propTable_value;
                if (!Internal.Deserialize(reader, out _propTable_value))
                {
                    return false;
                }
                // A key repeated in the stream keeps the last value read for it.
                SetPropTable(_propTable_key, _propTable_value);
            }
            return true;
        }
        private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
        public Dictionary<short, int> GetPropTable()
        {
            return propTable_;
        }
        
        /// <summary>
        /// Use this form to tell an absent key from one stored as 0.
        /// </summary>
        public bool GetPropTable(short key, out int  value)
        {
            return propTable_.TryGetValue(key, out value);
        }
        
        public int GetPropTable(short key)
        {
            // An absent key gives 0, the same as a stored 0.
            int value = 0;   
            propTable_.TryGetValue(key, out value);
            return value;
        }
        

        public void SetPropTable(short key, int value)
        {
            propTable_[key] = value;
        }
        
    }
 } 
