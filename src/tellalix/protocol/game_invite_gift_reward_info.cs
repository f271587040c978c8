/*
 * Holds a short-keyed table of int values and converts it to and from bytes: a uint count, then
 * per entry a short key and an int value. Size computes a length from the entry count alone.
 * Copying goes through MergeFrom, which overwrites matching keys and keeps the rest.
 */
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;
 
namespace  tellalix.protocol
{
    public  class game_invite_gift_reward_info : IObjectBase
    {
        public  game_invite_gift_reward_info()
        {
        }
        public  game_invite_gift_reward_info(game_invite_gift_reward_info from)
        {
            MergeFrom(from);
        }
        static private TypeInfo game_invite_gift_reward_infoTypeInfo_ =  new TypeInfo(197162351, 1, "tellalix.protocol.game_invite_gift_reward_info");
        static public TypeInfo StaticTypeInfo()
        {
            return game_invite_gift_reward_infoTypeInfo_;
        }
        
        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }
        
        public IObjectBase NewInstance()
        {
            return new game_invite_gift_reward_info();
        }
        
        public IObjectBase Clone()
        {
            // Every entry is a pair of value types, so later changes to either table do not reach
            // the other.
            return new game_invite_gift_reward_info(this);
        }
        public void Clear()
        {
            itemTable_.Clear();
        }
        
        public bool Initialized()
        {
            return true;
        }
        
        public int Size()
        {
            int size  = 0;
            size += sizeof(uint);
            // Five items take 4 + 5 × 2 + 5 × 4 = 34 bytes.
            size += sizeof(short) * itemTable_.Count;
            size += sizeof(int) * itemTable_.Count;
            return size;
        }
        
        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((game_invite_gift_reward_info)from);
        }
        
        public void CopyFrom(game_invite_gift_reward_info from)
        {
            if (from == this)
            {
                return;
            }
            // For a null from, the table is emptied by Clear before MergeFrom throws.
            Clear();        MergeFrom(from);
            
        }
        
        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_invite_gift_reward_info)from);
        }
        
        public void MergeFrom(game_invite_gift_reward_info from)
        {
            if (from == this)
            {
                return;
            }
            // Source items win on shared keys; {4: 100} merged into {4: 50} leaves {4: 100}.
            foreach (KeyValuePair<short, int> key_value in from.GetItemTable())
            {
                SetItemTable(key_value.Key, key_value.Value);
            }
        }
        
        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);
            // The int Count is written as a uint, matching the uint count that Deserialize reads.
            uint count = (uint)itemTable_.Count;
            if (!Internal.Serialize(writer, count))
            {
                return false;
            }
            foreach (KeyValuePair<short, int> key_value in itemTable_)
            {
                // Any failed write ends Serialize with false, and the bytes already written stay
                // on the stream.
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
            // The reader is not disposed, so the stream stays open; pairs read are added to the
            // existing table, so call Clear first to get an exact copy.
            BinaryReader reader = new BinaryReader(stream);
            
            uint _itemTable_count;
            if (!Internal.Deserialize(reader, out _itemTable_count))
            {
                return false;
            }
            for (uint _itemTable_i = 0; _itemTable_i < _itemTable_count; ++_itemTable_i)
            {
                short _itemTable_key;
                if (!Internal.Deserialize(reader, out _itemTable_key))
                {
                    // Leaving early keeps the items decoded before the failure.
                    return false;
                }
                int _itemTable_value;
                if (!Internal.Deserialize(reader, out _itemTable_value))
                {
                    return false;
                }
                // A duplicate key in the stream ends up with its last value.
                SetItemTable(_itemTable_key, _itemTable_value);
            }
            return true;
        }
        private Dictionary<short, int> itemTable_ = new Dictionary<short, int>();
        public Dictionary<short, int> GetItemTable()
        {
            return itemTable_;
        }
        
        public bool GetItemTable(short key, out int  value)
        {
            // Returns false with value 0 when the key is missing.
            return itemTable_.TryGetValue(key, out value);
        }
        
        public int GetItemTable(short key)
        {
            // Missing and zero-valued items both give 0 here.
            int value = 0;   
            itemTable_.TryGetValue(key, out value);
            return value;
        }
        

        public void SetItemTable(short key, int value)
        {
            itemTable_[key] = value;
        }
        
    }
 } 
