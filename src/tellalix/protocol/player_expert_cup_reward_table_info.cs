/*
 * Maps short keys to player_expert_cup_reward_info objects, each itself a short-to-int32 map, and
 * moves the whole nested structure over a binary stream as an IObjectBase message. The encoding is
 * a uint32 count, then each key followed by that reward's own count and pairs. Size walks every
 * nested reward to total the bytes. Copies made through CopyFrom, MergeFrom or Clone keep
 * references to the same reward objects rather than duplicating them.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    // player_expert_cup_reward_table_info
    public class player_expert_cup_reward_table_info : IObjectBase
    {
        public player_expert_cup_reward_table_info()
        {
        }

        public player_expert_cup_reward_table_info(player_expert_cup_reward_table_info from)
        {
            // A clone shares its reward objects with the source, so editing one reward changes
            // both tables.
            MergeFrom(from);
        }

	// ---------------------------------------- //

	// short                         uint32         player_expert_cup_reward_info

        private static TypeInfo player_expert_cup_reward_table_infoTypeInfo_ = new TypeInfo(1546447, 1, "tellalix.protocol.player_expert_cup_reward_table_info");

        public static TypeInfo StaticTypeInfo()
        {
            return player_expert_cup_reward_table_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new player_expert_cup_reward_table_info();
        }

        public IObjectBase Clone()
        {
            return new player_expert_cup_reward_table_info(this);
        }

        public void Clear()
        {
            rewardTable_.Clear();
        }

        // Is message initialized?
        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int size = 0;

            // For two rewards with 2 and 0 entries: 4 + 2×2 + (4 + 12) + 4 = 28 bytes.
            size += 4;
            size += 2 * rewardTable_.Count;
            foreach (KeyValuePair<short, player_expert_cup_reward_info> item in rewardTable_)
            {
                size += Internal.Size(item.Value);
            }

            return size;
        }

        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((player_expert_cup_reward_table_info)from);
        }

        public void CopyFrom(player_expert_cup_reward_table_info from)
        {
            // Without this guard, a self-copy would Clear the only copy of the data.
            if (object.ReferenceEquals(from, this)) return;
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((player_expert_cup_reward_table_info)from);
        }

        public void MergeFrom(player_expert_cup_reward_table_info from)
        {
            if (object.ReferenceEquals(from, this)) return;
            
            
		// For a shared key this replaces the whole reward, instead of merging the two rewards'
		// inner maps.
		foreach (KeyValuePair<short, player_expert_cup_reward_info> item in from.GetRewardTable()) {
			SetRewardTable(item.Key, item.Value);
		}
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);
            
	// Output follows dictionary enumeration order; the first failed write returns false with the
	// earlier bytes already written.
	uint rewardTable_count = (uint)rewardTable_.Count;
	if (!Internal.Serialize(writer, rewardTable_count)) return false;
	foreach (KeyValuePair<short, player_expert_cup_reward_info> item in rewardTable_) {
		if (!Internal.Serialize(writer, item.Key)) return false;
		if (!Internal.Serialize(writer, item.Value)) return false;
	}
            return true;
        }

        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            
	uint rewardTable_count = 0;
	// Rewards read here are merged into the existing table rather than replacing it; a repeated
	// key keeps the last one.
	if (!Internal.Deserialize(reader, out rewardTable_count)) return false;
	for (uint i = 0; i < rewardTable_count; ++i) {
		short tmpKey;
		if (!Internal.Deserialize(reader, out tmpKey)) return false;
		// A new reward object is made for each entry, so no two keys share one.
		player_expert_cup_reward_info tmpValue = new player_expert_cup_reward_info();
		if (!Internal.Deserialize(reader, tmpValue)) return false;
		SetRewardTable(tmpKey, tmpValue);
	}
            return true;
        }
	// key=short value=player_expert_cup_reward_info
	private Dictionary<short, player_expert_cup_reward_info> rewardTable_ = new Dictionary<short, player_expert_cup_reward_info>();
	/// <summary>
	/// Returns the live dictionary, not a copy.
	/// </summary>
	public Dictionary<short, player_expert_cup_reward_info> GetRewardTable() {
		return rewardTable_;
	}
	public bool GetRewardTable(short key, out player_expert_cup_reward_info value) {
		return rewardTable_.TryGetValue(key, out value);
	}
	public void SetRewardTable(short key, player_expert_cup_reward_info value) {
		rewardTable_[key] = value;
	}
    }
}
