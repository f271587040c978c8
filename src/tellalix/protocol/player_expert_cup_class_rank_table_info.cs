/*
 * Holds a map from short keys to player_expert_cup_class_rank_info values and moves it to and from
 * a binary stream as an IObjectBase message. Serialize writes a uint32 entry count and then each
 * key followed by its nested value. Deserialize reads that same layout back, and Size predicts its
 * byte length. CopyFrom clears the table and then merges, while MergeFrom and the copy constructor
 * add or overwrite entries one key at a time.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    // player_expert_cup_class_rank_table_info
    public class player_expert_cup_class_rank_table_info : IObjectBase
    {
        public player_expert_cup_class_rank_table_info()
        {
        }

        public player_expert_cup_class_rank_table_info(player_expert_cup_class_rank_table_info from)
        {
            // The new object starts empty, so the merge yields an entry-for-entry copy; each value
            // is assigned as is, with no Clone call.
            MergeFrom(from);
        }

	// ---------------------------------------- //

	// short                         uint32         player_expert_cup_class_rank_info

        private static TypeInfo player_expert_cup_class_rank_table_infoTypeInfo_ = new TypeInfo(214965551, 1, "tellalix.protocol.player_expert_cup_class_rank_table_info");

        public static TypeInfo StaticTypeInfo()
        {
            // One TypeInfo instance is shared by every object of this class, and RuntimeTypeInfo
            // returns that same instance.
            return player_expert_cup_class_rank_table_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new player_expert_cup_class_rank_table_info();
        }

        public IObjectBase Clone()
        {
            return new player_expert_cup_class_rank_table_info(this);
        }

        public void Clear()
        {
            rankTable_.Clear();
        }

        // Is message initialized?
        public bool Initialized()
        {
            // There are no required fields, so even an empty table reports ready.
            return true;
        }

        public int Size()
        {
            int size = 0;

            // Four bytes for the uint32 count, then two per short key, then the nested size of
            // each value; an empty table is 4 bytes.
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
            CopyFrom((player_expert_cup_class_rank_table_info)from);
        }

        public void CopyFrom(player_expert_cup_class_rank_table_info from)
        {
            // Without this guard, copying onto itself would Clear the table and then merge from
            // the now empty source, losing every entry.
            if (object.ReferenceEquals(from, this)) return;
            // A null source gets past the guard and is cleared here before MergeFrom throws on it.
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((player_expert_cup_class_rank_table_info)from);
        }

        public void MergeFrom(player_expert_cup_class_rank_table_info from)
        {
            if (object.ReferenceEquals(from, this)) return;
            
            
		// Keys already present are overwritten and keys missing from the source are kept, so the
		// result is a union in which the source wins.
		foreach (KeyValuePair<short, player_expert_cup_class_rank_info> item in from.GetRankTable()) {
			SetRankTable(item.Key, item.Value);
		}
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);
            
	// Entries go out in the dictionary's enumeration order, not sorted by key; a false from any
	// write stops at once, leaving the bytes already written in the stream.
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
	// The table is not cleared first, so the entries read here are merged into whatever it already
	// holds; a key repeated in the stream keeps its last value.
	if (!Internal.Deserialize(reader, out rankTable_count)) return false;
	for (uint i = 0; i < rankTable_count; ++i) {
		short tmpKey;
		if (!Internal.Deserialize(reader, out tmpKey)) return false;
		player_expert_cup_class_rank_info tmpValue = new player_expert_cup_class_rank_info();
		// A false return leaves the entries read so far in the table.
		if (!Internal.Deserialize(reader, tmpValue)) return false;
		SetRankTable(tmpKey, tmpValue);
	}
            return true;
        }
	// key=short value=player_expert_cup_class_rank_info
	private Dictionary<short, player_expert_cup_class_rank_info> rankTable_ = new Dictionary<short, player_expert_cup_class_rank_info>();
	/// <summary>
	/// Returns the live dictionary, so changes made through it show up in Size and Serialize.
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
