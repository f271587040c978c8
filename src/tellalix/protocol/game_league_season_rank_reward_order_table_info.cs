/*
 * Maps short keys to nested reward-table objects and serializes the map as a uint count, then each
 * key followed by its object's encoding, with Deserialize reading the same sequence back. Size
 * predicts the byte total from the count, two bytes per key and each nested object's size as
 * reported by Internal.Size. CopyFrom, Clone and the copy constructor all pass through MergeFrom,
 * which copies entries with SetSeasonRankOrderTable into this instance's own dictionary.
 */
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;
 
namespace  tellalix.protocol
{
    public  class game_league_season_rank_reward_order_table_info : IObjectBase
    {
        public  game_league_season_rank_reward_order_table_info()
        {
        }
        public  game_league_season_rank_reward_order_table_info(game_league_season_rank_reward_order_table_info from)
        {
            // Runs MergeFrom against the empty dictionary set up by the field initializer, so the
            // new instance gets exactly the source's keys.
            MergeFrom(from);
        }
        static private TypeInfo game_league_season_rank_reward_order_table_infoTypeInfo_ =  new TypeInfo(238446943, 1, "tellalix.protocol.game_league_season_rank_reward_order_table_info");
        static public TypeInfo StaticTypeInfo()
        {
            return game_league_season_rank_reward_order_table_infoTypeInfo_;
        }
        
        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }
        
        public IObjectBase NewInstance()
        {
            return new game_league_season_rank_reward_order_table_info();
        }
        
        public IObjectBase Clone()
        {
            // The clone gets its own dictionary, so adding or removing keys in one does not affect
            // the other.
            return new game_league_season_rank_reward_order_table_info(this);
        }
        public void Clear()
        {
            seasonRankOrderTable_.Clear();
        }
        
        public bool Initialized()
        {
            return true;
        }
        
        public int Size()
        {
            int size  = 0;
            size += sizeof(uint);
            // Each key adds two bytes; three entries whose objects report 12 bytes each give 4 + 6
            // + 36 = 46.
            size += sizeof(short) * seasonRankOrderTable_.Count;
            foreach (KeyValuePair<short, game_league_season_rank_reward_table_info> key_pair in seasonRankOrderTable_)
            {
                size += Internal.Size(key_pair.Value as IObjectBase);
            }
            return size;
        }
        
        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((game_league_season_rank_reward_order_table_info)from);
        }
        
        public void CopyFrom(game_league_season_rank_reward_order_table_info from)
        {
            if (from == this)
            {
                return;
            }
            // Clear drops the keys the source lacks before the merge; without it the result would
            // be a union of both. The self-check keeps Clear from emptying the source when both
            // are the same instance.
            Clear();        MergeFrom(from);
            
        }
        
        public void MergeFrom(IObjectBase from)
        {
            // Throws InvalidCastException when from is an IObjectBase of another type.
            MergeFrom((game_league_season_rank_reward_order_table_info)from);
        }
        
        public void MergeFrom(game_league_season_rank_reward_order_table_info from)
        {
            if (from == this)
            {
                return;
            }
            // Source entries replace matching keys and the rest here are kept; {1: x} merged into
            // {1: y, 2: z} gives {1: x, 2: z}.
            foreach (KeyValuePair<short, game_league_season_rank_reward_table_info> key_value in from.GetSeasonRankOrderTable())
            {
                SetSeasonRankOrderTable(key_value.Key, key_value.Value);
            }
        }
        
        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);
            // This uint count tells Deserialize how many key and object pairs follow.
            uint count = (uint)seasonRankOrderTable_.Count;
            if (!Internal.Serialize(writer, count))
            {
                return false;
            }
            // Enumeration order sets the write order; since entries are keyed, reading them back
            // gives the same map whatever that order was.
            foreach (KeyValuePair<short, game_league_season_rank_reward_table_info> key_value in seasonRankOrderTable_)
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
            // The reader is left undisposed, so the stream stays open.
            BinaryReader reader = new BinaryReader(stream);
            
            uint _seasonRankOrderTable_count;
            if (!Internal.Deserialize(reader, out _seasonRankOrderTable_count))
            {
                return false;
            }
            // Runs once per counted entry and stops early with false on any failed read, keeping
            // the entries read before that in the table.
            for (uint _seasonRankOrderTable_i = 0; _seasonRankOrderTable_i < _seasonRankOrderTable_count; ++_seasonRankOrderTable_i)
            {
                short _seasonRankOrderTable_key;
                if (!Internal.Deserialize(reader, out _seasonRankOrderTable_key))
                {
                    return false;
                }
                // A new object per entry gives Internal.Deserialize a fresh target to fill.
                game_league_season_rank_reward_table_info _seasonRankOrderTable_value = new game_league_season_rank_reward_table_info();
                if (!Internal.Deserialize(reader, _seasonRankOrderTable_value as IObjectBase))
                {
                    return false;
                }
                // Duplicate keys in the stream leave the last decoded object.
                SetSeasonRankOrderTable(_seasonRankOrderTable_key, _seasonRankOrderTable_value);
            }
            return true;
        }
        private Dictionary<short, game_league_season_rank_reward_table_info> seasonRankOrderTable_ = new Dictionary<short, game_league_season_rank_reward_table_info>();
        public Dictionary<short, game_league_season_rank_reward_table_info> GetSeasonRankOrderTable()
        {
            return seasonRankOrderTable_;
        }
        
        /// <summary>
        /// Returns false when the key is absent.
        /// </summary>
        public bool GetSeasonRankOrderTable(short key, out game_league_season_rank_reward_table_info  value)
        {
            return seasonRankOrderTable_.TryGetValue(key, out value);
        }
        
        public void SetSeasonRankOrderTable(short key, game_league_season_rank_reward_table_info value)
        {
            seasonRankOrderTable_[key] = value;
        }
        
    }
 } 
