/*
 * Keeps a map from short keys to int32 values and turns it into bytes on a stream and back as an
 * IObjectBase message. Serialize writes a uint32 count and then key and value pairs. Deserialize
 * reads that layout, and Size gives its length from the count alone. Reading, merging and setting
 * all go through SetPropTable, so a key seen twice keeps its latest value.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    // player_expert_cup_reward_info
    public class player_expert_cup_reward_info : IObjectBase
    {
        public player_expert_cup_reward_info()
        {
        }

        public player_expert_cup_reward_info(player_expert_cup_reward_info from)
        {
            // The object starts empty, so the merge yields a full copy of the map.
            MergeFrom(from);
        }

	// ---------------------------------------- //

	// short                         uint32         int32

        private static TypeInfo player_expert_cup_reward_infoTypeInfo_ = new TypeInfo(44120255, 1, "tellalix.protocol.player_expert_cup_reward_info");

        public static TypeInfo StaticTypeInfo()
        {
            return player_expert_cup_reward_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new player_expert_cup_reward_info();
        }

        public IObjectBase Clone()
        {
            return new player_expert_cup_reward_info(this);
        }

        public void Clear()
        {
            propTable_.Clear();
        }

        // Is message initialized?
        public bool Initialized()
        {
            return true;
        }

        public int Size()
        {
            int size = 0;

            // Every entry is 6 bytes, so the total is 4 + 6 × count; five entries come to 34.
            size += 4;
            size += 2 * propTable_.Count;
            size += 4 * propTable_.Count;

            return size;
        }

        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((player_expert_cup_reward_info)from);
        }

        public void CopyFrom(player_expert_cup_reward_info from)
        {
            // Avoids clearing the source when both sides are this object.
            if (object.ReferenceEquals(from, this)) return;
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((player_expert_cup_reward_info)from);
        }

        public void MergeFrom(player_expert_cup_reward_info from)
        {
            if (object.ReferenceEquals(from, this)) return;
            
            
		// Source values win for shared keys; keys found only here are kept.
		foreach (KeyValuePair<short, int> item in from.GetPropTable()) {
			SetPropTable(item.Key, item.Value);
		}
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);
            
	// Partial output stays in the stream when a write returns false.
	uint propTable_count = (uint)propTable_.Count;
	if (!Internal.Serialize(writer, propTable_count)) return false;
	foreach (KeyValuePair<short, int> item in propTable_) {
		if (!Internal.Serialize(writer, item.Key)) return false;
		if (!Internal.Serialize(writer, item.Value)) return false;
	}
            return true;
        }

        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            
	uint propTable_count = 0;
	// The map is not cleared first, so the entries read join existing ones; a failure leaves the
	// entries already read.
	if (!Internal.Deserialize(reader, out propTable_count)) return false;
	for (uint i = 0; i < propTable_count; ++i) {
		short tmpKey;
		if (!Internal.Deserialize(reader, out tmpKey)) return false;
		int tmpValue;
		if (!Internal.Deserialize(reader, out tmpValue)) return false;
		SetPropTable(tmpKey, tmpValue);
	}
            return true;
        }
	// key=short value=int32
	private Dictionary<short, int> propTable_ = new Dictionary<short, int>();
	public Dictionary<short, int> GetPropTable() {
		return propTable_;
	}
	public bool GetPropTable(short key, out int value) {
		return propTable_.TryGetValue(key, out value);
	}
	/// <summary>
	/// 0 is returned both for a missing key and for a stored 0; the out overload tells them apart.
	/// </summary>
	public int GetPropTable(short key) {
		int value = 0;
		propTable_.TryGetValue(key, out value);
		return value;
	}
	public void SetPropTable(short key, int value) {
		propTable_[key] = value;
	}
    }
}
