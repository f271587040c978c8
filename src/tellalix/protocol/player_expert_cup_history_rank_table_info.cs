/*
 * Holds a short-keyed map of player_expert_cup_class_rank_info values and carries it over a binary
 * stream as an IObjectBase message. The layout is a uint32 count, then for each entry a 2-byte key
 * and the value's own encoding. Size adds those parts up, and Deserialize reads them back in the
 * same order. Its fields and encoding match player_expert_cup_class_rank_table_info, but it has
 * its own TypeInfo instance.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    // player_expert_cup_history_rank_table_info
    public class player_expert_cup_history_rank_table_info : IObjectBase
    {
        public player_expert_cup_history_rank_table_info()
        {
        }

        public player_expert_cup_history_rank_table_info(player_expert_cup_history_rank_table_info from)
        {
            // Values are assigned over as is, without Clone, so the copy refers to the same value
            // objects.
            MergeFrom(from);
        }

	// ---------------------------------------- //

	// short                         uint32         player_expert_cup_class_rank_info

        private static TypeInfo player_expert_cup_history_rank_table_infoTypeInfo_ = new TypeInfo(187510911, 1, "tellalix.protocol.player_expert_cup_history_rank_table_info");

        public static TypeInfo StaticTypeInfo()
        {
            // Shared by all instances and returned by RuntimeTypeInfo as well.
            return player_expert_cup_history_rank_table_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new player_expert_cup_history_rank_table_info();
        }

        public IObjectBase Clone()
        {
            return new player_expert_cup_history_rank_table_info(this);
        }

        public void Clear()
        {
            rankTable_.Clear();
        }

        // Is message initialized?
        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int size = 0;

            // With no entries only the 4-byte count remains; each entry adds 2 bytes for its key
            // and whatever Internal.Size reports for its value.
            size += 4;
            size += 2 * rankTable_.Count;
            foreach (KeyValuePair<short, player_expert_cup_class_rank_info> item in rankTable_)
            {
                size += Internal.Size(item.Value);
            }

            return size;
        }

        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((player_expert_cup_history_rank_table_info)from);
        }

        public void CopyFrom(player_expert_cup_history_rank_table_info from)
        {
            // A self-copy would otherwise Clear the table and then merge nothing back.
            if (object.ReferenceEquals(from, this)) return;
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((player_expert_cup_history_rank_table_info)from);
        }

        public void MergeFrom(player_expert_cup_history_rank_table_info from)
        {
            if (object.ReferenceEquals(from, this)) return;
            
            
		// Adds or replaces entries; keys found only in this table stay.
		foreach (KeyValuePair<short, player_expert_cup_class_rank_info> item in from.GetRankTable()) {
			SetRankTable(item.Key, item.Value);
		}
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);
            
	// The dictionary's enumeration order decides the entry order on the wire; a false from any
	// write ends the method at once.
	uint rankTable_count = (uint)rankTable_.Count;
	if (!Internal.Serialize(writer, rankTable_count)) return false;
	foreach (KeyValuePair<short, player_expert_cup_class_rank_info> item in rankTable_) {
		if (!Internal.Serialize(writer, item.Key)) return false;
		if (!Internal.Serialize(writer, item.Value)) return false;
	}
            return true;
        }

        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            
	uint rankTable_count = 0;
	// Entries are merged into the current contents rather than replacing them; a later duplicate
	// key overwrites an earlier one, and a failure leaves the entries read so far.
	if (!Internal.Deserialize(reader, out rankTable_count)) return false;
	for (uint i = 0; i < rankTable_count; ++i) {
		short tmpKey;
		if (!Internal.Deserialize(reader, out tmpKey)) return false;
		// Each entry gets its own value object to be filled from the stream.
		player_expert_cup_class_rank_info tmpValue = new player_expert_cup_class_rank_info();
		if (!Internal.Deserialize(reader, tmpValue)) return false;
		SetRankTable(tmpKey, tmpValue);
	}
            return true;
        }
	// key=short value=player_expert_cup_class_rank_info
	private Dictionary<short, player_expert_cup_class_rank_info> rankTable_ = new Dictionary<short, player_expert_cup_class_rank_info>();
	/// <summary>
	/// Returns the dictionary itself, so callers can change it directly.
	/// </summary>
	public Dictionary<short, player_expert_cup_class_rank_info> GetRankTable() {
		return rankTable_;
	}
	public bool GetRankTable(short key, out player_expert_cup_class_rank_info value) {
		return rankTable_.TryGetValue(key, out value);
	}
	public void SetRankTable(short key, player_expert_cup_class_rank_info value) {
		rankTable_[key] = value;
	}
    }
}
