/*
 * Defines eight message types that each keep a table keyed by short and convert it to and from a
 * byte stream through the SpringCat.NET.Wave IObjectBase contract. Four types map keys to int
 * values; the other four map keys to nested objects, three of them nesting one of the int tables
 * and one nesting game_item_info. Every type writes a uint entry count followed by key/value
 * pairs, reads the same layout back through its Set method, and computes a byte count in Size.
 * Copies go through MergeFrom, which copies int values but stores nested object references as
 * given, so nested objects end up shared between source and copy.
 */
using tellalix.protocol;
using SpringCat.NET.Wave;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace tellalix.protocol {
/// <summary>
/// Holds a flat table of int values keyed by short, and no other state, so this table alone decides
/// what is written, how Size counts and what a copy contains.
/// </summary>
public class game_crew_grade_info : IObjectBase
{
    /// <summary>
    /// Keys are unique, so setting an existing key replaces its value. The order in which this
    /// dictionary enumerates decides the order in which pairs are written.
    /// </summary>
    private Dictionary<short, int> propTable_ = new Dictionary<short, int>();

    public game_crew_grade_info() { }

    /// <summary>
    /// Starts from an empty table, so merging produces an exact copy of the source's pairs. Values
    /// are ints, so later changes to either object never reach the other. A null source throws
    /// NullReferenceException inside MergeFrom.
    /// </summary>
    public game_crew_grade_info(game_crew_grade_info from) {
        MergeFrom(from);
    }


    /// <summary>
    /// Built once per type and shared by every instance; RuntimeTypeInfo hands out this same
    /// object.
    /// </summary>
    private static SpringCat.NET.Wave.TypeInfo game_crew_grade_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(150052591, 1, "tellalix.protocol.game_crew_grade_info");
    public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() {
        return game_crew_grade_infoTypeInfo_;
    }


    /// <summary>
    /// Lets a caller that only holds an IObjectBase get this concrete type's info.
    /// </summary>
    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() {
        return StaticTypeInfo();
    }

    /// <summary>
    /// Gives a fresh empty instance, whereas Clone also copies the entries.
    /// </summary>
    public IObjectBase NewInstance() {
        return new game_crew_grade_info();
    }

    public IObjectBase Clone() {
        return new game_crew_grade_info(this);
    }

    public void Clear() {
        propTable_.Clear();
    }

    /// <summary>
    /// No field is required, so any state, including an empty table, counts as ready.
    /// </summary>
    public bool Initialized() {
        return true;
    }

    /// <summary>
    /// Counts 4 bytes for the entry count plus 2 per short key and 4 per int value, matching the
    /// widths of uint, short and int. With 3 entries: 4 + 2*3 + 4*3 = 22. An empty table gives 4.
    /// </summary>
    public int Size() {
        int length = 0;
        length += 4;  // Dictionary size
        length += 2*propTable_.Count;  // keys
        length += 4*propTable_.Count;  // values
        return length;
    }

    /// <summary>
    /// The cast throws InvalidCastException for any other IObjectBase type. A null reference passes
    /// the cast and reaches the typed overload.
    /// </summary>
    public void CopyFrom(IObjectBase from) {
        CopyFrom((game_crew_grade_info)from);
    }
    /// <summary>
    /// Replaces the contents by clearing first and then merging. A null source gets past the self
    /// check, so the table is cleared before MergeFrom throws.
    /// </summary>
    public void CopyFrom(game_crew_grade_info from) {
        // Without this check, Clear would empty this object before it merged with itself, leaving
        // it empty.
        if ((object)from == (object)this) {
            return;
        }
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from) {
        MergeFrom((game_crew_grade_info)from);
    }
    /// <summary>
    /// Adds or overwrites each of the source's pairs and keeps keys that only this object has.
    /// Example: {1:5, 2:7} merged with {2:9, 3:4} becomes {1:5, 2:9, 3:4}.
    /// </summary>
    public void MergeFrom(game_crew_grade_info from) {
        // Merging with itself could add nothing, so it returns before enumerating the dictionary
        // it would also be writing to.
        if ((object)from == (object)this) {
            return;
        }
        foreach (KeyValuePair<short, int> value in from.GetPropTable()) {
            SetPropTable(value.Key, value.Value);
        }
    }

    /// <summary>
    /// Stops at the first write that Internal.Serialize reports as failed and returns false; any
    /// bytes already written stay in the stream.
    /// </summary>
    public bool Serialize(Stream stream) {
        // The writer is not disposed here, so this method leaves the caller's stream open.
        BinaryWriter writer = new BinaryWriter(stream);
        uint propTableSize = (uint)propTable_.Count;
        if (!Internal.Serialize(writer, propTableSize)) {
            return false;
        }
        // Deserialize stores pairs by key, so the enumeration order used here does not change the
        // decoded table.
        foreach (KeyValuePair<short, int> kvp in propTable_) {
            if (!Internal.Serialize(writer, kvp.Key)) {
                return false;
            }
            if (!Internal.Serialize(writer, kvp.Value)) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Reads the layout Serialize writes, count first, then key before value for each pair. It does
    /// not clear first: existing entries stay unless a read key replaces them, so an object must be
    /// cleared before reuse to get exactly the stream's table. A count of 0 reads nothing more and
    /// returns true.
    /// </summary>
    public bool Deserialize(Stream stream) {
        BinaryReader reader = new BinaryReader(stream);
        uint propTableSize;
        if (!Internal.Deserialize(reader, out propTableSize)) {
            return false;
        }
        // The counter is a uint like the count, so every count value is covered. If a read fails
        // partway, the pairs read so far stay stored and the method returns false.
        for (uint i = 0; i < propTableSize; i++) {
            short key;
            if (!Internal.Deserialize(reader, out key)) {
                return false;
            }
            int value;
            if (!Internal.Deserialize(reader, out value)) {
                return false;
            }
            // If the stream repeats a key, only its last value is kept.
            SetPropTable(key, value);
        }
        return true;
    }


    /// <summary>
    /// Returns the live dictionary, not a copy. Changes made through it alter this object directly,
    /// bypassing SetPropTable.
    /// </summary>
    public Dictionary<short, int> GetPropTable() { return propTable_; }
    /// <summary>
    /// Use this overload when a missing key must be told apart from a stored 0: it returns false on
    /// a miss, and TryGetValue sets value to 0.
    /// </summary>
    public bool GetPropTable(short key, out int value) { return propTable_.TryGetValue(key, out value); }
    /// <summary>
    /// Returns 0 for a missing key, so a missing key and a stored 0 look the same.
    /// </summary>
    public int GetPropTable(short key) {
        int value = 0;
        propTable_.TryGetValue(key, out value);
        return value;
    }
    /// <summary>
    /// Indexer assignment adds a new key or overwrites an existing one; it does not throw on
    /// duplicates.
    /// </summary>
    public void SetPropTable(short key, int value) { propTable_[key] = value; }

}

}
namespace tellalix.protocol {

/// <summary>
/// Maps short keys to whole game_crew_grade_info tables, forming a two-level table whose values are
/// serialized as nested objects.
/// </summary>
public class game_crew_grade_table_info : IObjectBase
{
    /// <summary>
    /// Holds references only. Set and merge store each nested object as given, so the same object
    /// can also be held elsewhere.
    /// </summary>
    private Dictionary<short, game_crew_grade_info> crewGradeTable_ = new Dictionary<short, game_crew_grade_info>();

    public game_crew_grade_table_info() { }

    /// <summary>
    /// The copy has its own top-level dictionary but shares every nested game_crew_grade_info with
    /// the source. A change inside a nested table shows through both objects, while adding or
    /// removing top-level keys stays separate.
    /// </summary>
    public game_crew_grade_table_info(game_crew_grade_table_info from) {
        MergeFrom(from);
    }


    private static SpringCat.NET.Wave.TypeInfo game_crew_grade_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(174537087, 1, "tellalix.protocol.game_crew_grade_table_info");
    public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() {
        return game_crew_grade_table_infoTypeInfo_;
    }


    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance() {
        return new game_crew_grade_table_info();
    }

    public IObjectBase Clone() {
        return new game_crew_grade_table_info(this);
    }

    public void Clear() {
        crewGradeTable_.Clear();
    }

    public bool Initialized() {
        return true;
    }

    /// <summary>
    /// Counts 4 bytes for the count and 2 per key. It then adds what Internal.Size reports for each
    /// nested value instead of a fixed width, since nested tables differ in length.
    /// </summary>
    public int Size() {
        int length = 0;
        length += 4;  // Dictionary size
        length += 2*crewGradeTable_.Count;  // keys
        foreach(KeyValuePair<short, game_crew_grade_info> kvp in crewGradeTable_) {  // values
            length += Internal.Size(kvp.Value);
        }
        return length;
    }

    public void CopyFrom(IObjectBase from) {
        CopyFrom((game_crew_grade_table_info)from);
    }
    /// <summary>
    /// Clearing drops only this object's references; nested objects still held elsewhere keep their
    /// contents.
    /// </summary>
    public void CopyFrom(game_crew_grade_table_info from) {
        if ((object)from == (object)this) {
            return;
        }
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from) {
        MergeFrom((game_crew_grade_table_info)from);
    }
    /// <summary>
    /// A key that already exists has its reference replaced, not merged into. Example: {1:A} merged
    /// with {1:B, 2:C} ends as {1:B, 2:C}, and A's pairs are not combined with B's.
    /// </summary>
    public void MergeFrom(game_crew_grade_table_info from) {
        if ((object)from == (object)this) {
            return;
        }
        foreach (KeyValuePair<short, game_crew_grade_info> value in from.GetCrewGradeTable()) {
            SetCrewGradeTable(value.Key, value.Value);
        }
    }

    /// <summary>
    /// Uses the same count-then-pairs layout as the flat tables, with each nested value written by
    /// Internal.Serialize directly after its key.
    /// </summary>
    public bool Serialize(Stream stream) {
        BinaryWriter writer = new BinaryWriter(stream);
        uint crewGradeTableSize = (uint)crewGradeTable_.Count;
        if (!Internal.Serialize(writer, crewGradeTableSize)) {
            return false;
        }
        foreach (KeyValuePair<short, game_crew_grade_info> kvp in crewGradeTable_) {
            if (!Internal.Serialize(writer, kvp.Key)) {
                return false;
            }
            if (!Internal.Serialize(writer, kvp.Value)) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Like the flat tables, this adds to the existing entries rather than replacing the whole
    /// table, and a read failure leaves earlier entries in place.
    /// </summary>
    public bool Deserialize(Stream stream) {
        BinaryReader reader = new BinaryReader(stream);
        uint crewGradeTableSize;
        if (!Internal.Deserialize(reader, out crewGradeTableSize)) {
            return false;
        }
        for (uint i = 0; i < crewGradeTableSize; i++) {
            short key;
            if (!Internal.Deserialize(reader, out key)) {
                return false;
            }
            // A fresh object per entry, so decoded entries never share a nested table with one
            // another.
            game_crew_grade_info value = new game_crew_grade_info();
            if (!Internal.Deserialize(reader, value)) {
                return false;
            }
            SetCrewGradeTable(key, value);
        }
        return true;
    }


    public Dictionary<short, game_crew_grade_info> GetCrewGradeTable() { return crewGradeTable_; }
    /// <summary>
    /// On a miss this returns false and value is null, the default for a class type.
    /// </summary>
    public bool GetCrewGradeTable(short key, out game_crew_grade_info value) { return crewGradeTable_.TryGetValue(key, out value); }
    /// <summary>
    /// Later changes to the stored object show through this table, because the reference itself is
    /// kept.
    /// </summary>
    public void SetCrewGradeTable(short key, game_crew_grade_info value) { crewGradeTable_[key] = value; }

}

}
namespace tellalix.protocol {

/// <summary>
/// A flat short-to-int table with the same storage, layout and copy rules as game_crew_grade_info;
/// only the type name and its TypeInfo differ.
/// </summary>
public class game_car_gasoline_info : IObjectBase
{
    private Dictionary<short, int> propTable_ = new Dictionary<short, int>();

    public game_car_gasoline_info() { }

    public game_car_gasoline_info(game_car_gasoline_info from) {
        MergeFrom(from);
    }


    private static SpringCat.NET.Wave.TypeInfo game_car_gasoline_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(147651759, 1, "tellalix.protocol.game_car_gasoline_info");
    public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() {
        return game_car_gasoline_infoTypeInfo_;
    }


    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance() {
        return new game_car_gasoline_info();
    }

    public IObjectBase Clone() {
        return new game_car_gasoline_info(this);
    }

    public void Clear() {
        propTable_.Clear();
    }

    public bool Initialized() {
        return true;
    }

    /// <summary>
    /// An empty table gives 4 bytes, and each key adds 6 more, so 10 entries give 4 + 60 = 64.
    /// </summary>
    public int Size() {
        int length = 0;
        length += 4;  // Dictionary size
        length += 2*propTable_.Count;  // keys
        length += 4*propTable_.Count;  // values
        return length;
    }

    public void CopyFrom(IObjectBase from) {
        CopyFrom((game_car_gasoline_info)from);
    }
    public void CopyFrom(game_car_gasoline_info from) {
        if ((object)from == (object)this) {
            return;
        }
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from) {
        MergeFrom((game_car_gasoline_info)from);
    }
    /// <summary>
    /// Values are ints, so merged entries are independent: later SetPropTable calls on either
    /// object do not affect the other.
    /// </summary>
    public void MergeFrom(game_car_gasoline_info from) {
        if ((object)from == (object)this) {
            return;
        }
        foreach (KeyValuePair<short, int> value in from.GetPropTable()) {
            SetPropTable(value.Key, value.Value);
        }
    }

    public bool Serialize(Stream stream) {
        BinaryWriter writer = new BinaryWriter(stream);
        uint propTableSize = (uint)propTable_.Count;
        if (!Internal.Serialize(writer, propTableSize)) {
            return false;
        }
        foreach (KeyValuePair<short, int> kvp in propTable_) {
            if (!Internal.Serialize(writer, kvp.Key)) {
                return false;
            }
            if (!Internal.Serialize(writer, kvp.Value)) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Must read fields in the same order Serialize writes them; if the key and value reads were
    /// swapped, every pair after the count would be decoded shifted.
    /// </summary>
    public bool Deserialize(Stream stream) {
        BinaryReader reader = new BinaryReader(stream);
        uint propTableSize;
        if (!Internal.Deserialize(reader, out propTableSize)) {
            return false;
        }
        for (uint i = 0; i < propTableSize; i++) {
            short key;
            if (!Internal.Deserialize(reader, out key)) {
                return false;
            }
            int value;
            if (!Internal.Deserialize(reader, out value)) {
                return false;
            }
            SetPropTable(key, value);
        }
        return true;
    }


    public Dictionary<short, int> GetPropTable() { return propTable_; }
    public bool GetPropTable(short key, out int value) { return propTable_.TryGetValue(key, out value); }
    /// <summary>
    /// The default of 0 for a missing key comes from TryGetValue, which sets value to default(int)
    /// on a miss.
    /// </summary>
    public int GetPropTable(short key) {
        int value = 0;
        propTable_.TryGetValue(key, out value);
        return value;
    }
    public void SetPropTable(short key, int value) { propTable_[key] = value; }

}

}
namespace tellalix.protocol {

/// <summary>
/// A two-level table of game_car_gasoline_info objects keyed by short, with the same
/// shared-reference copy rules as game_crew_grade_table_info.
/// </summary>
public class game_car_gasoline_table_info : IObjectBase
{
    private Dictionary<short, game_car_gasoline_info> gasolineTable_ = new Dictionary<short, game_car_gasoline_info>();

    public game_car_gasoline_table_info() { }

    public game_car_gasoline_table_info(game_car_gasoline_table_info from) {
        MergeFrom(from);
    }


    private static SpringCat.NET.Wave.TypeInfo game_car_gasoline_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(175790911, 1, "tellalix.protocol.game_car_gasoline_table_info");
    public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() {
        return game_car_gasoline_table_infoTypeInfo_;
    }


    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance() {
        return new game_car_gasoline_table_info();
    }

    public IObjectBase Clone() {
        return new game_car_gasoline_table_info(this);
    }

    public void Clear() {
        gasolineTable_.Clear();
    }

    public bool Initialized() {
        return true;
    }

    /// <summary>
    /// Walks every entry, so the cost grows with the number of nested tables, and each nested
    /// value's size is taken from Internal.Size in turn.
    /// </summary>
    public int Size() {
        int length = 0;
        length += 4;  // Dictionary size
        length += 2*gasolineTable_.Count;  // keys
        foreach(KeyValuePair<short, game_car_gasoline_info> kvp in gasolineTable_) {  // values
            length += Internal.Size(kvp.Value);
        }
        return length;
    }

    public void CopyFrom(IObjectBase from) {
        CopyFrom((game_car_gasoline_table_info)from);
    }
    public void CopyFrom(game_car_gasoline_table_info from) {
        if ((object)from == (object)this) {
            return;
        }
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from) {
        MergeFrom((game_car_gasoline_table_info)from);
    }
    /// <summary>
    /// Stores the source's nested references directly, so after the merge both objects hold the
    /// same game_car_gasoline_info for each merged key.
    /// </summary>
    public void MergeFrom(game_car_gasoline_table_info from) {
        if ((object)from == (object)this) {
            return;
        }
        foreach (KeyValuePair<short, game_car_gasoline_info> value in from.GetGasolineTable()) {
            SetGasolineTable(value.Key, value.Value);
        }
    }

    public bool Serialize(Stream stream) {
        BinaryWriter writer = new BinaryWriter(stream);
        uint gasolineTableSize = (uint)gasolineTable_.Count;
        if (!Internal.Serialize(writer, gasolineTableSize)) {
            return false;
        }
        foreach (KeyValuePair<short, game_car_gasoline_info> kvp in gasolineTable_) {
            if (!Internal.Serialize(writer, kvp.Key)) {
                return false;
            }
            if (!Internal.Serialize(writer, kvp.Value)) {
                return false;
            }
        }
        return true;
    }

    public bool Deserialize(Stream stream) {
        BinaryReader reader = new BinaryReader(stream);
        uint gasolineTableSize;
        if (!Internal.Deserialize(reader, out gasolineTableSize)) {
            return false;
        }
        for (uint i = 0; i < gasolineTableSize; i++) {
            short key;
            if (!Internal.Deserialize(reader, out key)) {
                return false;
            }
            // Internal.Deserialize fills an instance it is given instead of returning one, so the
            // nested object has to exist first.
            game_car_gasoline_info value = new game_car_gasoline_info();
            if (!Internal.Deserialize(reader, value)) {
                return false;
            }
            SetGasolineTable(key, value);
        }
        return true;
    }


    public Dictionary<short, game_car_gasoline_info> GetGasolineTable() { return gasolineTable_; }
    public bool GetGasolineTable(short key, out game_car_gasoline_info value) { return gasolineTable_.TryGetValue(key, out value); }
    public void SetGasolineTable(short key, game_car_gasoline_info value) { gasolineTable_[key] = value; }

}

}
namespace tellalix.protocol {

/// <summary>
/// Another flat short-to-int table. Its code matches game_crew_grade_info apart from the names and
/// the TypeInfo.
/// </summary>
public class game_clan_match_race_info : IObjectBase
{
    private Dictionary<short, int> propTable_ = new Dictionary<short, int>();

    public game_clan_match_race_info() { }

    public game_clan_match_race_info(game_clan_match_race_info from) {
        MergeFrom(from);
    }


    private static SpringCat.NET.Wave.TypeInfo game_clan_match_race_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(212129311, 1, "tellalix.protocol.game_clan_match_race_info");
    public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() {
        return game_clan_match_race_infoTypeInfo_;
    }


    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance() {
        return new game_clan_match_race_info();
    }

    public IObjectBase Clone() {
        return new game_clan_match_race_info(this);
    }

    public void Clear() {
        propTable_.Clear();
    }

    public bool Initialized() {
        return true;
    }

    /// <summary>
    /// Depends only on the entry count, not on the values: {1:0} and {1:1000000} both give 4 + 2 +
    /// 4 = 10.
    /// </summary>
    public int Size() {
        int length = 0;
        length += 4;  // Dictionary size
        length += 2*propTable_.Count;  // keys
        length += 4*propTable_.Count;  // values
        return length;
    }

    public void CopyFrom(IObjectBase from) {
        CopyFrom((game_clan_match_race_info)from);
    }
    /// <summary>
    /// Calling this with the object itself returns at once and leaves the table unchanged.
    /// </summary>
    public void CopyFrom(game_clan_match_race_info from) {
        if ((object)from == (object)this) {
            return;
        }
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from) {
        MergeFrom((game_clan_match_race_info)from);
    }
    public void MergeFrom(game_clan_match_race_info from) {
        if ((object)from == (object)this) {
            return;
        }
        foreach (KeyValuePair<short, int> value in from.GetPropTable()) {
            SetPropTable(value.Key, value.Value);
        }
    }

    /// <summary>
    /// An empty table writes only the count of 0 and returns true.
    /// </summary>
    public bool Serialize(Stream stream) {
        BinaryWriter writer = new BinaryWriter(stream);
        uint propTableSize = (uint)propTable_.Count;
        if (!Internal.Serialize(writer, propTableSize)) {
            return false;
        }
        foreach (KeyValuePair<short, int> kvp in propTable_) {
            if (!Internal.Serialize(writer, kvp.Key)) {
                return false;
            }
            if (!Internal.Serialize(writer, kvp.Value)) {
                return false;
            }
        }
        return true;
    }

    public bool Deserialize(Stream stream) {
        BinaryReader reader = new BinaryReader(stream);
        uint propTableSize;
        if (!Internal.Deserialize(reader, out propTableSize)) {
            return false;
        }
        for (uint i = 0; i < propTableSize; i++) {
            short key;
            if (!Internal.Deserialize(reader, out key)) {
                return false;
            }
            int value;
            if (!Internal.Deserialize(reader, out value)) {
                return false;
            }
            SetPropTable(key, value);
        }
        return true;
    }


    public Dictionary<short, int> GetPropTable() { return propTable_; }
    public bool GetPropTable(short key, out int value) { return propTable_.TryGetValue(key, out value); }
    public int GetPropTable(short key) {
        int value = 0;
        propTable_.TryGetValue(key, out value);
        return value;
    }
    public void SetPropTable(short key, int value) { propTable_[key] = value; }

}

}
namespace tellalix.protocol {

/// <summary>
/// A two-level table keyed by short whose values are game_clan_match_race_info objects.
/// </summary>
public class game_clan_match_race_table_info : IObjectBase
{
    private Dictionary<short, game_clan_match_race_info> raceTable_ = new Dictionary<short, game_clan_match_race_info>();

    public game_clan_match_race_table_info() { }

    public game_clan_match_race_table_info(game_clan_match_race_table_info from) {
        MergeFrom(from);
    }


    private static SpringCat.NET.Wave.TypeInfo game_clan_match_race_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(236089775, 1, "tellalix.protocol.game_clan_match_race_table_info");
    public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() {
        return game_clan_match_race_table_infoTypeInfo_;
    }


    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance() {
        return new game_clan_match_race_table_info();
    }

    /// <summary>
    /// The clone is shallow below the top level: its dictionary is separate, but the nested race
    /// info objects are the same ones.
    /// </summary>
    public IObjectBase Clone() {
        return new game_clan_match_race_table_info(this);
    }

    public void Clear() {
        raceTable_.Clear();
    }

    public bool Initialized() {
        return true;
    }

    public int Size() {
        int length = 0;
        length += 4;  // Dictionary size
        length += 2*raceTable_.Count;  // keys
        foreach(KeyValuePair<short, game_clan_match_race_info> kvp in raceTable_) {  // values
            length += Internal.Size(kvp.Value);
        }
        return length;
    }

    public void CopyFrom(IObjectBase from) {
        CopyFrom((game_clan_match_race_table_info)from);
    }
    public void CopyFrom(game_clan_match_race_table_info from) {
        if ((object)from == (object)this) {
            return;
        }
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from) {
        MergeFrom((game_clan_match_race_table_info)from);
    }
    public void MergeFrom(game_clan_match_race_table_info from) {
        if ((object)from == (object)this) {
            return;
        }
        foreach (KeyValuePair<short, game_clan_match_race_info> value in from.GetRaceTable()) {
            SetRaceTable(value.Key, value.Value);
        }
    }

    /// <summary>
    /// This method writes no length before a nested value, so the reader must decode each nested
    /// object to find where the next key starts.
    /// </summary>
    public bool Serialize(Stream stream) {
        BinaryWriter writer = new BinaryWriter(stream);
        uint raceTableSize = (uint)raceTable_.Count;
        if (!Internal.Serialize(writer, raceTableSize)) {
            return false;
        }
        foreach (KeyValuePair<short, game_clan_match_race_info> kvp in raceTable_) {
            if (!Internal.Serialize(writer, kvp.Key)) {
                return false;
            }
            if (!Internal.Serialize(writer, kvp.Value)) {
                return false;
            }
        }
        return true;
    }

    public bool Deserialize(Stream stream) {
        BinaryReader reader = new BinaryReader(stream);
        uint raceTableSize;
        if (!Internal.Deserialize(reader, out raceTableSize)) {
            return false;
        }
        for (uint i = 0; i < raceTableSize; i++) {
            short key;
            if (!Internal.Deserialize(reader, out key)) {
                return false;
            }
            // Each entry decodes into its own new object, so entries in the result are independent
            // of one another.
            game_clan_match_race_info value = new game_clan_match_race_info();
            if (!Internal.Deserialize(reader, value)) {
                return false;
            }
            SetRaceTable(key, value);
        }
        return true;
    }


    public Dictionary<short, game_clan_match_race_info> GetRaceTable() { return raceTable_; }
    public bool GetRaceTable(short key, out game_clan_match_race_info value) { return raceTable_.TryGetValue(key, out value); }
    public void SetRaceTable(short key, game_clan_match_race_info value) { raceTable_[key] = value; }

}

}
namespace tellalix.protocol {

/// <summary>
/// Maps short keys to game_item_info objects with the same count-then-pairs layout as the other
/// nested tables. Each item's bytes and size come from Internal.Serialize, Internal.Deserialize and
/// Internal.Size.
/// </summary>
public class game_daily_reward_table_info : IObjectBase
{
    /// <summary>
    /// The item objects stored here are shared with any other holder, because set and merge keep
    /// references.
    /// </summary>
    private Dictionary<short, game_item_info> itemTable_ = new Dictionary<short, game_item_info>();

    public game_daily_reward_table_info() { }

    public game_daily_reward_table_info(game_daily_reward_table_info from) {
        MergeFrom(from);
    }


    private static SpringCat.NET.Wave.TypeInfo game_daily_reward_table_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(183061551, 1, "tellalix.protocol.game_daily_reward_table_info");
    public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() {
        return game_daily_reward_table_infoTypeInfo_;
    }


    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance() {
        return new game_daily_reward_table_info();
    }

    public IObjectBase Clone() {
        return new game_daily_reward_table_info(this);
    }

    public void Clear() {
        itemTable_.Clear();
    }

    public bool Initialized() {
        return true;
    }

    public int Size() {
        int length = 0;
        length += 4;  // Dictionary size
        length += 2*itemTable_.Count;  // keys
        foreach(KeyValuePair<short, game_item_info> kvp in itemTable_) {  // values
            length += Internal.Size(kvp.Value);
        }
        return length;
    }

    public void CopyFrom(IObjectBase from) {
        CopyFrom((game_daily_reward_table_info)from);
    }
    public void CopyFrom(game_daily_reward_table_info from) {
        if ((object)from == (object)this) {
            return;
        }
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from) {
        MergeFrom((game_daily_reward_table_info)from);
    }
    public void MergeFrom(game_daily_reward_table_info from) {
        if ((object)from == (object)this) {
            return;
        }
        // Copies item references rather than items, so a cloned reward table and its source point
        // at the same game_item_info for each key.
        foreach (KeyValuePair<short, game_item_info> value in from.GetItemTable()) {
            SetItemTable(value.Key, value.Value);
        }
    }

    public bool Serialize(Stream stream) {
        BinaryWriter writer = new BinaryWriter(stream);
        uint itemTableSize = (uint)itemTable_.Count;
        if (!Internal.Serialize(writer, itemTableSize)) {
            return false;
        }
        foreach (KeyValuePair<short, game_item_info> kvp in itemTable_) {
            if (!Internal.Serialize(writer, kvp.Key)) {
                return false;
            }
            if (!Internal.Serialize(writer, kvp.Value)) {
                return false;
            }
        }
        return true;
    }

    public bool Deserialize(Stream stream) {
        BinaryReader reader = new BinaryReader(stream);
        uint itemTableSize;
        if (!Internal.Deserialize(reader, out itemTableSize)) {
            return false;
        }
        for (uint i = 0; i < itemTableSize; i++) {
            short key;
            if (!Internal.Deserialize(reader, out key)) {
                return false;
            }
            // Requires game_item_info to have a parameterless constructor; each key receives a new
            // item that Internal.Deserialize fills.
            game_item_info value = new game_item_info();
            if (!Internal.Deserialize(reader, value)) {
                return false;
            }
            SetItemTable(key, value);
        }
        return true;
    }


    public Dictionary<short, game_item_info> GetItemTable() { return itemTable_; }
    public bool GetItemTable(short key, out game_item_info value) { return itemTable_.TryGetValue(key, out value); }
    public void SetItemTable(short key, game_item_info value) { itemTable_[key] = value; }

}

}
namespace tellalix.protocol {

/// <summary>
/// A flat short-to-int table built like game_crew_grade_info.
/// </summary>
public class game_daily_mission_info : IObjectBase
{
    private Dictionary<short, int> propTable_ = new Dictionary<short, int>();

    public game_daily_mission_info() { }

    public game_daily_mission_info(game_daily_mission_info from) {
        MergeFrom(from);
    }


    private static SpringCat.NET.Wave.TypeInfo game_daily_mission_infoTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(154108367, 1, "tellalix.protocol.game_daily_mission_info");
    public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() {
        return game_daily_mission_infoTypeInfo_;
    }


    public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance() {
        return new game_daily_mission_info();
    }

    public IObjectBase Clone() {
        return new game_daily_mission_info(this);
    }

    public void Clear() {
        propTable_.Clear();
    }

    public bool Initialized() {
        return true;
    }

    /// <summary>
    /// Grows by 6 per entry on top of the 4-byte count, so the int result would overflow only past
    /// about 357.9 million entries.
    /// </summary>
    public int Size() {
        int length = 0;
        length += 4;  // Dictionary size
        length += 2*propTable_.Count;  // keys
        length += 4*propTable_.Count;  // values
        return length;
    }

    public void CopyFrom(IObjectBase from) {
        CopyFrom((game_daily_mission_info)from);
    }
    public void CopyFrom(game_daily_mission_info from) {
        if ((object)from == (object)this) {
            return;
        }
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from) {
        MergeFrom((game_daily_mission_info)from);
    }
    public void MergeFrom(game_daily_mission_info from) {
        if ((object)from == (object)this) {
            return;
        }
        foreach (KeyValuePair<short, int> value in from.GetPropTable()) {
            SetPropTable(value.Key, value.Value);
        }
    }

    /// <summary>
    /// Casting the int Count to uint leaves any non-negative count unchanged, so the written count
    /// equals the number of pairs that follow.
    /// </summary>
    public bool Serialize(Stream stream) {
        BinaryWriter writer = new BinaryWriter(stream);
        uint propTableSize = (uint)propTable_.Count;
        if (!Internal.Serialize(writer, propTableSize)) {
            return false;
        }
        foreach (KeyValuePair<short, int> kvp in propTable_) {
            if (!Internal.Serialize(writer, kvp.Key)) {
                return false;
            }
            if (!Internal.Serialize(writer, kvp.Value)) {
                return false;
            }
        }
        return true;
    }

    public bool Deserialize(Stream stream) {
        BinaryReader reader = new BinaryReader(stream);
        uint propTableSize;
        if (!Internal.Deserialize(reader, out propTableSize)) {
            return false;
        }
        // A pair whose key is already stored overwrites that entry, so the final entry count can
        // be smaller than the count read.
        for (uint i = 0; i < propTableSize; i++) {
            short key;
            if (!Internal.Deserialize(reader, out key)) {
                return false;
            }
            int value;
            if (!Internal.Deserialize(reader, out value)) {
                return false;
            }
            SetPropTable(key, value);
        }
        return true;
    }


    /// <summary>
    /// Callers that edit this dictionary directly change what the next Serialize writes and what
    /// Size reports.
    /// </summary>
    public Dictionary<short, int> GetPropTable() { return propTable_; }
    public bool GetPropTable(short key, out int value) { return propTable_.TryGetValue(key, out value); }
    public int GetPropTable(short key) {
        int value = 0;
        propTable_.TryGetValue(key, out value);
        return value;
    }
    public void SetPropTable(short key, int value) { propTable_[key] = value; }

}

}
