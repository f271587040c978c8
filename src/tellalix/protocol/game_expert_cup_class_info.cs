/*
 * Holds two keyed tables, one of nested cup records under short keys and one of short-keyed int
 * props, and moves them to and from a binary stream. Serialize writes the cup table first and the
 * prop table second, and Deserialize reads them back in that same order. Size adds up the same
 * layout, so a caller can get the byte count before writing. CopyFrom, Clone and the copy
 * constructor all go through MergeFrom, which writes through the two setters; nested cup records
 * are stored by reference, so a copy shares them with its source.
 */
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;
 
namespace  tellalix.protocol
{
    /// <summary>
    /// Wire form is a uint count followed by, per entry, a short key and then the encoding of a
    /// game_expert_cup_info; then the class's own props as a uint count of short key, int value pairs.
    /// </summary>
    public  class game_expert_cup_class_info : IObjectBase
    {
        public  game_expert_cup_class_info()
        {
        }
        /// <summary>
        /// Starting from empty tables, this yields the source's entries; a null from throws when
        /// MergeFrom reads its tables.
        /// </summary>
        public  game_expert_cup_class_info(game_expert_cup_class_info from)
        {
            MergeFrom(from);
        }
        static private TypeInfo game_expert_cup_class_infoTypeInfo_ =  new TypeInfo(252213199, 1, "tellalix.protocol.game_expert_cup_class_info");
        static public TypeInfo StaticTypeInfo()
        {
            return game_expert_cup_class_infoTypeInfo_;
        }
        
        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }
        
        public IObjectBase NewInstance()
        {
            return new game_expert_cup_class_info();
        }
        
        /// <summary>
        /// The clone gets new dictionaries but the same nested cup objects, so editing a cup
        /// through the clone also changes it in this instance.
        /// </summary>
        public IObjectBase Clone()
        {
            return new game_expert_cup_class_info(this);
        }
        public void Clear()
        {
            expertCupTable_.Clear();
            propTable_.Clear();
        }
        
        public bool Initialized()
        {
            return true;
        }
        
        /// <summary>
        /// Example: one cup with two props and no class props is 4 + 2 + (4 + 12) + 4 = 26 bytes.
        /// </summary>
        public int Size()
        {
            int size  = 0;
            size += sizeof(uint);
            size += sizeof(short) * expertCupTable_.Count;
            // Each nested cup is sized by its own contents, since its prop count varies; with no
            // cups the loop adds nothing.
            foreach (KeyValuePair<short, game_expert_cup_info> key_pair in expertCupTable_)
            {
                size += Internal.Size(key_pair.Value as IObjectBase);
            }
            // The class's own props follow the cups: a count, then a short key and an int value each.
            size += sizeof(uint);
            size += (sizeof(short) + sizeof(int)) * propTable_.Count;
            return size;
        }
        
        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((game_expert_cup_class_info)from);
        }
        
        public void CopyFrom(game_expert_cup_class_info from)
        {
            if (from == this)
            {
                return;
            }
            // Clearing first leaves only the source's entries; without the self-check above, this
            // Clear would empty the source before MergeFrom read it. A null from still clears this
            // instance before MergeFrom throws.
            Clear();        MergeFrom(from);
            
        }
        
        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_expert_cup_class_info)from);
        }
        
        /// <summary>
        /// Keys present in both take the source's value and keys found only here are kept, so
        /// merging {1: a} into {1: b, 2: c} gives {1: a, 2: c}.
        /// </summary>
        public void MergeFrom(game_expert_cup_class_info from)
        {
            if (from == this)
            {
                return;
            }
            foreach (KeyValuePair<short, game_expert_cup_info> key_value in from.GetExpertCupTable())
            {
                SetExpertCupTable(key_value.Key, key_value.Value);
            }
            foreach (KeyValuePair<short, int> key_value in from.GetPropTable())
            {
                SetPropTable(key_value.Key, key_value.Value);
            }
        }
        
        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);
            // Entries are written in dictionary enumeration order; Deserialize stores each one by
            // its key, so that order does not matter when read back.
            uint count = (uint)expertCupTable_.Count;
            if (!Internal.Serialize(writer, count))
            {
                // A failure returns at once and leaves the bytes already written on the stream.
                return false;
            }
            foreach (KeyValuePair<short, game_expert_cup_info> key_value in expertCupTable_)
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
            if (!Internal.Serialize(writer, (uint)propTable_.Count))
            {
                return false;
            }
            foreach (KeyValuePair<short, int> key_value in propTable_)
            {
                if (!Internal.Serialize(writer, key_value.Key) || !Internal.Serialize(writer, key_value.Value))
                {
                    return false;
                }
            }
            return true;
        }
        
        public bool Deserialize(Stream stream)
        {
            // The reader is not disposed, so the caller's stream stays open. Entries are added to
            // the current tables without clearing them first, so call Clear beforehand to end up
            // with only what the stream holds.
            BinaryReader reader = new BinaryReader(stream);
            
            uint _expertCupTable_count;
            if (!Internal.Deserialize(reader, out _expertCupTable_count))
            {
                return false;
            }
            for (uint _expertCupTable_i = 0; _expertCupTable_i < _expertCupTable_count; ++_expertCupTable_i)
            {
                short _expertCupTable_key;
                if (!Internal.Deserialize(reader, out _expertCupTable_key))
                {
                    return false;
                }
                // A fresh record per entry is needed because the table keeps the reference;
                // reusing one would make every key point at the last decoded cup.
                game_expert_cup_info _expertCupTable_value = new game_expert_cup_info();
                if (!Internal.Deserialize(reader, _expertCupTable_value as IObjectBase))
                {
                    // On failure, earlier entries stay in the tables and this key is not set,
                    // leaving the object partly filled.
                    return false;
                }
                // A key repeated in the stream overwrites its earlier entry, so the later one
                // wins.
                SetExpertCupTable(_expertCupTable_key, _expertCupTable_value);
            }
            uint _propTable_count;
            if (!Internal.Deserialize(reader, out _propTable_count))
            {
                return false;
            }
            for (uint _propTable_i = 0; _propTable_i < _propTable_count; ++_propTable_i)
            {
                short _propTable_key;
                int _propTable_value;
                if (!Internal.Deserialize(reader, out _propTable_key) || !Internal.Deserialize(reader, out _propTable_value))
                {
                    return false;
                }
                SetPropTable(_propTable_key, _propTable_value);
            }
            return true;
        }
        /// <summary>
        /// GetExpertCupTable hands out this dictionary itself, so callers can change it directly
        /// without going through SetExpertCupTable.
        /// </summary>
        private Dictionary<short, game_expert_cup_info> expertCupTable_ = new Dictionary<short, game_expert_cup_info>();
        public Dictionary<short, game_expert_cup_info> GetExpertCupTable()
        {
            return expertCupTable_;
        }
        
        public bool GetExpertCupTable(short key, out game_expert_cup_info  value)
        {
            return expertCupTable_.TryGetValue(key, out value);
        }
        
        public void SetExpertCupTable(short key, game_expert_cup_info value)
        {
            expertCupTable_[key] = value;
        }
        
        private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
        public Dictionary<short, int> GetPropTable()
        {
            return propTable_;
        }
        
        /// <summary>
        /// Yields 0 for an absent key, which cannot be told apart from a stored 0 here; use
        /// ContainsKey on GetPropTable() when the difference matters.
        /// </summary>
        public int GetPropTable(short key)
        {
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
