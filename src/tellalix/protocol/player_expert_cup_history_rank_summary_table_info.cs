/*
 * Maps short keys to player_expert_cup_history_rank_summary_info objects and serializes the whole
 * map as one IObjectBase message. After a uint32 count, each entry is written as its key followed
 * by the nested object's own encoding. Deserialize builds a fresh nested object for each entry
 * before reading into it. Merging and copying hand over the nested objects by reference, so two
 * tables filled this way share the same value instances.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    // player_expert_cup_history_rank_summary_table_info
    public class player_expert_cup_history_rank_summary_table_info : IObjectBase
    {
        public player_expert_cup_history_rank_summary_table_info()
        {
        }

        public player_expert_cup_history_rank_summary_table_info(player_expert_cup_history_rank_summary_table_info from)
        {
            // Clone goes through here, so a clone holds the same summary objects as its source;
            // changing one of them shows in both.
            MergeFrom(from);
        }

	// ---------------------------------------- //

	// short                         uint32         player_expert_cup_history_rank_summary_info

        private static TypeInfo player_expert_cup_history_rank_summary_table_infoTypeInfo_ = new TypeInfo(66750735, 1, "tellalix.protocol.player_expert_cup_history_rank_summary_table_info");

        public static TypeInfo StaticTypeInfo()
        {
            return player_expert_cup_history_rank_summary_table_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new player_expert_cup_history_rank_summary_table_info();
        }

        public IObjectBase Clone()
        {
            return new player_expert_cup_history_rank_summary_table_info(this);
        }

        public void Clear()
        {
            rankTable_.Clear();
        }

        // Is message initialized?
        public bool Initialized()
        {
            // No required fields exist, so this is always true.
            return true;
        }

        public int Size()
        {
            int size = 0;

            // 4 bytes for the count and 2 per key, plus each nested object's size; for two
            // summaries holding 1 and 3 ints that is 4 + 4 + (4 + 6) + (4 + 18) = 40.
            size += 4;
            size += 2 * rankTable_.Count;
            foreach (KeyValuePair<short, player_expert_cup_history_rank_summary_info> item in rankTable_)
            {
                size += Internal.Size(item.Value);
            }

            return size;
        }

        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((player_expert_cup_history_rank_summary_table_info)from);
        }

        public void CopyFrom(player_expert_cup_history_rank_summary_table_info from)
        {
            // Protects against clearing the source when it is this same object.
            if (object.ReferenceEquals(from, this)) return;
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((player_expert_cup_history_rank_summary_table_info)from);
        }

        public void MergeFrom(player_expert_cup_history_rank_summary_table_info from)
        {
            if (object.ReferenceEquals(from, this)) return;
            
            
		// Stores the source's value object itself, not a Clone of it; existing keys are replaced.
		foreach (KeyValuePair<short, player_expert_cup_history_rank_summary_info> item in from.GetRankTable()) {
			SetRankTable(item.Key, item.Value);
		}
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);
            
	// Stops with false at the first failed key or nested write, after the count and any earlier
	// entries are already written.
	uint rankTable_count = (uint)rankTable_.Count;
	if (!Internal.Serialize(writer, rankTable_count)) return false;
	foreach (KeyValuePair<short, player_expert_cup_history_rank_summary_info> item in rankTable_) {
		if (!Internal.Serialize(writer, item.Key)) return false;
		if (!Internal.Serialize(writer, item.Value)) return false;
	}
            return true;
        }

        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            
	uint rankTable_count = 0;
	// The map is not cleared beforehand, so the entries read merge with existing ones, and a
	// repeated key keeps its last value.
	if (!Internal.Deserialize(reader, out rankTable_count)) return false;
	for (uint i = 0; i < rankTable_count; ++i) {
		short tmpKey;
		if (!Internal.Deserialize(reader, out tmpKey)) return false;
		// A fresh instance per entry means no two keys end up holding the same object.
		player_expert_cup_history_rank_summary_info tmpValue = new player_expert_cup_history_rank_summary_info();
		if (!Internal.Deserialize(reader, tmpValue)) return false;
		SetRankTable(tmpKey, tmpValue);
	}
            return true;
        }
	// key=short value=player_expert_cup_history_rank_summary_info
	private Dictionary<short, player_expert_cup_history_rank_summary_info> rankTable_ = new Dictionary<short, player_expert_cup_history_rank_summary_info>();
	/// <summary>
	/// Live map; edits through it change what Size and Serialize see.
	/// </summary>
	public Dictionary<short, player_expert_cup_history_rank_summary_info> GetRankTable() {
		return rankTable_;
	}
	public bool GetRankTable(short key, out player_expert_cup_history_rank_summary_info value) {
		return rankTable_.TryGetValue(key, out value);
	}
	public void SetRankTable(short key, player_expert_cup_history_rank_summary_info value) {
		rankTable_[key] = value;
	}
    }
}
