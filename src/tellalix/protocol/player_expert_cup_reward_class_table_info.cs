/*
 * Holds a table that maps short keys to player_expert_cup_reward_table_info values, and moves it
 * through streams and between instances of the same type. Serialize writes a UInt32 entry count
 * and then each key and value in dictionary order. Deserialize reads that layout back and adds
 * each entry through SetClassTable. MergeFrom is the shared path for the copy constructor, Clone
 * and CopyFrom. Size predicts the byte count of the serialized form.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    public class player_expert_cup_reward_class_table_info : IObjectBase
    {
        ///<summary>
        /// 职业对应表(key, value)。
        ///</summary>
        private Dictionary<short, player_expert_cup_reward_table_info> classTable_ = new Dictionary<short, player_expert_cup_reward_table_info>();

        ///<summary>
        /// constructors
        ///</summary>
        public player_expert_cup_reward_class_table_info(){}
        /// <summary>
        /// Merging into a table that starts empty yields exactly the source's entries, which is
        /// what Clone relies on.
        /// </summary>
        public player_expert_cup_reward_class_table_info(player_expert_cup_reward_class_table_info from)
        {
            MergeFrom(from);
        }

        ///<summary>
        /// TypeInfo
        ///</summary>
        private static TypeInfo player_expert_cup_reward_class_table_infoTypeInfo_ = new TypeInfo(178396495, 1, "tellalix.protocol.player_expert_cup_reward_class_table_info");
        public static TypeInfo StaticTypeInfo()
        {
            return player_expert_cup_reward_class_table_infoTypeInfo_;
        }
        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }
        public IObjectBase NewInstance()
        {
            return new player_expert_cup_reward_class_table_info();
        }
        public IObjectBase Clone()
        {
            return new player_expert_cup_reward_class_table_info(this);
        }

        ///<summary>
        /// methods of IObjectBase
        ///</summary>
        public void Clear()
        {
            classTable_.Clear();
        }
        public bool Initialized()
        {
            return true;
        }
        public int Size()
        {
            // Adds a fixed 4 bytes for the count and 2 bytes per short key to each value's size
            // from Internal.Size; for example, two entries whose values take 10 and 6 bytes give 4
            // + 4 + 16 = 24.
            int size = 0;
            size += 4; // map item count
            size += 2 * classTable_.Count; // map key size
            foreach (KeyValuePair<short, player_expert_cup_reward_table_info> item in classTable_)
            {
                size += Internal.Size(item.Value);
            }
            return size;
        }
        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((player_expert_cup_reward_class_table_info)from);
        }
        public void CopyFrom(player_expert_cup_reward_class_table_info from)
        {
            // Without this check, Clear would empty the source before the merge, and the table
            // would end up empty.
            if (from == this)
                return;
            Clear();
            MergeFrom(from);
        }
        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((player_expert_cup_reward_class_table_info)from);
        }
        public void MergeFrom(player_expert_cup_reward_class_table_info from)
        {
            if (from == this)
                return;
            // Keys present in both tables take the incoming value, and keys found only in this
            // table are kept.
            foreach (KeyValuePair<short, player_expert_cup_reward_table_info> item in from.GetClassTable())
            {
                SetClassTable(item.Key, item.Value);
            }
        }
        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);
            // The count is written as UInt32 so it matches the UInt32 that Deserialize reads
            // first.
            UInt32 classTableCount = (UInt32)classTable_.Count;
            if (!Internal.Serialize(writer, classTableCount))	return false;
            foreach (KeyValuePair<short, player_expert_cup_reward_table_info> pair in classTable_)
            {
                if (!Internal.Serialize(writer, pair.Key))	return false;
                if (!Internal.Serialize(writer, pair.Value))	return false;
            }
            return true;
        }
        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            UInt32 classTableCount = 0;
            if (!Internal.Deserialize(reader, out classTableCount))	return false;
            // The table is not cleared first, so entries read here are added to any already
            // present. A repeated key keeps the last value read, and a false return mid-loop
            // leaves the entries read so far in place.
            for (UInt32 classTableIndex = 0; classTableIndex < classTableCount; ++classTableIndex)
            {
                short key;
                if (!Internal.Deserialize(reader, out key))	return false;
                player_expert_cup_reward_table_info value = new player_expert_cup_reward_table_info();
                if (!Internal.Deserialize(reader, value))	return false;
                SetClassTable(key, value);
            }
            return true;
        }

        ///<summary>
        /// accessors
        ///</summary>
        public Dictionary<short, player_expert_cup_reward_table_info> GetClassTable()
        {
            // Returns the live dictionary rather than a copy, so changes made by the caller alter
            // this object and its serialized output.
            return classTable_;
        }
        public bool GetClassTable(short key, out player_expert_cup_reward_table_info value)
        {
            return classTable_.TryGetValue(key, out value);
        }
        public void SetClassTable(short key, player_expert_cup_reward_table_info value)
        {
            // Indexer assignment adds a new key or overwrites an existing one without throwing.
            classTable_[key] = value;
        }
    }
}
