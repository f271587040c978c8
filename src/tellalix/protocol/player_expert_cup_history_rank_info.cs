/*
 * Keeps two short-keyed maps, one of int32 values and one of strings, and writes them to and reads
 * them from a binary stream as an IObjectBase message. Serialize emits the int map first and then
 * the string map, each as a uint32 count followed by key and value pairs. Deserialize must consume
 * the maps in that same order. Size adds up the bytes those two blocks take. CopyFrom empties both
 * maps before MergeFrom copies entries over, so a merge on its own only adds or replaces keys.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
    // player_expert_cup_history_rank_info
    public class player_expert_cup_history_rank_info : IObjectBase
    {
        public player_expert_cup_history_rank_info()
        {
        }

        public player_expert_cup_history_rank_info(player_expert_cup_history_rank_info from)
        {
            // Merging into a fresh object copies both maps; the strings are shared by reference,
            // and because they are immutable they cannot change under either object.
            MergeFrom(from);
        }

	// ---------------------------------------- //

	// short                         uint32         int32
	// short                         uint32         string

        private static TypeInfo player_expert_cup_history_rank_infoTypeInfo_ = new TypeInfo(163289071, 1, "tellalix.protocol.player_expert_cup_history_rank_info");

        public static TypeInfo StaticTypeInfo()
        {
            // All instances share this one TypeInfo.
            return player_expert_cup_history_rank_infoTypeInfo_;
        }

        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }

        public IObjectBase NewInstance()
        {
            return new player_expert_cup_history_rank_info();
        }

        public IObjectBase Clone()
        {
            return new player_expert_cup_history_rank_info(this);
        }

        public void Clear()
        {
            propTable_.Clear();
            textTable_.Clear();
        }

        // Is message initialized?
        public bool Initialized()
        {
            // Neither map is required, so an empty object is ready too.
            return true;
        }

        public int Size()
        {
            int size = 0;

            // Int map: a 4-byte count plus 6 bytes per entry (2 for the key, 4 for the value);
            // with 3 entries that is 4 + 6 + 12 = 22.
            size += 4;
            size += 2 * propTable_.Count;
            size += 4 * propTable_.Count;
            // String map: another 4-byte count and 2 bytes per key, plus each string's encoded
            // size as Internal.SizeUnicodeString reports it.
            size += 4;
            size += 2 * textTable_.Count;
            foreach (KeyValuePair<short, string> item in textTable_)
            {
                size += Internal.SizeUnicodeString(item.Value);
            }

            return size;
        }

        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((player_expert_cup_history_rank_info)from);
        }

        public void CopyFrom(player_expert_cup_history_rank_info from)
        {
            // Guards the Clear below, which on a self-copy would wipe the very source being read.
            if (object.ReferenceEquals(from, this)) return;
            Clear();
            MergeFrom(from);
        }

        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((player_expert_cup_history_rank_info)from);
        }

        public void MergeFrom(player_expert_cup_history_rank_info from)
        {
            // A self-merge would only write each key back with its own value, so it returns at
            // once.
            if (object.ReferenceEquals(from, this)) return;
            
            
		// Source entries overwrite entries with the same key here; keys found only in this object
		// survive.
		foreach (KeyValuePair<short, int> item in from.GetPropTable()) {
			SetPropTable(item.Key, item.Value);
		}
		foreach (KeyValuePair<short, string> item in from.GetTextTable()) {
			SetTextTable(item.Key, item.Value);
		}
        }

        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);
            
	// A failed write returns false partway through, so the text block may never be written even
	// though the int block was.
	uint propTable_count = (uint)propTable_.Count;
	if (!Internal.Serialize(writer, propTable_count)) return false;
	foreach (KeyValuePair<short, int> item in propTable_) {
		if (!Internal.Serialize(writer, item.Key)) return false;
		if (!Internal.Serialize(writer, item.Value)) return false;
	}
	uint textTable_count = (uint)textTable_.Count;
	if (!Internal.Serialize(writer, textTable_count)) return false;
	// Strings go through the Unicode string helper rather than the generic Serialize, matching
	// DeserializeUnicodeString on the read side.
	foreach (KeyValuePair<short, string> item in textTable_) {
		if (!Internal.Serialize(writer, item.Key)) return false;
		if (!Internal.SerializeUnicodeString(writer, item.Value)) return false;
	}
            return true;
        }

        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            
	uint propTable_count = 0;
	// Entries are added to the existing maps without clearing them, and a key repeated in the
	// stream keeps its last value.
	if (!Internal.Deserialize(reader, out propTable_count)) return false;
	for (uint i = 0; i < propTable_count; ++i) {
		short tmpKey;
		if (!Internal.Deserialize(reader, out tmpKey)) return false;
		int tmpValue;
		if (!Internal.Deserialize(reader, out tmpValue)) return false;
		SetPropTable(tmpKey, tmpValue);
	}
	// The string count is read only after every int entry, mirroring the write order.
	uint textTable_count = 0;
	if (!Internal.Deserialize(reader, out textTable_count)) return false;
	for (uint i = 0; i < textTable_count; ++i) {
		short tmpKey;
		if (!Internal.Deserialize(reader, out tmpKey)) return false;
		string tmpValue;
		if (!Internal.DeserializeUnicodeString(reader, out tmpValue)) return false;
		SetTextTable(tmpKey, tmpValue);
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
	/// Returns 0 for a missing key, which cannot be told apart from a stored 0; use the out
	/// overload when that matters.
	/// </summary>
	public int GetPropTable(short key) {
		int value = 0;
		propTable_.TryGetValue(key, out value);
		return value;
	}
	public void SetPropTable(short key, int value) {
		propTable_[key] = value;
	}
	// key=short, value=string
	private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
	public Dictionary<short, string> GetTextTable() {
		return textTable_;
	}
	public bool GetTextTable(short key, out string value) {
		return textTable_.TryGetValue(key, out value);
	}
	public string GetTextTable(short key) {
		string value = string.Empty;
		// TryGetValue leaves value null on a miss, so it is reset to an empty string; a stored
		// null is still returned as null.
		if (!textTable_.TryGetValue(key, out value)) value = string.Empty;
		return value;
	}
	public void SetTextTable(short key, string value) {
		textTable_[key] = value;
	}
    }
}
