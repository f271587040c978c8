/*
 * Defines binary-serializable records for player cup data. Some types are flat tables that map
 * Int16 keys to Int32 values, and one of them also maps keys to strings. The others are table
 * types that map Int16 keys to nested records. Every type follows one pattern: Serialize writes a
 * UInt32 entry count per dictionary followed by its key/value pairs through Internal helpers,
 * Deserialize reads that layout back through the setters, and Size totals the bytes of the same
 * layout. The copy constructor, Clone and CopyFrom all end in MergeFrom, which overwrites the
 * target entry by entry.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
    public class player_cup_class_rank_table_info: IObjectBase
    {
        public player_cup_class_rank_table_info() {}
        /// <summary>
        /// Fills the new, empty table through MergeFrom, so it ends with exactly the keys of from;
        /// the values are passed to SetRankTable as they come out of from's dictionary, without any
        /// new value objects being built.
        /// </summary>
        public player_cup_class_rank_table_info(player_cup_class_rank_table_info from) { MergeFrom(from); }


        /// <summary>
        /// Created once, when the class is first used, and returned by both StaticTypeInfo and
        /// RuntimeTypeInfo, so every instance reports this same type identity.
        /// </summary>
        static TypeInfo player_cup_class_rank_table_infoTypeInfo_ = new TypeInfo(229211359U, 1, "tellalix.protocol.player_cup_class_rank_table_info");
        public static TypeInfo StaticTypeInfo(){ return player_cup_class_rank_table_infoTypeInfo_; }
        public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
        /// <summary>
        /// NewInstance gives an empty object of this type, while Clone goes through the copy
        /// constructor and so carries every entry of this one.
        /// </summary>
        public IObjectBase NewInstance() { return new player_cup_class_rank_table_info(); }
        public IObjectBase Clone() { return new player_cup_class_rank_table_info(this); }

        public void Clear(){ rankTable_.Clear(); }
        /// <summary>
        /// Always true: there are no required fields, so an empty table is a complete, valid
        /// object.
        /// </summary>
        public bool Initialized() { return true; }
        /// <summary>
        /// Mirrors the layout Serialize writes: 4 bytes for the UInt32 count, 2 per Int16 key, then
        /// whatever Internal.Size reports for each nested value. For example, two entries whose
        /// values report 10 bytes each give 4 + 4 + 10 + 10 = 28. Any change to the Serialize
        /// layout must be matched here.
        /// </summary>
        public int Size()
        {
            int size = 0;

            size += 4;
            size += 2 * this.rankTable_.Count;
            foreach(KeyValuePair<Int16, player_cup_class_rank_info> item in this.rankTable_)
            {
                size += Internal.Size(item.Value);
            }
            return size;
        }
        /// <summary>
        /// The cast uses as, so an argument of another type arrives as null; the typed overload
        /// then clears this table and throws NullReferenceException when it reads from's table.
        /// </summary>
        public void CopyFrom(IObjectBase from) { CopyFrom(from as player_cup_class_rank_table_info); }
        /// <summary>
        /// Replaces rather than merges: keys held only here are dropped. The self check matters
        /// because Clear would otherwise empty the source before MergeFrom reads it, leaving
        /// nothing.
        /// </summary>
        public void CopyFrom(player_cup_class_rank_table_info from)
        { 
            if(object.ReferenceEquals(from, this)) return;
            Clear(); 
            MergeFrom(from); 
        }
        public void MergeFrom(IObjectBase from) { MergeFrom(from as player_cup_class_rank_table_info); }
        /// <summary>
        /// Overlays from onto this table. Keys present in both take from's value, and keys held
        /// only here stay. For example, {1:A, 2:B} merged with {2:C, 3:D} gives {1:A, 2:C, 3:D}.
        /// Merging into itself would only rewrite the same entries, so that case returns at once.
        /// </summary>
        public void MergeFrom(player_cup_class_rank_table_info from)
        { 
            if(object.ReferenceEquals(from, this)) return;


            foreach(KeyValuePair<Int16, player_cup_class_rank_info> item in from.GetRankTable())
            {
                SetRankTable(item.Key, item.Value);
            }

        }
        /// <summary>
        /// Writes the count, then each key followed by its nested value, in dictionary enumeration
        /// order; that order carries no meaning because entries are keyed. The first false from an
        /// Internal call ends the write and returns false, and the stream may already hold part of
        /// the record. The writer is never disposed, so this method leaves the caller's stream
        /// open.
        /// </summary>
        public bool Serialize(System.IO.Stream stream)
        {
            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
            // The count goes on the wire as unsigned 32-bit, which is the 4 bytes that Size
            // budgets for it.
            UInt32 __rankTable_count = (UInt32)this.rankTable_.Count;
            if(!Internal.Serialize(writer, __rankTable_count)) return false;
            foreach(KeyValuePair<Int16, player_cup_class_rank_info> item in this.rankTable_)
            {
                Int16 key = item.Key;
                if(!Internal.Serialize(writer, key)) return false;
                player_cup_class_rank_info value = item.Value;
                if(!Internal.Serialize(writer, value)) return false;
            }

            return true;
        }
        /// <summary>
        /// Adds entries on top of what the table already holds, because nothing clears it first;
        /// call Clear beforehand to get only the stream's contents. A key repeated in the stream
        /// keeps its last value. On failure this returns false at once, and entries read before
        /// that point stay in the table.
        /// </summary>
        public bool Deserialize(System.IO.Stream stream)
        {
            System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
            UInt32 __rankTable_count = 0;
            if(!Internal.Deserialize(reader, out __rankTable_count)) return false;
            // The count comes straight from the stream, so the loop runs as many times as the data
            // claims and ends early only when a read fails.
            for (uint i =0; i<__rankTable_count; i++)
            {
                Int16 key;
                if(!Internal.Deserialize(reader, out key)) return false;
                // Each entry gets its own fresh value object, which Internal.Deserialize fills
                // from the stream.
                player_cup_class_rank_info value = new player_cup_class_rank_info();
                if(!Internal.Deserialize(reader, value)) return false;
                SetRankTable(key, value);
            }

            return true;
        }

        // items of 'rankTable'
        private Dictionary<Int16, player_cup_class_rank_info> rankTable_ = new Dictionary<Int16, player_cup_class_rank_info>();
        /// <summary>
        /// Returns the live dictionary, not a copy. Adding or removing through it changes this
        /// object, and MergeFrom reads other instances through this accessor.
        /// </summary>
        public Dictionary<Int16, player_cup_class_rank_info> GetRankTable(){return rankTable_;}
        /// <summary>
        /// Returns false for a missing key and leaves value at its default, so absence can be told
        /// apart from any stored value.
        /// </summary>
        public bool GetRankTable(Int16 key, out player_cup_class_rank_info value){ return rankTable_.TryGetValue(key, out value); }
        /// <summary>
        /// Adds or overwrites by key and stores the value exactly as given. Deserialize and
        /// MergeFrom both insert through here.
        /// </summary>
        public void SetRankTable(Int16 key, player_cup_class_rank_info value) { rankTable_[key] = value; }
    }

    public class player_cup_history_rank_summary_info: IObjectBase
    {
        /// <summary>
        /// Constants are taken from prop and typed short, the same type as propTable's Int16 keys,
        /// so they can be passed straight to GetPropTable and SetPropTable.
        /// </summary>
        public static class player_cup_history_rank_summary_info_field
        {
            public const short CL = prop.class_no;
            public const short CN = prop.cup_no;
        }
        public player_cup_history_rank_summary_info() {}
        /// <summary>
        /// Copies all pairs through MergeFrom. Keys and values are value types, so the new object
        /// shares nothing with from.
        /// </summary>
        public player_cup_history_rank_summary_info(player_cup_history_rank_summary_info from) { MergeFrom(from); }


        /// <summary>
        /// One shared TypeInfo serves both StaticTypeInfo and RuntimeTypeInfo for every instance.
        /// </summary>
        static TypeInfo player_cup_history_rank_summary_infoTypeInfo_ = new TypeInfo(35230623U, 1, "tellalix.protocol.player_cup_history_rank_summary_info");
        public static TypeInfo StaticTypeInfo(){ return player_cup_history_rank_summary_infoTypeInfo_; }
        public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
        public IObjectBase NewInstance() { return new player_cup_history_rank_summary_info(); }
        public IObjectBase Clone() { return new player_cup_history_rank_summary_info(this); }

        public void Clear(){ propTable_.Clear(); }
        public bool Initialized() { return true; }
        /// <summary>
        /// Every entry has a fixed width of a 2-byte key plus a 4-byte Int32 value, so the size is
        /// 4 + 6 per entry. Three entries give 4 + 6 + 12 = 22, and an empty table gives 4.
        /// </summary>
        public int Size()
        {
            int size = 0;

            size += 4;
            size += 2 * this.propTable_.Count;
            size += 4 * this.propTable_.Count;
            return size;
        }
        public void CopyFrom(IObjectBase from) { CopyFrom(from as player_cup_history_rank_summary_info); }
        /// <summary>
        /// Clears, then merges. The self check keeps Clear from erasing the source before it is
        /// read.
        /// </summary>
        public void CopyFrom(player_cup_history_rank_summary_info from)
        { 
            if(object.ReferenceEquals(from, this)) return;
            Clear(); 
            MergeFrom(from); 
        }
        public void MergeFrom(IObjectBase from) { MergeFrom(from as player_cup_history_rank_summary_info); }
        /// <summary>
        /// Overlays from's pairs: shared keys take from's Int32 value and other keys are kept. For
        /// example, {5:1} merged with {5:9, 6:2} gives {5:9, 6:2}.
        /// </summary>
        public void MergeFrom(player_cup_history_rank_summary_info from)
        { 
            if(object.ReferenceEquals(from, this)) return;


            foreach(KeyValuePair<Int16, Int32> item in from.GetPropTable())
            {
                SetPropTable(item.Key, item.Value);
            }

        }
        /// <summary>
        /// Pairs are written as key then Int32 value, in the same order Deserialize reads them and
        /// in the widths Size counts.
        /// </summary>
        public bool Serialize(System.IO.Stream stream)
        {
            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
            UInt32 __propTable_count = (UInt32)this.propTable_.Count;
            if(!Internal.Serialize(writer, __propTable_count)) return false;
            foreach(KeyValuePair<Int16, Int32> item in this.propTable_)
            {
                Int16 key = item.Key;
                if(!Internal.Serialize(writer, key)) return false;
                Int32 value = item.Value;
                if(!Internal.Serialize(writer, value)) return false;
            }

            return true;
        }
        /// <summary>
        /// Merges the stream's pairs into whatever is already present instead of replacing it. It
        /// returns false at the first failed read, keeping the pairs read before that.
        /// </summary>
        public bool Deserialize(System.IO.Stream stream)
        {
            System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
            UInt32 __propTable_count = 0;
            if(!Internal.Deserialize(reader, out __propTable_count)) return false;
            for (uint i =0; i<__propTable_count; i++)
            {
                Int16 key;
                if(!Internal.Deserialize(reader, out key)) return false;
                Int32 value;
                if(!Internal.Deserialize(reader, out value)) return false;
                SetPropTable(key, value);
            }

            return true;
        }

        // items of 'propTable'
        private Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();
        /// <summary>
        /// Exposes the live dictionary, so edits made through it change this object directly.
        /// </summary>
        public Dictionary<Int16, Int32> GetPropTable(){return propTable_;}
        public bool GetPropTable(Int16 key, out Int32 value){ return propTable_.TryGetValue(key, out value); }
        /// <summary>
        /// Returns 0 for a missing key, which looks the same as a stored 0; use the bool overload
        /// when the difference matters.
        /// </summary>
        public Int32 GetPropTable(Int16 key){Int32 value = 0; propTable_.TryGetValue(key, out value); return value;}
        public void SetPropTable(Int16 key, Int32 value) { propTable_[key] = value; }
    }

    public class player_cup_history_rank_summary_table_info: IObjectBase
    {
        public player_cup_history_rank_summary_table_info() {}
        /// <summary>
        /// Values are handed to SetRankTable as the same summary objects that from holds. A later
        /// change to a nested summary's propTable therefore shows in both the copy and the source.
        /// </summary>
        public player_cup_history_rank_summary_table_info(player_cup_history_rank_summary_table_info from) { MergeFrom(from); }


        static TypeInfo player_cup_history_rank_summary_table_infoTypeInfo_ = new TypeInfo(13579311U, 1, "tellalix.protocol.player_cup_history_rank_summary_table_info");
        public static TypeInfo StaticTypeInfo(){ return player_cup_history_rank_summary_table_infoTypeInfo_; }
        public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
        public IObjectBase NewInstance() { return new player_cup_history_rank_summary_table_info(); }
        public IObjectBase Clone() { return new player_cup_history_rank_summary_table_info(this); }

        public void Clear(){ rankTable_.Clear(); }
        public bool Initialized() { return true; }
        /// <summary>
        /// Counts the 4-byte table count and 2 bytes per key, then adds Internal.Size of each
        /// nested summary. Each nested summary carries its own 4-byte count inside, apart from this
        /// outer one.
        /// </summary>
        public int Size()
        {
            int size = 0;

            size += 4;
            size += 2 * this.rankTable_.Count;
            foreach(KeyValuePair<Int16, player_cup_history_rank_summary_info> item in this.rankTable_)
            {
                size += Internal.Size(item.Value);
            }
            return size;
        }
        public void CopyFrom(IObjectBase from) { CopyFrom(from as player_cup_history_rank_summary_table_info); }
        /// <summary>
        /// CopyFrom(null) throws only after Clear has run, so this table is already empty at that
        /// point.
        /// </summary>
        public void CopyFrom(player_cup_history_rank_summary_table_info from)
        { 
            if(object.ReferenceEquals(from, this)) return;
            Clear(); 
            MergeFrom(from); 
        }
        public void MergeFrom(IObjectBase from) { MergeFrom(from as player_cup_history_rank_summary_table_info); }
        /// <summary>
        /// Shared keys end up pointing at from's summary object, and keys present only here keep
        /// their own.
        /// </summary>
        public void MergeFrom(player_cup_history_rank_summary_table_info from)
        { 
            if(object.ReferenceEquals(from, this)) return;


            foreach(KeyValuePair<Int16, player_cup_history_rank_summary_info> item in from.GetRankTable())
            {
                SetRankTable(item.Key, item.Value);
            }

        }
        /// <summary>
        /// Each nested summary is written whole, through Internal.Serialize, directly after its
        /// key.
        /// </summary>
        public bool Serialize(System.IO.Stream stream)
        {
            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
            UInt32 __rankTable_count = (UInt32)this.rankTable_.Count;
            if(!Internal.Serialize(writer, __rankTable_count)) return false;
            foreach(KeyValuePair<Int16, player_cup_history_rank_summary_info> item in this.rankTable_)
            {
                Int16 key = item.Key;
                if(!Internal.Serialize(writer, key)) return false;
                player_cup_history_rank_summary_info value = item.Value;
                if(!Internal.Serialize(writer, value)) return false;
            }

            return true;
        }
        /// <summary>
        /// Repeats the outer count loop and builds one new summary per entry, filled through
        /// Internal.Deserialize. A failure inside a nested summary makes this return false too.
        /// </summary>
        public bool Deserialize(System.IO.Stream stream)
        {
            System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
            UInt32 __rankTable_count = 0;
            if(!Internal.Deserialize(reader, out __rankTable_count)) return false;
            for (uint i =0; i<__rankTable_count; i++)
            {
                Int16 key;
                if(!Internal.Deserialize(reader, out key)) return false;
                // A fresh object per entry means no two keys share a summary after reading.
                player_cup_history_rank_summary_info value = new player_cup_history_rank_summary_info();
                if(!Internal.Deserialize(reader, value)) return false;
                SetRankTable(key, value);
            }

            return true;
        }

        // items of 'rankTable'
        private Dictionary<Int16, player_cup_history_rank_summary_info> rankTable_ = new Dictionary<Int16, player_cup_history_rank_summary_info>();
        /// <summary>
        /// Live dictionary; callers who change it change this object.
        /// </summary>
        public Dictionary<Int16, player_cup_history_rank_summary_info> GetRankTable(){return rankTable_;}
        public bool GetRankTable(Int16 key, out player_cup_history_rank_summary_info value){ return rankTable_.TryGetValue(key, out value); }
        /// <summary>
        /// Stores the given reference as is, with no copy made.
        /// </summary>
        public void SetRankTable(Int16 key, player_cup_history_rank_summary_info value) { rankTable_[key] = value; }
    }

    public class player_cup_history_rank_info: IObjectBase
    {
        /// <summary>
        /// Same pair of short constants as in the summary type, usable as Int16 keys into
        /// propTable.
        /// </summary>
        public static class player_cup_history_rank_info_field
        {
            public const short CL = prop.class_no;
            public const short CN = prop.cup_no;
        }
        public player_cup_history_rank_info() {}
        public player_cup_history_rank_info(player_cup_history_rank_info from) { MergeFrom(from); }


        static TypeInfo player_cup_history_rank_infoTypeInfo_ = new TypeInfo(81314975U, 1, "tellalix.protocol.player_cup_history_rank_info");
        public static TypeInfo StaticTypeInfo(){ return player_cup_history_rank_infoTypeInfo_; }
        public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
        public IObjectBase NewInstance() { return new player_cup_history_rank_info(); }
        public IObjectBase Clone() { return new player_cup_history_rank_info(this); }

        /// <summary>
        /// Empties both tables. CopyFrom relies on this, so the properties and the texts are both
        /// replaced.
        /// </summary>
        public void Clear(){ propTable_.Clear();textTable_.Clear(); }
        public bool Initialized() { return true; }
        /// <summary>
        /// Two sections lie back to back, each with its own 4-byte count. The property section
        /// costs 6 per entry. The text section costs 2 per key plus Internal.SizeUnicodeString per
        /// string. Two properties and one text give 4 + 12 + 4 + 2 + the string's size.
        /// </summary>
        public int Size()
        {
            int size = 0;

            size += 4;
            size += 2 * this.propTable_.Count;
            size += 4 * this.propTable_.Count;
            size += 4;
            size += 2 * this.textTable_.Count;
            foreach(KeyValuePair<Int16, string> item in this.textTable_)
            {
                size += Internal.SizeUnicodeString(item.Value);
            }
            return size;
        }
        public void CopyFrom(IObjectBase from) { CopyFrom(from as player_cup_history_rank_info); }
        public void CopyFrom(player_cup_history_rank_info from)
        { 
            if(object.ReferenceEquals(from, this)) return;
            Clear(); 
            MergeFrom(from); 
        }
        public void MergeFrom(IObjectBase from) { MergeFrom(from as player_cup_history_rank_info); }
        /// <summary>
        /// Merges both tables independently: property values copy by value, and strings are
        /// immutable, so sharing them leaves each object unaffected by the other.
        /// </summary>
        public void MergeFrom(player_cup_history_rank_info from)
        { 
            if(object.ReferenceEquals(from, this)) return;


            foreach(KeyValuePair<Int16, Int32> item in from.GetPropTable())
            {
                SetPropTable(item.Key, item.Value);
            }
            foreach(KeyValuePair<Int16, string> item in from.GetTextTable())
            {
                SetTextTable(item.Key, item.Value);
            }

        }
        /// <summary>
        /// The whole property section is written before the text section. Deserialize reads in this
        /// same order, so reordering only one side would misread every later field.
        /// </summary>
        public bool Serialize(System.IO.Stream stream)
        {
            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
            UInt32 __propTable_count = (UInt32)this.propTable_.Count;
            if(!Internal.Serialize(writer, __propTable_count)) return false;
            foreach(KeyValuePair<Int16, Int32> item in this.propTable_)
            {
                Int16 key = item.Key;
                if(!Internal.Serialize(writer, key)) return false;
                Int32 value = item.Value;
                if(!Internal.Serialize(writer, value)) return false;
            }
            UInt32 __textTable_count = (UInt32)this.textTable_.Count;
            if(!Internal.Serialize(writer, __textTable_count)) return false;
            foreach(KeyValuePair<Int16, string> item in this.textTable_)
            {
                Int16 key = item.Key;
                if(!Internal.Serialize(writer, key)) return false;
                string value = item.Value;
                // Strings go through the Unicode string helper, the counterpart of
                // SizeUnicodeString in Size and DeserializeUnicodeString on reading.
                if(!Internal.SerializeUnicodeString(writer, value)) return false;
            }

            return true;
        }
        /// <summary>
        /// Reads the property section fully, then the text section, adding to any existing entries
        /// in both tables. A failure in the text section still leaves the properties already merged
        /// in.
        /// </summary>
        public bool Deserialize(System.IO.Stream stream)
        {
            System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
            UInt32 __propTable_count = 0;
            if(!Internal.Deserialize(reader, out __propTable_count)) return false;
            for (uint i =0; i<__propTable_count; i++)
            {
                Int16 key;
                if(!Internal.Deserialize(reader, out key)) return false;
                Int32 value;
                if(!Internal.Deserialize(reader, out value)) return false;
                SetPropTable(key, value);
            }
            // The second count is read only after every property pair is consumed, matching the
            // position where Serialize wrote it.
            UInt32 __textTable_count = 0;
            if(!Internal.Deserialize(reader, out __textTable_count)) return false;
            for (uint i =0; i<__textTable_count; i++)
            {
                Int16 key;
                if(!Internal.Deserialize(reader, out key)) return false;
                string value;
                if(!Internal.DeserializeUnicodeString(reader, out value)) return false;
                SetTextTable(key, value);
            }

            return true;
        }

        // items of 'propTable'
        private Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();
        public Dictionary<Int16, Int32> GetPropTable(){return propTable_;}
        public bool GetPropTable(Int16 key, out Int32 value){ return propTable_.TryGetValue(key, out value); }
        public Int32 GetPropTable(Int16 key){Int32 value = 0; propTable_.TryGetValue(key, out value); return value;}
        public void SetPropTable(Int16 key, Int32 value) { propTable_[key] = value; }

        // items of 'textTable'
        private Dictionary<Int16, string> textTable_ = new Dictionary<Int16, string>();
        /// <summary>
        /// Live text dictionary; edits made through it change this object.
        /// </summary>
        public Dictionary<Int16, string> GetTextTable(){return textTable_;}
        public bool GetTextTable(Int16 key, out string value){ return textTable_.TryGetValue(key, out value); }
        public string GetTextTable(Int16 key){string value = string.Empty; textTable_.TryGetValue(key, out value); return value;}
        /// <summary>
        /// Overwrites an existing key's text. Deserialize and MergeFrom insert through here.
        /// </summary>
        public void SetTextTable(Int16 key, string value) { textTable_[key] = value; }
    }

    public class player_cup_history_rank_table_info: IObjectBase
    {
        public player_cup_history_rank_table_info() {}
        /// <summary>
        /// Fills the new table through MergeFrom. Values go into SetRankTable as they come out of
        /// from's dictionary, with no new value objects built.
        /// </summary>
        public player_cup_history_rank_table_info(player_cup_history_rank_table_info from) { MergeFrom(from); }


        static TypeInfo player_cup_history_rank_table_infoTypeInfo_ = new TypeInfo(109978415U, 1, "tellalix.protocol.player_cup_history_rank_table_info");
        public static TypeInfo StaticTypeInfo(){ return player_cup_history_rank_table_infoTypeInfo_; }
        public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
        public IObjectBase NewInstance() { return new player_cup_history_rank_table_info(); }
        public IObjectBase Clone() { return new player_cup_history_rank_table_info(this); }

        public void Clear(){ rankTable_.Clear(); }
        public bool Initialized() { return true; }
        /// <summary>
        /// Each entry costs 2 bytes for its key plus whatever Internal.Size reports for its nested
        /// value, on top of the 4-byte count. An empty table therefore comes to 4.
        /// </summary>
        public int Size()
        {
            int size = 0;

            size += 4;
            size += 2 * this.rankTable_.Count;
            foreach(KeyValuePair<Int16, player_cup_class_rank_info> item in this.rankTable_)
            {
                size += Internal.Size(item.Value);
            }
            return size;
        }
        public void CopyFrom(IObjectBase from) { CopyFrom(from as player_cup_history_rank_table_info); }
        /// <summary>
        /// Clear runs before MergeFrom, so a null argument leaves this table emptied when the
        /// exception is thrown.
        /// </summary>
        public void CopyFrom(player_cup_history_rank_table_info from)
        { 
            if(object.ReferenceEquals(from, this)) return;
            Clear(); 
            MergeFrom(from); 
        }
        public void MergeFrom(IObjectBase from) { MergeFrom(from as player_cup_history_rank_table_info); }
        /// <summary>
        /// Overlays from: shared keys take from's value and others are kept. Nothing happens when
        /// from is this object.
        /// </summary>
        public void MergeFrom(player_cup_history_rank_table_info from)
        { 
            if(object.ReferenceEquals(from, this)) return;


            foreach(KeyValuePair<Int16, player_cup_class_rank_info> item in from.GetRankTable())
            {
                SetRankTable(item.Key, item.Value);
            }

        }
        /// <summary>
        /// Writes the count, then a key and a nested value per entry. It returns false as soon as
        /// any write reports failure.
        /// </summary>
        public bool Serialize(System.IO.Stream stream)
        {
            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
            UInt32 __rankTable_count = (UInt32)this.rankTable_.Count;
            if(!Internal.Serialize(writer, __rankTable_count)) return false;
            foreach(KeyValuePair<Int16, player_cup_class_rank_info> item in this.rankTable_)
            {
                Int16 key = item.Key;
                if(!Internal.Serialize(writer, key)) return false;
                player_cup_class_rank_info value = item.Value;
                if(!Internal.Serialize(writer, value)) return false;
            }

            return true;
        }
        /// <summary>
        /// Results accumulate on top of existing entries. A key that appears twice in the stream
        /// keeps the later value.
        /// </summary>
        public bool Deserialize(System.IO.Stream stream)
        {
            System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
            UInt32 __rankTable_count = 0;
            if(!Internal.Deserialize(reader, out __rankTable_count)) return false;
            for (uint i =0; i<__rankTable_count; i++)
            {
                Int16 key;
                if(!Internal.Deserialize(reader, out key)) return false;
                // New value per entry, filled by Internal.Deserialize before it is stored.
                player_cup_class_rank_info value = new player_cup_class_rank_info();
                if(!Internal.Deserialize(reader, value)) return false;
                SetRankTable(key, value);
            }

            return true;
        }

        // items of 'rankTable'
        private Dictionary<Int16, player_cup_class_rank_info> rankTable_ = new Dictionary<Int16, player_cup_class_rank_info>();
        /// <summary>
        /// Live dictionary; changes made through it reach this object and any later Serialize.
        /// </summary>
        public Dictionary<Int16, player_cup_class_rank_info> GetRankTable(){return rankTable_;}
        public bool GetRankTable(Int16 key, out player_cup_class_rank_info value){ return rankTable_.TryGetValue(key, out value); }
        public void SetRankTable(Int16 key, player_cup_class_rank_info value) { rankTable_[key] = value; }
    }

    public class player_cup_reward_info: IObjectBase
    {
        public player_cup_reward_info() {}
        /// <summary>
        /// Copies the Int32 properties by value, so the new object is independent of from.
        /// </summary>
        public player_cup_reward_info(player_cup_reward_info from) { MergeFrom(from); }


        static TypeInfo player_cup_reward_infoTypeInfo_ = new TypeInfo(167914447U, 1, "tellalix.protocol.player_cup_reward_info");
        public static TypeInfo StaticTypeInfo(){ return player_cup_reward_infoTypeInfo_; }
        public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
        public IObjectBase NewInstance() { return new player_cup_reward_info(); }
        public IObjectBase Clone() { return new player_cup_reward_info(this); }

        public void Clear(){ propTable_.Clear(); }
        public bool Initialized() { return true; }
        /// <summary>
        /// Fixed 6 bytes per property plus the 4-byte count: an empty table gives 4 and five
        /// entries give 4 + 10 + 20 = 34.
        /// </summary>
        public int Size()
        {
            int size = 0;

            size += 4;
            size += 2 * this.propTable_.Count;
            size += 4 * this.propTable_.Count;
            return size;
        }
        public void CopyFrom(IObjectBase from) { CopyFrom(from as player_cup_reward_info); }
        public void CopyFrom(player_cup_reward_info from)
        { 
            if(object.ReferenceEquals(from, this)) return;
            Clear(); 
            MergeFrom(from); 
        }
        public void MergeFrom(IObjectBase from) { MergeFrom(from as player_cup_reward_info); }
        /// <summary>
        /// Shared keys take from's value, while keys held only here survive the merge.
        /// </summary>
        public void MergeFrom(player_cup_reward_info from)
        { 
            if(object.ReferenceEquals(from, this)) return;


            foreach(KeyValuePair<Int16, Int32> item in from.GetPropTable())
            {
                SetPropTable(item.Key, item.Value);
            }

        }
        /// <summary>
        /// Count first, then key and Int32 value per pair, matching the widths counted in Size.
        /// </summary>
        public bool Serialize(System.IO.Stream stream)
        {
            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
            UInt32 __propTable_count = (UInt32)this.propTable_.Count;
            if(!Internal.Serialize(writer, __propTable_count)) return false;
            foreach(KeyValuePair<Int16, Int32> item in this.propTable_)
            {
                Int16 key = item.Key;
                if(!Internal.Serialize(writer, key)) return false;
                Int32 value = item.Value;
                if(!Internal.Serialize(writer, value)) return false;
            }

            return true;
        }
        /// <summary>
        /// Merges into current contents rather than replacing them. The first failed read returns
        /// false and keeps earlier pairs.
        /// </summary>
        public bool Deserialize(System.IO.Stream stream)
        {
            System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
            UInt32 __propTable_count = 0;
            if(!Internal.Deserialize(reader, out __propTable_count)) return false;
            for (uint i =0; i<__propTable_count; i++)
            {
                Int16 key;
                if(!Internal.Deserialize(reader, out key)) return false;
                Int32 value;
                if(!Internal.Deserialize(reader, out value)) return false;
                SetPropTable(key, value);
            }

            return true;
        }

        // items of 'propTable'
        private Dictionary<Int16, Int32> propTable_ = new Dictionary<Int16, Int32>();
        public Dictionary<Int16, Int32> GetPropTable(){return propTable_;}
        public bool GetPropTable(Int16 key, out Int32 value){ return propTable_.TryGetValue(key, out value); }
        /// <summary>
        /// A missing key yields 0, which cannot be told apart from a stored 0 without the bool
        /// overload.
        /// </summary>
        public Int32 GetPropTable(Int16 key){Int32 value = 0; propTable_.TryGetValue(key, out value); return value;}
        public void SetPropTable(Int16 key, Int32 value) { propTable_[key] = value; }
    }

    public class player_cup_reward_table_info: IObjectBase
    {
        public player_cup_reward_table_info() {}
        /// <summary>
        /// The copy holds the same reward objects as from, so editing a nested reward's propTable
        /// through the clone also edits the source.
        /// </summary>
        public player_cup_reward_table_info(player_cup_reward_table_info from) { MergeFrom(from); }


        static TypeInfo player_cup_reward_table_infoTypeInfo_ = new TypeInfo(146066527U, 1, "tellalix.protocol.player_cup_reward_table_info");
        public static TypeInfo StaticTypeInfo(){ return player_cup_reward_table_infoTypeInfo_; }
        public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
        public IObjectBase NewInstance() { return new player_cup_reward_table_info(); }
        public IObjectBase Clone() { return new player_cup_reward_table_info(this); }

        public void Clear(){ rewardTable_.Clear(); }
        public bool Initialized() { return true; }
        /// <summary>
        /// Adds Internal.Size of every nested reward to the 4-byte count and the 2 bytes per key.
        /// Each nested reward adds its own inner count as well.
        /// </summary>
        public int Size()
        {
            int size = 0;

            size += 4;
            size += 2 * this.rewardTable_.Count;
            foreach(KeyValuePair<Int16, player_cup_reward_info> item in this.rewardTable_)
            {
                size += Internal.Size(item.Value);
            }
            return size;
        }
        public void CopyFrom(IObjectBase from) { CopyFrom(from as player_cup_reward_table_info); }
        /// <summary>
        /// Replaces the whole reward table. The self check keeps Clear from wiping the source
        /// first.
        /// </summary>
        public void CopyFrom(player_cup_reward_table_info from)
        { 
            if(object.ReferenceEquals(from, this)) return;
            Clear(); 
            MergeFrom(from); 
        }
        public void MergeFrom(IObjectBase from) { MergeFrom(from as player_cup_reward_table_info); }
        /// <summary>
        /// From's reward object wins for shared keys, and rewards held only here are kept.
        /// </summary>
        public void MergeFrom(player_cup_reward_table_info from)
        { 
            if(object.ReferenceEquals(from, this)) return;


            foreach(KeyValuePair<Int16, player_cup_reward_info> item in from.GetRewardTable())
            {
                SetRewardTable(item.Key, item.Value);
            }

        }
        /// <summary>
        /// Each nested reward is written in full right after its key, so Deserialize can read the
        /// two in turn.
        /// </summary>
        public bool Serialize(System.IO.Stream stream)
        {
            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
            UInt32 __rewardTable_count = (UInt32)this.rewardTable_.Count;
            if(!Internal.Serialize(writer, __rewardTable_count)) return false;
            foreach(KeyValuePair<Int16, player_cup_reward_info> item in this.rewardTable_)
            {
                Int16 key = item.Key;
                if(!Internal.Serialize(writer, key)) return false;
                player_cup_reward_info value = item.Value;
                if(!Internal.Serialize(writer, value)) return false;
            }

            return true;
        }
        /// <summary>
        /// Builds a new reward per entry and adds it to existing contents. It returns false at the
        /// first failure and keeps rewards read before it.
        /// </summary>
        public bool Deserialize(System.IO.Stream stream)
        {
            System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
            UInt32 __rewardTable_count = 0;
            if(!Internal.Deserialize(reader, out __rewardTable_count)) return false;
            for (uint i =0; i<__rewardTable_count; i++)
            {
                Int16 key;
                if(!Internal.Deserialize(reader, out key)) return false;
                // Fresh per entry, so rewards read from the stream never share an object.
                player_cup_reward_info value = new player_cup_reward_info();
                if(!Internal.Deserialize(reader, value)) return false;
                SetRewardTable(key, value);
            }

            return true;
        }

        // items of 'rewardTable'
        private Dictionary<Int16, player_cup_reward_info> rewardTable_ = new Dictionary<Int16, player_cup_reward_info>();
        /// <summary>
        /// Live dictionary, not a copy; MergeFrom on another table reads this one through here.
        /// </summary>
        public Dictionary<Int16, player_cup_reward_info> GetRewardTable(){return rewardTable_;}
        public bool GetRewardTable(Int16 key, out player_cup_reward_info value){ return rewardTable_.TryGetValue(key, out value); }
        /// <summary>
        /// Stores the given reward reference without copying; a later change to that object shows
        /// through this table.
        /// </summary>
        public void SetRewardTable(Int16 key, player_cup_reward_info value) { rewardTable_[key] = value; }
    }
}
