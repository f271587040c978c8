/*
 * Keeps nested item records under short keys and writes them as a uint count followed by, per
 * entry, the key and the record's own encoding; Deserialize rebuilds the map in that order. Size
 * sums four count bytes, two bytes per key and what each record reports. Copying produces a new
 * dictionary whose entries point at the source's record objects.
 */
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;
 
namespace  tellalix.protocol
{
    public  class game_invite_gift_reward_table_info : IObjectBase
    {
        public  game_invite_gift_reward_table_info()
        {
        }
        public  game_invite_gift_reward_table_info(game_invite_gift_reward_table_info from)
        {
            // A null from throws when MergeFrom reads its table.
            MergeFrom(from);
        }
        static private TypeInfo game_invite_gift_reward_table_infoTypeInfo_ =  new TypeInfo(158782207, 1, "tellalix.protocol.game_invite_gift_reward_table_info");
        static public TypeInfo StaticTypeInfo()
        {
            return game_invite_gift_reward_table_infoTypeInfo_;
        }
        
        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }
        
        public IObjectBase NewInstance()
        {
            return new game_invite_gift_reward_table_info();
        }
        
        public IObjectBase Clone()
        {
            // Nested records are shared, not duplicated, so editing a record's items through the
            // clone also changes this instance.
            return new game_invite_gift_reward_table_info(this);
        }
        public void Clear()
        {
            rewardTable_.Clear();
        }
        
        public bool Initialized()
        {
            return true;
        }
        
        public int Size()
        {
            int size  = 0;
            size += sizeof(uint);
            // With no entries the size is just the 4-byte count.
            size += sizeof(short) * rewardTable_.Count;
            foreach (KeyValuePair<short, game_invite_gift_reward_info> key_pair in rewardTable_)
            {
                size += Internal.Size(key_pair.Value as IObjectBase);
            }
            return size;
        }
        
        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((game_invite_gift_reward_table_info)from);
        }
        
        public void CopyFrom(game_invite_gift_reward_table_info from)
        {
            if (from == this)
            {
                return;
            }
            // Clear followed by MergeFrom makes the key set equal the source's; the self-check
            // keeps Clear from emptying the source first.
            Clear();        MergeFrom(from);
            
        }
        
        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((game_invite_gift_reward_table_info)from);
        }
        
        public void MergeFrom(game_invite_gift_reward_table_info from)
        {
            if (from == this)
            {
                return;
            }
            foreach (KeyValuePair<short, game_invite_gift_reward_info> key_value in from.GetRewardTable())
            {
                // Keys found only here survive the merge, and shared keys take the source's record
                // object.
                SetRewardTable(key_value.Key, key_value.Value);
            }
        }
        
        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);
            // An empty table writes a count of 0 and nothing else.
            uint count = (uint)rewardTable_.Count;
            if (!Internal.Serialize(writer, count))
            {
                return false;
            }
            foreach (KeyValuePair<short, game_invite_gift_reward_info> key_value in rewardTable_)
            {
                if (!Internal.Serialize(writer, key_value.Key))
                {
                    return false;
                }
                // The record's bytes follow its key directly, so Deserialize reads the key and
                // then decodes the record.
                if (!Internal.Serialize(writer, key_value.Value as IObjectBase))
                {
                    return false;
                }
            }
            return true;
        }
        
        public bool Deserialize(Stream stream)
        {
            // Decoding starts from the current contents, so existing keys that are not in the
            // stream are kept.
            BinaryReader reader = new BinaryReader(stream);
            
            uint _rewardTable_count;
            if (!Internal.Deserialize(reader, out _rewardTable_count))
            {
                return false;
            }
            for (uint _rewardTable_i = 0; _rewardTable_i < _rewardTable_count; ++_rewardTable_i)
            {
                short _rewardTable_key;
                if (!Internal.Deserialize(reader, out _rewardTable_key))
                {
                    return false;
                }
                // Each entry gets its own record; sharing one would make every key point at the
                // last decoded value.
                game_invite_gift_reward_info _rewardTable_value = new game_invite_gift_reward_info();
                if (!Internal.Deserialize(reader, _rewardTable_value as IObjectBase))
                {
                    // A failed record read leaves its key unset but keeps the keys decoded
                    // earlier.
                    return false;
                }
                SetRewardTable(_rewardTable_key, _rewardTable_value);
            }
            return true;
        }
        private Dictionary<short, game_invite_gift_reward_info> rewardTable_ = new Dictionary<short, game_invite_gift_reward_info>();
        public Dictionary<short, game_invite_gift_reward_info> GetRewardTable()
        {
            // Changes made through this live dictionary bypass SetRewardTable.
            return rewardTable_;
        }
        
        /// <summary>
        /// An absent key returns false and sets value to null.
        /// </summary>
        public bool GetRewardTable(short key, out game_invite_gift_reward_info  value)
        {
            return rewardTable_.TryGetValue(key, out value);
        }
        
        public void SetRewardTable(short key, game_invite_gift_reward_info value)
        {
            rewardTable_[key] = value;
        }
        
    }
 } 
