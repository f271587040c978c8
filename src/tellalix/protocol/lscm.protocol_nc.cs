/*
 * Defines six clan-related message types, each implementing IObjectBase so the Wave layer can
 * create, clone, size, copy and convert them to and from a binary stream. The four request types
 * carry a player_request_info and a player_money_info, and the member-edit request adds a player
 * number; the two answer types carry a short result and a player_answer_info. Only the two
 * clan-edit messages also carry a short-keyed text table, written as a count followed by
 * key/string pairs. In every type Size, Serialize and Deserialize walk the fields in the same
 * order, so adding or reordering a field means changing all three together.
 */
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;
namespace tellalix.protocol
{
    //player_edit_clan_req
    public class gc_ls_player_edit_clan_req:SpringCat.NET.Wave.IObjectBase
    {
        public gc_ls_player_edit_clan_req()
        {
        }
        /// <summary>
        /// Field initializers run before this body, so MergeFrom fills a fresh instance whose text
        /// table starts empty and ends up holding exactly the source's entries.
        /// </summary>
        public gc_ls_player_edit_clan_req(gc_ls_player_edit_clan_req from)
        {
            MergeFrom(from);
        }
        /// <summary>
        /// One descriptor is shared by every instance; RuntimeTypeInfo hands it out so code holding
        /// only an IObjectBase can tell which concrete message it has.
        /// </summary>
        private static TypeInfo gc_ls_player_edit_clan_reqTypeInfo_ = new TypeInfo(150370257,1,"tellalix.protocol.gc_ls_player_edit_clan_req");
        static public TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_edit_clan_reqTypeInfo_;
        }
        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }
        /// <summary>
        /// Returns an empty object of the same type, unlike Clone, which carries this object's
        /// content through the copy constructor.
        /// </summary>
        public IObjectBase NewInstance()
        {
            return new gc_ls_player_edit_clan_req();
        }
        public IObjectBase Clone()
        {
            return new gc_ls_player_edit_clan_req(this);
        }
        /// <summary>
        /// Empties the two info objects by calling their own Clear and drops every text entry; the
        /// field instances themselves are kept.
        /// </summary>
        public void Clear()
        {
            requestInfo_.Clear();
            moneyInfo_.Clear();
            textTable_.Clear();
        }
        public bool Initialized()
        {
            return true;
        }
        /// <summary>
        /// Adds up the info blocks, a 4-byte entry count, 2 bytes per short key and each string's
        /// encoded size. With two text entries that is 4 + 2*2 = 8 bytes plus both string sizes
        /// plus the two info sizes.
        /// </summary>
        public int Size()
        {
            int size = 0;
            size += Internal.Size(requestInfo_);
            size += Internal.Size(moneyInfo_);
            // Matches the uint count that Serialize writes before the pairs, and it is counted
            // even when the table is empty.
            size += 4; //TextTable_.size();
            size += textTable_.Count * 2;
            foreach(KeyValuePair<short, string> pair in textTable_)
            {
                size += Internal.SizeUnicodeString(pair.Value);
            }
            return size;
        }
        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((gc_ls_player_edit_clan_req)from);
        }
        /// <summary>
        /// Without the self-check, Clear would empty the source (the same object) before MergeFrom
        /// reads it, leaving nothing to copy.
        /// </summary>
        public void CopyFrom(gc_ls_player_edit_clan_req from)
        {
            if(ReferenceEquals(from,this))
                return;
            Clear();
            MergeFrom(from);
        }
        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_player_edit_clan_req)from);
        }
        /// <summary>
        /// Replaces both info members with the source's and adds or overwrites text entries by key;
        /// keys present only here survive. For example, this {1:"a",2:"b"} merged with
        /// {2:"x",3:"y"} gives {1:"a",2:"x",3:"y"}. CopyFrom clears first to get an exact copy
        /// instead.
        /// </summary>
        public void MergeFrom(gc_ls_player_edit_clan_req from)
        {
            if(object.ReferenceEquals(from,this))
                return;
            SetRequestInfo(from.GetRequestInfo());
            SetMoneyInfo(from.GetMoneyInfo());
            foreach(KeyValuePair<short, string> pair in from.GetTextTable())
            {
                SetTextTable(pair.Key, pair.Value);
            }
        }
        /// <summary>
        /// Writes the request info, the money info, the entry count, then each key followed by its
        /// string; the first failing write returns false, leaving earlier bytes already in the
        /// stream.
        /// </summary>
        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);
            if(!Internal.Serialize(writer, requestInfo_)) return false;
            if(!Internal.Serialize(writer, moneyInfo_)) return false;
            // A Dictionary count is never negative, so the cast keeps its value and gives the
            // 4-byte prefix that Size assumes.
            uint textTableCount = (uint)textTable_.Count;
            if(!Internal.Serialize(writer, textTableCount)) return false;
            foreach(KeyValuePair<short, string> pair in textTable_)
            {
                if(!Internal.Serialize(writer, pair.Key)) return false;
                if(!Internal.SerializeUnicodeString(writer, pair.Value)) return false;
            }
            return true;
        }
        /// <summary>
        /// Reads in the same order Serialize writes, filling the existing info objects and adding
        /// to the text table without clearing it, so a reused object should be cleared first. A
        /// failed read returns false with fields partly filled.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            if(!Internal.Deserialize(reader, requestInfo_)) return false;
            if(!Internal.Deserialize(reader, moneyInfo_)) return false;
            uint textTableCount;
            if(!Internal.Deserialize(reader,out textTableCount)) return false;
            // The loop bound comes from the stream; if the same key appears twice, SetTextTable's
            // indexer keeps the later string.
            for(uint i = 0; i < textTableCount;i++ )
            {
                short k;
                if(!Internal.Deserialize(reader,out k)) return false;
                string v;
                if(!Internal.DeserializeUnicodeString(reader,out v)) return false;
                SetTextTable(k,v);
            }
            return true;
        }
        public player_request_info GetRequestInfo()
        {
            return requestInfo_;
        }
        public void SetRequestInfo(player_request_info value)
        {
            this.requestInfo_=value;
        }
        public player_money_info GetMoneyInfo()
        {
            return moneyInfo_;
        }
        public void SetMoneyInfo(player_money_info value)
        {
            this.moneyInfo_=value;
        }
        /// <summary>
        /// Returns the live dictionary, so edits made through it change what Size counts and
        /// Serialize writes.
        /// </summary>
        public Dictionary<short, string> GetTextTable()
        {
            return textTable_;
        }
        /// <summary>
        /// Reports whether the key exists instead of throwing on a missing key.
        /// </summary>
        public bool GetTextTable(short key,out string value)
        {
            return textTable_.TryGetValue(key,out value);
        }
        public string GetTextTable(short key)
        {
            string rt = string.Empty;
            textTable_.TryGetValue(key,out rt);
            return rt;
        }
        /// <summary>
        /// Indexer assignment adds a new key or replaces an existing one, so repeated keys never
        /// throw.
        /// </summary>
        public void SetTextTable(short key,string value)
        {
            textTable_[key] = value;
        }
        /// <summary>
        /// Created at construction so Clear, Size and Deserialize can act on them without null
        /// checks on a fresh object.
        /// </summary>
        private player_request_info requestInfo_ = new player_request_info();
        private player_money_info moneyInfo_ = new player_money_info();
        private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
    };
    /// <summary>
    /// Answer to the clan-edit request: a short result, the answer info and a text table laid out
    /// the same way as in the request.
    /// </summary>
    public class gc_ls_player_edit_clan_ans:SpringCat.NET.Wave.IObjectBase
    {
        public gc_ls_player_edit_clan_ans()
        {
        }
        public gc_ls_player_edit_clan_ans(gc_ls_player_edit_clan_ans from)
        {
            MergeFrom(from);
        }
        private static TypeInfo gc_ls_player_edit_clan_ansTypeInfo_ = new TypeInfo(150358339,1,"tellalix.protocol.gc_ls_player_edit_clan_ans");
        static public TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_edit_clan_ansTypeInfo_;
        }
        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }
        public IObjectBase NewInstance()
        {
            return new gc_ls_player_edit_clan_ans();
        }
        public IObjectBase Clone()
        {
            return new gc_ls_player_edit_clan_ans(this);
        }
        public void Clear()
        {
            // Zero is the cleared result value, the same as a newly constructed answer.
            result_ = 0;
            answerInfo_.Clear();
            textTable_.Clear();
        }
        public bool Initialized()
        {
            return true;
        }
        /// <summary>
        /// Same table arithmetic as the request: result and answer info sizes, then 4 for the
        /// count, 2 per key and each string's size.
        /// </summary>
        public int Size()
        {
            int size = 0;
            size += Internal.Size(result_);
            size += Internal.Size(answerInfo_);
            size += 4; //TextTable_.size();
            size += textTable_.Count * 2;
            foreach(KeyValuePair<short, string> pair in textTable_)
            {
                size += Internal.SizeUnicodeString(pair.Value);
            }
            return size;
        }
        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((gc_ls_player_edit_clan_ans)from);
        }
        public void CopyFrom(gc_ls_player_edit_clan_ans from)
        {
            // The self-check keeps Clear from wiping this object before it is merged from itself.
            if(ReferenceEquals(from,this))
                return;
            Clear();
            MergeFrom(from);
        }
        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_player_edit_clan_ans)from);
        }
        /// <summary>
        /// Takes the result and answer info from the source and merges text entries by key, keeping
        /// entries present only in this object.
        /// </summary>
        public void MergeFrom(gc_ls_player_edit_clan_ans from)
        {
            if(object.ReferenceEquals(from,this))
                return;
            SetResult(from.GetResult());
            SetAnswerInfo(from.GetAnswerInfo());
            foreach(KeyValuePair<short, string> pair in from.GetTextTable())
            {
                SetTextTable(pair.Key, pair.Value);
            }
        }
        /// <summary>
        /// The result comes first on the wire, then the answer info, then the count and key/string
        /// pairs; Deserialize must read them back in this order.
        /// </summary>
        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);
            if(!Internal.Serialize(writer, result_)) return false;
            if(!Internal.Serialize(writer, answerInfo_)) return false;
            uint textTableCount = (uint)textTable_.Count;
            if(!Internal.Serialize(writer, textTableCount)) return false;
            foreach(KeyValuePair<short, string> pair in textTable_)
            {
                if(!Internal.Serialize(writer, pair.Key)) return false;
                if(!Internal.SerializeUnicodeString(writer, pair.Value)) return false;
            }
            return true;
        }
        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            // The result is read through an out parameter straight into its field, while the
            // answer info is filled in place.
            if(!Internal.Deserialize(reader,out result_)) return false;
            if(!Internal.Deserialize(reader, answerInfo_)) return false;
            uint textTableCount;
            if(!Internal.Deserialize(reader,out textTableCount)) return false;
            // Each pair is a short key followed by a string; a read failure in the middle leaves
            // the earlier pairs already stored.
            for(uint i = 0; i < textTableCount;i++ )
            {
                short k;
                if(!Internal.Deserialize(reader,out k)) return false;
                string v;
                if(!Internal.DeserializeUnicodeString(reader,out v)) return false;
                SetTextTable(k,v);
            }
            return true;
        }
        public short GetResult()
        {
            return result_;
        }
        public void SetResult(short value)
        {
            this.result_=value;
        }
        public player_answer_info GetAnswerInfo()
        {
            return answerInfo_;
        }
        public void SetAnswerInfo(player_answer_info value)
        {
            this.answerInfo_=value;
        }
        public Dictionary<short, string> GetTextTable()
        {
            return textTable_;
        }
        public bool GetTextTable(short key,out string value)
        {
            return textTable_.TryGetValue(key,out value);
        }
        /// <summary>
        /// Convenience lookup that returns the string directly instead of a found flag.
        /// </summary>
        public string GetTextTable(short key)
        {
            string rt = string.Empty;
            textTable_.TryGetValue(key,out rt);
            return rt;
        }
        public void SetTextTable(short key,string value)
        {
            textTable_[key] = value;
        }
        /// <summary>
        /// Defaults to 0 until set or read from a stream.
        /// </summary>
        private short result_;
        private player_answer_info answerInfo_ = new player_answer_info();
        private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
    };
    //player_clan_member_list_req
    public class gc_ls_player_clan_member_list_req:SpringCat.NET.Wave.IObjectBase
    {
        /// <summary>
        /// Member-list request carrying only the two info blocks, with no text table and no count
        /// prefix, so its size is just the two info sizes added together.
        /// </summary>
        public gc_ls_player_clan_member_list_req()
        {
        }
        public gc_ls_player_clan_member_list_req(gc_ls_player_clan_member_list_req from)
        {
            MergeFrom(from);
        }
        private static TypeInfo gc_ls_player_clan_member_list_reqTypeInfo_ = new TypeInfo(51050721,1,"tellalix.protocol.gc_ls_player_clan_member_list_req");
        static public TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_clan_member_list_reqTypeInfo_;
        }
        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }
        public IObjectBase NewInstance()
        {
            return new gc_ls_player_clan_member_list_req();
        }
        public IObjectBase Clone()
        {
            return new gc_ls_player_clan_member_list_req(this);
        }
        /// <summary>
        /// Clears both info objects in place; there is no other state to reset.
        /// </summary>
        public void Clear()
        {
            requestInfo_.Clear();
            moneyInfo_.Clear();
        }
        public bool Initialized()
        {
            return true;
        }
        public int Size()
        {
            int size = 0;
            size += Internal.Size(requestInfo_);
            size += Internal.Size(moneyInfo_);
            return size;
        }
        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((gc_ls_player_clan_member_list_req)from);
        }
        public void CopyFrom(gc_ls_player_clan_member_list_req from)
        {
            // Guard against copying from itself, which would clear the data before reading it.
            if(ReferenceEquals(from,this))
                return;
            Clear();
            MergeFrom(from);
        }
        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_player_clan_member_list_req)from);
        }
        /// <summary>
        /// Takes both info members from the source; because there is no table, merge and copy give
        /// the same field values.
        /// </summary>
        public void MergeFrom(gc_ls_player_clan_member_list_req from)
        {
            if(object.ReferenceEquals(from,this))
                return;
            SetRequestInfo(from.GetRequestInfo());
            SetMoneyInfo(from.GetMoneyInfo());
        }
        /// <summary>
        /// Writes request info then money info, and stops at the first failure.
        /// </summary>
        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);
            if(!Internal.Serialize(writer, requestInfo_)) return false;
            if(!Internal.Serialize(writer, moneyInfo_)) return false;
            return true;
        }
        /// <summary>
        /// Reads the two info blocks in the order Serialize wrote them; any failure returns false
        /// immediately.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            if(!Internal.Deserialize(reader, requestInfo_)) return false;
            if(!Internal.Deserialize(reader, moneyInfo_)) return false;
            return true;
        }
        public player_request_info GetRequestInfo()
        {
            return requestInfo_;
        }
        public void SetRequestInfo(player_request_info value)
        {
            this.requestInfo_=value;
        }
        public player_money_info GetMoneyInfo()
        {
            return moneyInfo_;
        }
        public void SetMoneyInfo(player_money_info value)
        {
            this.moneyInfo_=value;
        }
        private player_request_info requestInfo_ = new player_request_info();
        private player_money_info moneyInfo_ = new player_money_info();
    };
    //player_edit_clan_member_req
    public class gc_ls_player_edit_clan_member_req:SpringCat.NET.Wave.IObjectBase
    {
        /// <summary>
        /// Member-edit request: request info, then a long player number, then money info.
        /// </summary>
        public gc_ls_player_edit_clan_member_req()
        {
        }
        public gc_ls_player_edit_clan_member_req(gc_ls_player_edit_clan_member_req from)
        {
            MergeFrom(from);
        }
        private static TypeInfo gc_ls_player_edit_clan_member_reqTypeInfo_ = new TypeInfo(128164721,1,"tellalix.protocol.gc_ls_player_edit_clan_member_req");
        static public TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_edit_clan_member_reqTypeInfo_;
        }
        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }
        public IObjectBase NewInstance()
        {
            return new gc_ls_player_edit_clan_member_req();
        }
        public IObjectBase Clone()
        {
            return new gc_ls_player_edit_clan_member_req(this);
        }
        /// <summary>
        /// Resets the player number to 0 along with clearing both info objects.
        /// </summary>
        public void Clear()
        {
            requestInfo_.Clear();
            playerNo_ = 0;
            moneyInfo_.Clear();
        }
        public bool Initialized()
        {
            return true;
        }
        /// <summary>
        /// The player number's size sits between the two info sizes, mirroring where Serialize
        /// writes it.
        /// </summary>
        public int Size()
        {
            int size = 0;
            size += Internal.Size(requestInfo_);
            size += Internal.Size(playerNo_);
            size += Internal.Size(moneyInfo_);
            return size;
        }
        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((gc_ls_player_edit_clan_member_req)from);
        }
        /// <summary>
        /// Clear then merge gives an exact copy; the self-check stops Clear from erasing a source
        /// that is this object.
        /// </summary>
        public void CopyFrom(gc_ls_player_edit_clan_member_req from)
        {
            if(ReferenceEquals(from,this))
                return;
            Clear();
            MergeFrom(from);
        }
        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_player_edit_clan_member_req)from);
        }
        public void MergeFrom(gc_ls_player_edit_clan_member_req from)
        {
            if(object.ReferenceEquals(from,this))
                return;
            SetRequestInfo(from.GetRequestInfo());
            SetPlayerNo(from.GetPlayerNo());
            SetMoneyInfo(from.GetMoneyInfo());
        }
        /// <summary>
        /// The order here is request info, player number, money info; moving the long would shift
        /// every later byte for any reader.
        /// </summary>
        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);
            if(!Internal.Serialize(writer, requestInfo_)) return false;
            if(!Internal.Serialize(writer, playerNo_)) return false;
            if(!Internal.Serialize(writer, moneyInfo_)) return false;
            return true;
        }
        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            if(!Internal.Deserialize(reader, requestInfo_)) return false;
            // The player number is read through an out parameter directly into its field, between
            // the two in-place info reads.
            if(!Internal.Deserialize(reader,out playerNo_)) return false;
            if(!Internal.Deserialize(reader, moneyInfo_)) return false;
            return true;
        }
        public player_request_info GetRequestInfo()
        {
            return requestInfo_;
        }
        public void SetRequestInfo(player_request_info value)
        {
            this.requestInfo_=value;
        }
        /// <summary>
        /// Returns the number last set or read; 0 after Clear or construction.
        /// </summary>
        public long GetPlayerNo()
        {
            return playerNo_;
        }
        public void SetPlayerNo(long value)
        {
            this.playerNo_=value;
        }
        public player_money_info GetMoneyInfo()
        {
            return moneyInfo_;
        }
        public void SetMoneyInfo(player_money_info value)
        {
            this.moneyInfo_=value;
        }
        private player_request_info requestInfo_ = new player_request_info();
        /// <summary>
        /// Zero by default until set, merged or deserialized.
        /// </summary>
        private long playerNo_;
        private player_money_info moneyInfo_ = new player_money_info();
    };
    /// <summary>
    /// Answer to the member-edit request, holding only a short result and the answer info, without
    /// a text table.
    /// </summary>
    public class gc_ls_player_edit_clan_member_ans:SpringCat.NET.Wave.IObjectBase
    {
        public gc_ls_player_edit_clan_member_ans()
        {
        }
        public gc_ls_player_edit_clan_member_ans(gc_ls_player_edit_clan_member_ans from)
        {
            MergeFrom(from);
        }
        private static TypeInfo gc_ls_player_edit_clan_member_ansTypeInfo_ = new TypeInfo(128163299,1,"tellalix.protocol.gc_ls_player_edit_clan_member_ans");
        static public TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_edit_clan_member_ansTypeInfo_;
        }
        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }
        public IObjectBase NewInstance()
        {
            return new gc_ls_player_edit_clan_member_ans();
        }
        public IObjectBase Clone()
        {
            return new gc_ls_player_edit_clan_member_ans(this);
        }
        /// <summary>
        /// Returns both fields to their cleared state so the object can be reused for another read.
        /// </summary>
        public void Clear()
        {
            result_ = 0;
            answerInfo_.Clear();
        }
        public bool Initialized()
        {
            return true;
        }
        /// <summary>
        /// Size is just the result's size plus the answer info's size, because there is no counted
        /// table.
        /// </summary>
        public int Size()
        {
            int size = 0;
            size += Internal.Size(result_);
            size += Internal.Size(answerInfo_);
            return size;
        }
        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((gc_ls_player_edit_clan_member_ans)from);
        }
        public void CopyFrom(gc_ls_player_edit_clan_member_ans from)
        {
            if(ReferenceEquals(from,this))
                return;
            Clear();
            MergeFrom(from);
        }
        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_player_edit_clan_member_ans)from);
        }
        /// <summary>
        /// Overwrites both fields from the source; no field is left unchanged.
        /// </summary>
        public void MergeFrom(gc_ls_player_edit_clan_member_ans from)
        {
            if(object.ReferenceEquals(from,this))
                return;
            SetResult(from.GetResult());
            SetAnswerInfo(from.GetAnswerInfo());
        }
        /// <summary>
        /// Result first, then answer info; returns false as soon as either write fails.
        /// </summary>
        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);
            if(!Internal.Serialize(writer, result_)) return false;
            if(!Internal.Serialize(writer, answerInfo_)) return false;
            return true;
        }
        /// <summary>
        /// Fills the result through an out parameter and the answer info in place, following the
        /// write order.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            if(!Internal.Deserialize(reader,out result_)) return false;
            if(!Internal.Deserialize(reader, answerInfo_)) return false;
            return true;
        }
        public short GetResult()
        {
            return result_;
        }
        public void SetResult(short value)
        {
            this.result_=value;
        }
        public player_answer_info GetAnswerInfo()
        {
            return answerInfo_;
        }
        public void SetAnswerInfo(player_answer_info value)
        {
            this.answerInfo_=value;
        }
        /// <summary>
        /// Zero until set or read.
        /// </summary>
        private short result_;
        private player_answer_info answerInfo_ = new player_answer_info();
    };
    /// <summary>
    /// Join request with the same two info fields, written in the same order as
    /// gc_ls_player_clan_member_list_req, so the bytes alone do not show which of the two was sent;
    /// only the type descriptor tells them apart.
    /// </summary>
    public class gc_ls_player_join_clan_req:SpringCat.NET.Wave.IObjectBase
    {
        public gc_ls_player_join_clan_req()
        {
        }
        public gc_ls_player_join_clan_req(gc_ls_player_join_clan_req from)
        {
            MergeFrom(from);
        }
        /// <summary>
        /// This type's own descriptor; RuntimeTypeInfo returns it so callers can tell it apart from
        /// the member-list request.
        /// </summary>
        private static TypeInfo gc_ls_player_join_clan_reqTypeInfo_ = new TypeInfo(1759105,1,"tellalix.protocol.gc_ls_player_join_clan_req");
        static public TypeInfo StaticTypeInfo()
        {
            return gc_ls_player_join_clan_reqTypeInfo_;
        }
        public TypeInfo RuntimeTypeInfo()
        {
            return StaticTypeInfo();
        }
        public IObjectBase NewInstance()
        {
            return new gc_ls_player_join_clan_req();
        }
        public IObjectBase Clone()
        {
            return new gc_ls_player_join_clan_req(this);
        }
        /// <summary>
        /// Clears both info objects in place, keeping the same instances.
        /// </summary>
        public void Clear()
        {
            requestInfo_.Clear();
            moneyInfo_.Clear();
        }
        public bool Initialized()
        {
            return true;
        }
        public int Size()
        {
            int size = 0;
            size += Internal.Size(requestInfo_);
            size += Internal.Size(moneyInfo_);
            return size;
        }
        public void CopyFrom(IObjectBase from)
        {
            CopyFrom((gc_ls_player_join_clan_req)from);
        }
        /// <summary>
        /// The self-check prevents Clear from destroying the source when the source is this same
        /// object.
        /// </summary>
        public void CopyFrom(gc_ls_player_join_clan_req from)
        {
            if(ReferenceEquals(from,this))
                return;
            Clear();
            MergeFrom(from);
        }
        public void MergeFrom(IObjectBase from)
        {
            MergeFrom((gc_ls_player_join_clan_req)from);
        }
        /// <summary>
        /// Replaces both info members with the source's values in the same order as the other
        /// request types.
        /// </summary>
        public void MergeFrom(gc_ls_player_join_clan_req from)
        {
            if(object.ReferenceEquals(from,this))
                return;
            SetRequestInfo(from.GetRequestInfo());
            SetMoneyInfo(from.GetMoneyInfo());
        }
        /// <summary>
        /// Writes request info then money info; the returned flag is false if either write fails.
        /// </summary>
        public bool Serialize(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);
            if(!Internal.Serialize(writer, requestInfo_)) return false;
            if(!Internal.Serialize(writer, moneyInfo_)) return false;
            return true;
        }
        /// <summary>
        /// Reads back in write order; a failure on the money info leaves the request info already
        /// filled.
        /// </summary>
        public bool Deserialize(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            if(!Internal.Deserialize(reader, requestInfo_)) return false;
            if(!Internal.Deserialize(reader, moneyInfo_)) return false;
            return true;
        }
        public player_request_info GetRequestInfo()
        {
            return requestInfo_;
        }
        public void SetRequestInfo(player_request_info value)
        {
            this.requestInfo_=value;
        }
        public player_money_info GetMoneyInfo()
        {
            return moneyInfo_;
        }
        public void SetMoneyInfo(player_money_info value)
        {
            this.moneyInfo_=value;
        }
        /// <summary>
        /// Both created up front so Clear and Deserialize can call into them on a newly constructed
        /// object.
        /// </summary>
        private player_request_info requestInfo_ = new player_request_info();
        private player_money_info moneyInfo_ = new player_money_info();
    };
} //the end of namespace tellalix.protocol
