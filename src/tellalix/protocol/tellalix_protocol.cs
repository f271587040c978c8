/*
 * Defines four message classes that implement SpringCat.NET.Wave.IObjectBase and turn a fixed set
 * of fields into a binary stream and back. Serialize writes each class's fields in one fixed
 * order, Deserialize reads them in that same order, and Size counts the same parts, so these three
 * methods must change together. Nested info objects are passed to the Wave Internal helpers as
 * IObjectBase. Each short-keyed text table goes on the wire as a uint count followed by key and
 * string pairs. Clone and the copy constructor go through MergeFrom, and CopyFrom runs Clear
 * before MergeFrom; both share nested objects by reference and copy text table entries one by one.
 */
namespace tellalix.protocol {
    /// <summary>
    /// Answer message carrying a short result, a nested answer info object, and a short-to-string
    /// text table whose strings are written and read with the UTF8 helpers.
    /// </summary>
    public class gc_ls_player_logout_ans : SpringCat.NET.Wave.IObjectBase {
        /// <summary>
        /// Defaults to 0, the same value Clear sets; Deserialize writes into it directly through an
        /// out argument.
        /// </summary>
        private short result_;
        /// <summary>
        /// Created eagerly so Clear, Size and Serialize can call into it without a null check;
        /// SetAnswerInfo or MergeFrom can replace it with an instance that another message also
        /// holds.
        /// </summary>
        private player_answer_info answerInfo_ = new player_answer_info();
        /// <summary>
        /// Keys are unique, so a repeated key from MergeFrom or Deserialize replaces the earlier
        /// string rather than adding a second entry.
        /// </summary>
        private System.Collections.Generic.Dictionary<short, string> textTable_ = new System.Collections.Generic.Dictionary<short, string>();
        public gc_ls_player_logout_ans()
        {
        }
        /// <summary>
        /// Field initializers have already built a fresh nested object and an empty table before
        /// this body runs; MergeFrom then swaps in the answer info reference from the source and
        /// copies each of its table entries.
        /// </summary>
        public gc_ls_player_logout_ans(gc_ls_player_logout_ans from)
        {
            MergeFrom(from);
        }
        /// <summary>
        /// Built once for the type; the number, the 1 and the full name are passed to TypeInfo as
        /// they stand, and every instance reports this same object.
        /// </summary>
        static SpringCat.NET.Wave.TypeInfo gc_ls_player_logout_ansTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(258216339u, 1, "tellalix.protocol.gc_ls_player_logout_ans");
        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() {
            return gc_ls_player_logout_ansTypeInfo_;
        }
        /// <summary>
        /// Returns the static info, so code holding only an IObjectBase can get the concrete
        /// message type's info.
        /// </summary>
        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() {
            return StaticTypeInfo();
        }
        /// <summary>
        /// Returns a new empty message of this type, unlike Clone, which also carries over the
        /// field values.
        /// </summary>
        public SpringCat.NET.Wave.IObjectBase NewInstance() {
            return new gc_ls_player_logout_ans();
        }
        /// <summary>
        /// Goes through the copy constructor, so the clone gets its own text table but holds the
        /// same answer info object as this message.
        /// </summary>
        public SpringCat.NET.Wave.IObjectBase Clone() {
            return new gc_ls_player_logout_ans(this);
        }
        /// <summary>
        /// Empties the nested object in place rather than replacing it, so if MergeFrom or
        /// SetAnswerInfo made it the same object as another message's, that message sees it emptied
        /// too.
        /// </summary>
        public void Clear() {
            result_ = 0;
            answerInfo_.Clear();
            textTable_.Clear();
        }
        /// <summary>
        /// No field is checked, so this message always reports itself ready.
        /// </summary>
        public bool Initialized() {
            return true;
        }
        /// <summary>
        /// Adds up the bytes Serialize writes, part by part: the result, the nested object, a
        /// 4-byte uint count, 2 bytes per short key, then each value's UTF8 size. For a table with
        /// keys 1 and 2, the table costs 4 + 2 * 2 = 8 bytes plus the two string sizes.
        /// </summary>
        public int Size() {
            int __Size__ = 0;
            __Size__ += SpringCat.NET.Wave.Internal.Size(this.result_);
            __Size__ += SpringCat.NET.Wave.Internal.Size((SpringCat.NET.Wave.IObjectBase)this.answerInfo_);
            __Size__ += 4;
            __Size__ += (2 * this.textTable_.Count);
            foreach (System.Collections.Generic.KeyValuePair<short, string> __Iter__ in this.textTable_) {
                __Size__ += SpringCat.NET.Wave.Internal.SizeUTF8String(__Iter__.Value);
            }
            return __Size__;
        }
        
        /// <summary>
        /// The cast throws InvalidCastException when given a different message type; a null passes
        /// the cast and then fails inside MergeFrom.
        /// </summary>
        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from) {
            CopyFrom((gc_ls_player_logout_ans)from);
        }
        
        /// <summary>
        /// Clear runs first because MergeFrom only adds or overwrites keys; without it, keys
        /// present here but absent from the source would survive. Copying onto itself returns early
        /// so Clear does not wipe the data to be copied.
        /// </summary>
        public void CopyFrom(gc_ls_player_logout_ans from) {
            if (object.ReferenceEquals(from, this)) {
                return;
            }
            Clear();
            MergeFrom(from);
        }
        
        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from) {
            MergeFrom((gc_ls_player_logout_ans)from);
        }
        
        /// <summary>
        /// Overwrites the result and answer info from the source and copies its table entries over
        /// this one's, keeping any local keys the source lacks. A null source throws
        /// NullReferenceException at the first getter; the same-object check stops a merge with
        /// itself.
        /// </summary>
        public void MergeFrom(gc_ls_player_logout_ans from) {
            if (object.ReferenceEquals(from, this)) {
                return;
            }
            SetResult(from.GetResult());
            // The reference itself is stored, so afterwards both messages point at one answer info
            // object.
            SetAnswerInfo(from.GetAnswerInfo());
            // Each entry is set one at a time into this instance's own dictionary, so the two
            // dictionaries remain separate objects.
            foreach (System.Collections.Generic.KeyValuePair<short, string> __Iter__ in from.GetTextTable()) {
                SetTextTable(__Iter__.Key, __Iter__.Value);
            }
        }
        
        /// <summary>
        /// Writes the result, answer info, entry count, then each key and UTF8 value, returning
        /// false at the first helper that reports failure; bytes already written stay in the
        /// stream.
        /// </summary>
        public bool Serialize(System.IO.Stream stream) {
            // The writer is not disposed, which leaves the caller's stream open after return.
            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
            if (!SpringCat.NET.Wave.Internal.Serialize(writer, this.result_)) {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Serialize(writer, (SpringCat.NET.Wave.IObjectBase)this.answerInfo_)) {
                return false;
            }
            // The count goes first so Deserialize knows how many key and value pairs to read back.
            uint __Size__ = (uint)this.textTable_.Count;
            if (!SpringCat.NET.Wave.Internal.Serialize(writer, __Size__)) {
                return false;
            }
            // Pairs are written in dictionary enumeration order; the reader rebuilds the table by
            // key, so their order on the wire does not affect the result.
            foreach (System.Collections.Generic.KeyValuePair<short, string> __Iter__ in this.textTable_) {
                if (!SpringCat.NET.Wave.Internal.Serialize(writer, __Iter__.Key)) {
                    return false;
                }
                if (!SpringCat.NET.Wave.Internal.SerializeUTF8String(writer, __Iter__.Value)) {
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Reads fields back in the order Serialize wrote them, into the existing fields. The table
        /// is not cleared first, so entries that are read are added to any already present, and a
        /// read key replaces a local one; call Clear beforehand to get only the stream's contents.
        /// On false, fields read before the failure keep their new values.
        /// </summary>
        public bool Deserialize(System.IO.Stream stream) {
            System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
            // The out argument writes straight into result_, so this field changes even if a later
            // read fails.
            if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out this.result_)) {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Deserialize(reader, (SpringCat.NET.Wave.IObjectBase)this.answerInfo_)) {
                return false;
            }
            uint textTableCount = 0;
            if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out textTableCount)) {
                return false;
            }
            // The loop runs exactly as many times as the count read from the stream; a count of 0
            // leaves the table untouched.
            for (uint ix = 0; (ix < textTableCount); ++ix) {
                short textTableKey;
                if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out textTableKey)) {
                    return false;
                }
                string textTableValue = null;
                // The value is read with the UTF8 helper to match SerializeUTF8String; reading it
                // with the Unicode helper would misalign every later read.
                if (!SpringCat.NET.Wave.Internal.DeserializeUTF8String(reader, out textTableValue)) {
                    return false;
                }
                SetTextTable(textTableKey, textTableValue);
            }
            return true;
        }
        
        public short GetResult() {
            return this.result_;
        }
        
        public void SetResult(short value) {
            this.result_ = value;
        }
        
        public player_answer_info GetAnswerInfo() {
            return this.answerInfo_;
        }
        
        public void SetAnswerInfo(player_answer_info value) {
            this.answerInfo_ = value;
        }
        
        /// <summary>
        /// Returns the live dictionary, not a copy, so callers that add or remove entries change
        /// this message and what Serialize writes.
        /// </summary>
        public System.Collections.Generic.Dictionary<short, string> GetTextTable() {
            return this.textTable_;
        }
        
        /// <summary>
        /// Returns false and leaves value null when the key is missing, following TryGetValue.
        /// </summary>
        public bool GetTextTable(short key, out string value) {
            return this.textTable_.TryGetValue(key, out value);
        }
        
        /// <summary>
        /// Turns a missing key into string.Empty; the reassignment is needed because TryGetValue
        /// sets value to null on a miss, overriding the initial string.Empty.
        /// </summary>
        public string GetTextTable(short key) {
            string value = string.Empty;
            if (!this.textTable_.TryGetValue(key, out value)) value = string.Empty;
            return value;
        }
        
        /// <summary>
        /// Adds the key or replaces its string through the indexer, so a duplicate key never
        /// throws.
        /// </summary>
        public void SetTextTable(short key, string value) {
            this.textTable_[key] = value;
        }
    }
    /// <summary>
    /// Request message holding only a nested request info object, with no result or text table.
    /// </summary>
    public class gc_ls_player_info_req : SpringCat.NET.Wave.IObjectBase {
        /// <summary>
        /// Created eagerly; as the only field it gets a single helper call each in Size, Serialize
        /// and Deserialize.
        /// </summary>
        private player_request_info requestInfo_ = new player_request_info();
        public gc_ls_player_info_req()
        {
        }
        public gc_ls_player_info_req(gc_ls_player_info_req from)
        {
            MergeFrom(from);
        }
        /// <summary>
        /// Like the other classes, this type passes its own number and full name to TypeInfo.
        /// </summary>
        static SpringCat.NET.Wave.TypeInfo gc_ls_player_info_reqTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(113164593u, 1, "tellalix.protocol.gc_ls_player_info_req");
        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() {
            return gc_ls_player_info_reqTypeInfo_;
        }
        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() {
            return StaticTypeInfo();
        }
        public SpringCat.NET.Wave.IObjectBase NewInstance() {
            return new gc_ls_player_info_req();
        }
        public SpringCat.NET.Wave.IObjectBase Clone() {
            return new gc_ls_player_info_req(this);
        }
        /// <summary>
        /// Only the nested object is emptied, in place, so an object shared through SetRequestInfo
        /// or MergeFrom is emptied for its other holders too.
        /// </summary>
        public void Clear() {
            requestInfo_.Clear();
        }
        public bool Initialized() {
            return true;
        }
        public int Size() {
            int __Size__ = 0;
            __Size__ += SpringCat.NET.Wave.Internal.Size((SpringCat.NET.Wave.IObjectBase)this.requestInfo_);
            return __Size__;
        }
        
        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from) {
            CopyFrom((gc_ls_player_info_req)from);
        }
        
        /// <summary>
        /// With a single field, Clear here only empties the old nested object, since MergeFrom then
        /// replaces the reference with the source's.
        /// </summary>
        public void CopyFrom(gc_ls_player_info_req from) {
            if (object.ReferenceEquals(from, this)) {
                return;
            }
            Clear();
            MergeFrom(from);
        }
        
        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from) {
            MergeFrom((gc_ls_player_info_req)from);
        }
        
        /// <summary>
        /// Stores the source's request info reference, so after this call both messages share one
        /// request info object.
        /// </summary>
        public void MergeFrom(gc_ls_player_info_req from) {
            if (object.ReferenceEquals(from, this)) {
                return;
            }
            SetRequestInfo(from.GetRequestInfo());
        }
        
        /// <summary>
        /// The whole wire form is the nested object's own encoding, so the message takes exactly as
        /// many bytes as Size reports for it.
        /// </summary>
        public bool Serialize(System.IO.Stream stream) {
            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
            if (!SpringCat.NET.Wave.Internal.Serialize(writer, (SpringCat.NET.Wave.IObjectBase)this.requestInfo_)) {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Fills the existing nested object; false means its read failed and the object may hold
        /// partly read data.
        /// </summary>
        public bool Deserialize(System.IO.Stream stream) {
            System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
            if (!SpringCat.NET.Wave.Internal.Deserialize(reader, (SpringCat.NET.Wave.IObjectBase)this.requestInfo_)) {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Returns the held object itself; changes made to it show up in this message's next
        /// Serialize.
        /// </summary>
        public player_request_info GetRequestInfo() {
            return this.requestInfo_;
        }
        
        public void SetRequestInfo(player_request_info value) {
            this.requestInfo_ = value;
        }
    }
    /// <summary>
    /// Answer message for player info: a result, answer info, a text table written with the Unicode
    /// string helpers, and eight further nested sections covering level, money, cars, cards,
    /// stages, current stages, the crew table and the crew set.
    /// </summary>
    public class gc_ls_player_info_ans : SpringCat.NET.Wave.IObjectBase {
        private short result_;
        private player_answer_info answerInfo_ = new player_answer_info();
        /// <summary>
        /// Its strings use the Unicode helpers in Size, Serialize and Deserialize, unlike the UTF8
        /// helpers used by the other two messages with a text table.
        /// </summary>
        private System.Collections.Generic.Dictionary<short, string> textTable_ = new System.Collections.Generic.Dictionary<short, string>();
        /// <summary>
        /// Each section object from here down is created eagerly and handled the same way: cleared
        /// in place by Clear, shared by reference in MergeFrom, and encoded in declaration order.
        /// </summary>
        private player_level_info levelInfo_ = new player_level_info();
        private player_money_info moneyInfo_ = new player_money_info();
        private player_car_table_info carTableInfo_ = new player_car_table_info();
        private player_card_table_info cardTableInfo_ = new player_card_table_info();
        private player_stage_table_info stageTableInfo_ = new player_stage_table_info();
        private player_stage_current_table_info stageCurTableInfo_ = new player_stage_current_table_info();
        private player_crew_table_info crewTableInfo_ = new player_crew_table_info();
        private player_crew_set_info crewSetInfo_ = new player_crew_set_info();
        public gc_ls_player_info_ans()
        {
        }
        /// <summary>
        /// After MergeFrom, the new message shares all nine nested objects with the source and owns
        /// only its copy of the text table entries.
        /// </summary>
        public gc_ls_player_info_ans(gc_ls_player_info_ans from)
        {
            MergeFrom(from);
        }
        static SpringCat.NET.Wave.TypeInfo gc_ls_player_info_ansTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(113180579u, 1, "tellalix.protocol.gc_ls_player_info_ans");
        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() {
            return gc_ls_player_info_ansTypeInfo_;
        }
        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() {
            return StaticTypeInfo();
        }
        public SpringCat.NET.Wave.IObjectBase NewInstance() {
            return new gc_ls_player_info_ans();
        }
        public SpringCat.NET.Wave.IObjectBase Clone() {
            return new gc_ls_player_info_ans(this);
        }
        /// <summary>
        /// Resets the result to 0, empties the table, and clears every nested object in place; when
        /// a merge has shared those objects, other messages holding them see them cleared as well.
        /// </summary>
        public void Clear() {
            result_ = 0;
            answerInfo_.Clear();
            textTable_.Clear();
            levelInfo_.Clear();
            moneyInfo_.Clear();
            carTableInfo_.Clear();
            cardTableInfo_.Clear();
            stageTableInfo_.Clear();
            stageCurTableInfo_.Clear();
            crewTableInfo_.Clear();
            crewSetInfo_.Clear();
        }
        public bool Initialized() {
            return true;
        }
        /// <summary>
        /// Sums the same eleven parts Serialize writes, in the same order; the table part uses
        /// SizeUnicodeString so the total agrees with SerializeUnicodeString. With three entries,
        /// the table's fixed part is 4 + 2 * 3 = 10 bytes before the strings.
        /// </summary>
        public int Size() {
            int __Size__ = 0;
            __Size__ += SpringCat.NET.Wave.Internal.Size(this.result_);
            __Size__ += SpringCat.NET.Wave.Internal.Size((SpringCat.NET.Wave.IObjectBase)this.answerInfo_);
            __Size__ += 4;
            __Size__ += (2 * this.textTable_.Count);
            foreach (System.Collections.Generic.KeyValuePair<short, string> __Iter__ in this.textTable_) {
                __Size__ += SpringCat.NET.Wave.Internal.SizeUnicodeString(__Iter__.Value);
            }
            __Size__ += SpringCat.NET.Wave.Internal.Size((SpringCat.NET.Wave.IObjectBase)this.levelInfo_);
            __Size__ += SpringCat.NET.Wave.Internal.Size((SpringCat.NET.Wave.IObjectBase)this.moneyInfo_);
            __Size__ += SpringCat.NET.Wave.Internal.Size((SpringCat.NET.Wave.IObjectBase)this.carTableInfo_);
            __Size__ += SpringCat.NET.Wave.Internal.Size((SpringCat.NET.Wave.IObjectBase)this.cardTableInfo_);
            __Size__ += SpringCat.NET.Wave.Internal.Size((SpringCat.NET.Wave.IObjectBase)this.stageTableInfo_);
            __Size__ += SpringCat.NET.Wave.Internal.Size((SpringCat.NET.Wave.IObjectBase)this.stageCurTableInfo_);
            __Size__ += SpringCat.NET.Wave.Internal.Size((SpringCat.NET.Wave.IObjectBase)this.crewTableInfo_);
            __Size__ += SpringCat.NET.Wave.Internal.Size((SpringCat.NET.Wave.IObjectBase)this.crewSetInfo_);
            return __Size__;
        }
        
        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from) {
            CopyFrom((gc_ls_player_info_ans)from);
        }
        
        /// <summary>
        /// Clear runs first so table keys missing from the source are dropped; the same-object
        /// check keeps Clear from emptying the very data about to be copied.
        /// </summary>
        public void CopyFrom(gc_ls_player_info_ans from) {
            if (object.ReferenceEquals(from, this)) {
                return;
            }
            Clear();
            MergeFrom(from);
        }
        
        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from) {
            MergeFrom((gc_ls_player_info_ans)from);
        }
        
        /// <summary>
        /// Replaces the result and every nested reference with the source's and merges the table
        /// entries, so local keys the source lacks survive unless CopyFrom has cleared them first.
        /// </summary>
        public void MergeFrom(gc_ls_player_info_ans from) {
            if (object.ReferenceEquals(from, this)) {
                return;
            }
            SetResult(from.GetResult());
            SetAnswerInfo(from.GetAnswerInfo());
            foreach (System.Collections.Generic.KeyValuePair<short, string> __Iter__ in from.GetTextTable()) {
                SetTextTable(__Iter__.Key, __Iter__.Value);
            }
            SetLevelInfo(from.GetLevelInfo());
            SetMoneyInfo(from.GetMoneyInfo());
            SetCarTableInfo(from.GetCarTableInfo());
            SetCardTableInfo(from.GetCardTableInfo());
            SetStageTableInfo(from.GetStageTableInfo());
            SetStageCurTableInfo(from.GetStageCurTableInfo());
            SetCrewTableInfo(from.GetCrewTableInfo());
            SetCrewSetInfo(from.GetCrewSetInfo());
        }
        
        /// <summary>
        /// This write order is the wire format: result, answer info, table count, key and Unicode
        /// string pairs, then the eight sections from level info to crew set. Deserialize reads in
        /// this same order, so reordering or inserting a field must be done there and in Size as
        /// well.
        /// </summary>
        public bool Serialize(System.IO.Stream stream) {
            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
            if (!SpringCat.NET.Wave.Internal.Serialize(writer, this.result_)) {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Serialize(writer, (SpringCat.NET.Wave.IObjectBase)this.answerInfo_)) {
                return false;
            }
            // Written as a uint so the reader's loop bound matches the entry count exactly.
            uint textTableCount = (uint)this.textTable_.Count;
            if (!SpringCat.NET.Wave.Internal.Serialize(writer, textTableCount)) {
                return false;
            }
            foreach (System.Collections.Generic.KeyValuePair<short, string> __Iter__ in this.textTable_) {
                if (!SpringCat.NET.Wave.Internal.Serialize(writer, __Iter__.Key)) {
                    return false;
                }
                // The Unicode encoding here must match DeserializeUnicodeString and
                // SizeUnicodeString in this class.
                if (!SpringCat.NET.Wave.Internal.SerializeUnicodeString(writer, __Iter__.Value)) {
                    return false;
                }
            }
            // The sections follow the table; a failure in any of them returns false with the
            // earlier fields already written to the stream.
            if (!SpringCat.NET.Wave.Internal.Serialize(writer, (SpringCat.NET.Wave.IObjectBase)this.levelInfo_)) {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Serialize(writer, (SpringCat.NET.Wave.IObjectBase)this.moneyInfo_)) {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Serialize(writer, (SpringCat.NET.Wave.IObjectBase)this.carTableInfo_)) {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Serialize(writer, (SpringCat.NET.Wave.IObjectBase)this.cardTableInfo_)) {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Serialize(writer, (SpringCat.NET.Wave.IObjectBase)this.stageTableInfo_)) {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Serialize(writer, (SpringCat.NET.Wave.IObjectBase)this.stageCurTableInfo_)) {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Serialize(writer, (SpringCat.NET.Wave.IObjectBase)this.crewTableInfo_)) {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Serialize(writer, (SpringCat.NET.Wave.IObjectBase)this.crewSetInfo_)) {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Reads into the existing objects in wire order and returns false at the first failed
        /// read, leaving earlier fields updated and later ones as they were. Table entries are
        /// merged into any already present.
        /// </summary>
        public bool Deserialize(System.IO.Stream stream) {
            System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
            if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out this.result_)) {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Deserialize(reader, (SpringCat.NET.Wave.IObjectBase)this.answerInfo_)) {
                return false;
            }
            uint textTableCount = 0;
            if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out textTableCount)) {
                return false;
            }
            // A key read twice from one stream keeps only its last string, since SetTextTable
            // overwrites.
            for (uint ix = 0; (ix < textTableCount); ++ix) {
                short textTableKey;
                if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out textTableKey)) {
                    return false;
                }
                string textTableValue = null;
                if (!SpringCat.NET.Wave.Internal.DeserializeUnicodeString(reader, out textTableValue)) {
                    return false;
                }
                SetTextTable(textTableKey, textTableValue);
            }
            // Each section is filled in place, so a section shared with another message by an
            // earlier merge changes there too.
            if (!SpringCat.NET.Wave.Internal.Deserialize(reader, (SpringCat.NET.Wave.IObjectBase)this.levelInfo_)) {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Deserialize(reader, (SpringCat.NET.Wave.IObjectBase)this.moneyInfo_)) {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Deserialize(reader, (SpringCat.NET.Wave.IObjectBase)this.carTableInfo_)) {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Deserialize(reader, (SpringCat.NET.Wave.IObjectBase)this.cardTableInfo_)) {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Deserialize(reader, (SpringCat.NET.Wave.IObjectBase)this.stageTableInfo_)) {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Deserialize(reader, (SpringCat.NET.Wave.IObjectBase)this.stageCurTableInfo_)) {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Deserialize(reader, (SpringCat.NET.Wave.IObjectBase)this.crewTableInfo_)) {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Deserialize(reader, (SpringCat.NET.Wave.IObjectBase)this.crewSetInfo_)) {
                return false;
            }
            return true;
        }
        
        public short GetResult() {
            return this.result_;
        }
        
        public void SetResult(short value) {
            this.result_ = value;
        }
        
        public player_answer_info GetAnswerInfo() {
            return this.answerInfo_;
        }
        
        public void SetAnswerInfo(player_answer_info value) {
            this.answerInfo_ = value;
        }
        
        /// <summary>
        /// Hands out the dictionary itself; edits through it change what Size counts and what
        /// Serialize writes.
        /// </summary>
        public System.Collections.Generic.Dictionary<short, string> GetTextTable() {
            return this.textTable_;
        }
        
        public bool GetTextTable(short key, out string value) {
            return this.textTable_.TryGetValue(key, out value);
        }
        
        /// <summary>
        /// Falls back to string.Empty on a miss, so callers need no null check for absent keys.
        /// </summary>
        public string GetTextTable(short key) {
            string value = string.Empty;
            if (!this.textTable_.TryGetValue(key, out value)) value = string.Empty;
            return value;
        }
        
        public void SetTextTable(short key, string value) {
            this.textTable_[key] = value;
        }
        
        public player_level_info GetLevelInfo() {
            return this.levelInfo_;
        }
        
        /// <summary>
        /// This setter and the ones after it store the given reference without copying it; a null
        /// stored here would make the next Clear throw NullReferenceException.
        /// </summary>
        public void SetLevelInfo(player_level_info value) {
            this.levelInfo_ = value;
        }
        
        public player_money_info GetMoneyInfo() {
            return this.moneyInfo_;
        }
        
        public void SetMoneyInfo(player_money_info value) {
            this.moneyInfo_ = value;
        }
        
        public player_car_table_info GetCarTableInfo() {
            return this.carTableInfo_;
        }
        
        public void SetCarTableInfo(player_car_table_info value) {
            this.carTableInfo_ = value;
        }
        
        public player_card_table_info GetCardTableInfo() {
            return this.cardTableInfo_;
        }
        
        public void SetCardTableInfo(player_card_table_info value) {
            this.cardTableInfo_ = value;
        }
        
        public player_stage_table_info GetStageTableInfo() {
            return this.stageTableInfo_;
        }
        
        public void SetStageTableInfo(player_stage_table_info value) {
            this.stageTableInfo_ = value;
        }
        
        public player_stage_current_table_info GetStageCurTableInfo() {
            return this.stageCurTableInfo_;
        }
        
        public void SetStageCurTableInfo(player_stage_current_table_info value) {
            this.stageCurTableInfo_ = value;
        }
        
        public player_crew_table_info GetCrewTableInfo() {
            return this.crewTableInfo_;
        }
        
        public void SetCrewTableInfo(player_crew_table_info value) {
            this.crewTableInfo_ = value;
        }
        
        public player_crew_set_info GetCrewSetInfo() {
            return this.crewSetInfo_;
        }
        
        public void SetCrewSetInfo(player_crew_set_info value) {
            this.crewSetInfo_ = value;
        }
    }
    /// <summary>
    /// Request message pairing a nested request info object with a text table encoded through the
    /// UTF8 helpers.
    /// </summary>
    public class gc_ls_player_unregister_req : SpringCat.NET.Wave.IObjectBase {
        private player_request_info requestInfo_ = new player_request_info();
        private System.Collections.Generic.Dictionary<short, string> textTable_ = new System.Collections.Generic.Dictionary<short, string>();
        public gc_ls_player_unregister_req()
        {
        }
        public gc_ls_player_unregister_req(gc_ls_player_unregister_req from)
        {
            MergeFrom(from);
        }
        static SpringCat.NET.Wave.TypeInfo gc_ls_player_unregister_reqTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(220652241u, 1, "tellalix.protocol.gc_ls_player_unregister_req");
        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() {
            return gc_ls_player_unregister_reqTypeInfo_;
        }
        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() {
            return StaticTypeInfo();
        }
        public SpringCat.NET.Wave.IObjectBase NewInstance() {
            return new gc_ls_player_unregister_req();
        }
        public SpringCat.NET.Wave.IObjectBase Clone() {
            return new gc_ls_player_unregister_req(this);
        }
        /// <summary>
        /// Empties both fields in place; the table belongs to this message alone, but the request
        /// info may be shared after a merge.
        /// </summary>
        public void Clear() {
            requestInfo_.Clear();
            textTable_.Clear();
        }
        public bool Initialized() {
            return true;
        }
        /// <summary>
        /// Counts the nested request info, a 4-byte uint count, 2 bytes per short key, and each
        /// value's UTF8 size; an empty table still costs the 4 count bytes.
        /// </summary>
        public int Size() {
            int __Size__ = 0;
            __Size__ += SpringCat.NET.Wave.Internal.Size((SpringCat.NET.Wave.IObjectBase)this.requestInfo_);
            __Size__ += 4;
            __Size__ += (2 * this.textTable_.Count);
            foreach (System.Collections.Generic.KeyValuePair<short, string> __Iter__ in this.textTable_) {
                __Size__ += SpringCat.NET.Wave.Internal.SizeUTF8String(__Iter__.Value);
            }
            return __Size__;
        }
        
        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from) {
            CopyFrom((gc_ls_player_unregister_req)from);
        }
        
        /// <summary>
        /// Clear runs before MergeFrom so the result holds exactly the source's table keys.
        /// </summary>
        public void CopyFrom(gc_ls_player_unregister_req from) {
            if (object.ReferenceEquals(from, this)) {
                return;
            }
            Clear();
            MergeFrom(from);
        }
        
        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from) {
            MergeFrom((gc_ls_player_unregister_req)from);
        }
        
        /// <summary>
        /// Takes the source's request info by reference, then copies its table entries one by one
        /// into this instance's dictionary.
        /// </summary>
        public void MergeFrom(gc_ls_player_unregister_req from) {
            if (object.ReferenceEquals(from, this)) {
                return;
            }
            SetRequestInfo(from.GetRequestInfo());
            foreach (System.Collections.Generic.KeyValuePair<short, string> __Iter__ in from.GetTextTable()) {
                SetTextTable(__Iter__.Key, __Iter__.Value);
            }
        }
        
        /// <summary>
        /// Writes the request info first, then the count and the pairs; Deserialize expects this
        /// same order.
        /// </summary>
        public bool Serialize(System.IO.Stream stream) {
            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
            if (!SpringCat.NET.Wave.Internal.Serialize(writer, (SpringCat.NET.Wave.IObjectBase)this.requestInfo_)) {
                return false;
            }
            uint textTableCount = (uint)this.textTable_.Count;
            if (!SpringCat.NET.Wave.Internal.Serialize(writer, textTableCount)) {
                return false;
            }
            foreach (System.Collections.Generic.KeyValuePair<short, string> __Iter__ in this.textTable_) {
                if (!SpringCat.NET.Wave.Internal.Serialize(writer, __Iter__.Key)) {
                    return false;
                }
                if (!SpringCat.NET.Wave.Internal.SerializeUTF8String(writer, __Iter__.Value)) {
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Rebuilds the table by adding each pair it reads to the current one; entries present
        /// before the call remain unless a read key replaces them.
        /// </summary>
        public bool Deserialize(System.IO.Stream stream) {
            System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
            if (!SpringCat.NET.Wave.Internal.Deserialize(reader, (SpringCat.NET.Wave.IObjectBase)this.requestInfo_)) {
                return false;
            }
            uint textTableCount = 0;
            if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out textTableCount)) {
                return false;
            }
            for (uint ix = 0; (ix < textTableCount); ++ix) {
                short textTableKey;
                if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out textTableKey)) {
                    return false;
                }
                string textTableValue = null;
                // UTF8 here matches SerializeUTF8String in this class; reading with the other
                // encoding would misread the rest of the stream.
                if (!SpringCat.NET.Wave.Internal.DeserializeUTF8String(reader, out textTableValue)) {
                    return false;
                }
                SetTextTable(textTableKey, textTableValue);
            }
            return true;
        }
        
        public player_request_info GetRequestInfo() {
            return this.requestInfo_;
        }
        
        public void SetRequestInfo(player_request_info value) {
            this.requestInfo_ = value;
        }
        
        /// <summary>
        /// Returns the dictionary itself rather than a copy.
        /// </summary>
        public System.Collections.Generic.Dictionary<short, string> GetTextTable() {
            return this.textTable_;
        }
        
        public bool GetTextTable(short key, out string value) {
            return this.textTable_.TryGetValue(key, out value);
        }
        
        public string GetTextTable(short key) {
            string value = string.Empty;
            if (!this.textTable_.TryGetValue(key, out value)) value = string.Empty;
            return value;
        }
        
        /// <summary>
        /// Indexer assignment adds or replaces, so a repeated key keeps its last value.
        /// </summary>
        public void SetTextTable(short key, string value) {
            this.textTable_[key] = value;
        }
    }
    /// <summary>
    /// Answer message with only a short result and a nested answer info object, and no text table.
    /// </summary>
    public class gc_ls_player_unregister_ans : SpringCat.NET.Wave.IObjectBase {
        private short result_;
        private player_answer_info answerInfo_ = new player_answer_info();
        public gc_ls_player_unregister_ans()
        {
        }
        public gc_ls_player_unregister_ans(gc_ls_player_unregister_ans from)
        {
            MergeFrom(from);
        }
        static SpringCat.NET.Wave.TypeInfo gc_ls_player_unregister_ansTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(220651075u, 1, "tellalix.protocol.gc_ls_player_unregister_ans");
        public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo() {
            return gc_ls_player_unregister_ansTypeInfo_;
        }
        public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo() {
            return StaticTypeInfo();
        }
        public SpringCat.NET.Wave.IObjectBase NewInstance() {
            return new gc_ls_player_unregister_ans();
        }
        public SpringCat.NET.Wave.IObjectBase Clone() {
            return new gc_ls_player_unregister_ans(this);
        }
        /// <summary>
        /// The result returns to 0, and the answer info is emptied in place rather than replaced.
        /// </summary>
        public void Clear() {
            result_ = 0;
            answerInfo_.Clear();
        }
        public bool Initialized() {
            return true;
        }
        /// <summary>
        /// Counts just two parts, in the order Serialize writes them: the result, then the nested
        /// answer info.
        /// </summary>
        public int Size() {
            int __Size__ = 0;
            __Size__ += SpringCat.NET.Wave.Internal.Size(this.result_);
            __Size__ += SpringCat.NET.Wave.Internal.Size((SpringCat.NET.Wave.IObjectBase)this.answerInfo_);
            return __Size__;
        }
        
        public void CopyFrom(SpringCat.NET.Wave.IObjectBase from) {
            CopyFrom((gc_ls_player_unregister_ans)from);
        }
        
        /// <summary>
        /// Clearing first empties the current answer info object before MergeFrom swaps in the
        /// source's reference.
        /// </summary>
        public void CopyFrom(gc_ls_player_unregister_ans from) {
            if (object.ReferenceEquals(from, this)) {
                return;
            }
            Clear();
            MergeFrom(from);
        }
        
        public void MergeFrom(SpringCat.NET.Wave.IObjectBase from) {
            MergeFrom((gc_ls_player_unregister_ans)from);
        }
        
        /// <summary>
        /// Copies the result value and shares the source's answer info object.
        /// </summary>
        public void MergeFrom(gc_ls_player_unregister_ans from) {
            if (object.ReferenceEquals(from, this)) {
                return;
            }
            SetResult(from.GetResult());
            SetAnswerInfo(from.GetAnswerInfo());
        }
        
        public bool Serialize(System.IO.Stream stream) {
            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
            if (!SpringCat.NET.Wave.Internal.Serialize(writer, this.result_)) {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Serialize(writer, (SpringCat.NET.Wave.IObjectBase)this.answerInfo_)) {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// The result is stored through the out argument before the answer info is read, so a
        /// failure in the second read leaves the new result in place.
        /// </summary>
        public bool Deserialize(System.IO.Stream stream) {
            System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
            if (!SpringCat.NET.Wave.Internal.Deserialize(reader, out this.result_)) {
                return false;
            }
            if (!SpringCat.NET.Wave.Internal.Deserialize(reader, (SpringCat.NET.Wave.IObjectBase)this.answerInfo_)) {
                return false;
            }
            return true;
        }
        
        public short GetResult() {
            return this.result_;
        }
        
        public void SetResult(short value) {
            this.result_ = value;
        }
        
        public player_answer_info GetAnswerInfo() {
            return this.answerInfo_;
        }
        
        /// <summary>
        /// Stores the reference as given; a null here would make the next Clear throw
        /// NullReferenceException.
        /// </summary>
        public void SetAnswerInfo(player_answer_info value) {
            this.answerInfo_ = value;
        }
    }
}
