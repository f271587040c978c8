/*
 * Defines seven message classes that each implement IObjectBase and convert their private fields
 * to and from a Stream through Internal's helpers. Size, Serialize and Deserialize walk each
 * class's fields in one fixed order, and that order is the byte layout. The copy constructor,
 * Clone and CopyFrom all go through MergeFrom; CopyFrom clears the object first and MergeFrom does
 * not. Each text table is written as a uint count followed by short-key/string pairs. The _req
 * classes encode table values as UTF8 and the _ans classes encode them as Unicode, while lobbyIp
 * is always UTF8.
 */
namespace tellalix.protocol
{
using System;
using System.IO;
using System.Collections.Generic;
using SpringCat.NET.Wave;

/// <summary>
/// Holds a long player number, a nested player_request_info and a short-keyed string table, written
/// to the wire in that order.
/// </summary>
public class gc_as_player_login_req: IObjectBase {
    public gc_as_player_login_req()
    {
    }

    /// <summary>
    /// Copies by merging into a new, empty instance, so the copy gets exactly the source's table
    /// entries; Clone depends on this constructor.
    /// </summary>
    public gc_as_player_login_req(gc_as_player_login_req from)
    {
        MergeFrom(from);
    }

    /// <summary>
    /// Built once per class. StaticTypeInfo and RuntimeTypeInfo both return this same object, so
    /// every instance reports identical type information.
    /// </summary>
    static private TypeInfo gc_as_player_login_reqTypeInfo_ = new TypeInfo(0x7ACC81u, 1, "tellalix.protocol.gc_as_player_login_req");

    static public TypeInfo StaticTypeInfo()
    {
        return gc_as_player_login_reqTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo()
    {
        return StaticTypeInfo();
    }

    /// <summary>
    /// Returns an empty instance of the same class, for a caller that holds only an IObjectBase and
    /// needs a blank object, for example one to deserialize into.
    /// </summary>
    public IObjectBase NewInstance()
    {
        return new gc_as_player_login_req();
    }

    public IObjectBase Clone()
    {
        return new gc_as_player_login_req(this);
    }

    /// <summary>
    /// Returns the object to its field-initializer state. The nested request info is cleared in
    /// place, not replaced, so the same object stays referenced.
    /// </summary>
    public void Clear()
    {
        playerNo_ = 0;
        requestInfo_.Clear();
        textTable_.Clear();
    }

    /// <summary>
    /// Always returns true, because no field is checked as required.
    /// </summary>
    public Boolean Initialized()
    {
        return true;
    }

    /// <summary>
    /// Returns the number of bytes Serialize writes, summed in the same field order. The table
    /// costs 4 bytes for the uint count, 2 bytes per short key, and each value's UTF8 size. For
    /// example, two entries cost 4 + 2*2 = 8 bytes before the string sizes. The string helper used
    /// here must match the encoding Serialize uses for the same field.
    /// </summary>
    public int Size()
    {
        int bodySize = 0;

        bodySize += Internal.Size(playerNo_);

        bodySize += Internal.Size(requestInfo_);

        bodySize += sizeof(uint);
        bodySize += sizeof(short) * textTable_.Count;
        foreach (KeyValuePair<short, string> pair in textTable_)
        {
            bodySize += Internal.SizeUTF8String(pair.Value);
        }

        return bodySize;
    }

    /// <summary>
    /// The explicit cast throws InvalidCastException for an IObjectBase of any other class, and it
    /// does so before anything is cleared.
    /// </summary>
    public void CopyFrom(IObjectBase from)
    {
        CopyFrom((gc_as_player_login_req)from);
    }

    /// <summary>
    /// The self check is needed because without it Clear would empty this object, which is also the
    /// source, and MergeFrom would then have nothing to copy back.
    /// </summary>
    public void CopyFrom(gc_as_player_login_req from)
    {
        if (from == this)
        {
            return;
        }
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
        MergeFrom((gc_as_player_login_req)from);
    }

    /// <summary>
    /// Replaces the player number and request info with the source's values, then adds the source's
    /// table entries through SetTextTable. A key present in both tables takes the source's value,
    /// and a key found only here survives. The source is dereferenced directly, so it must not be
    /// null.
    /// </summary>
    public void MergeFrom(gc_as_player_login_req from)
    {
        if (from == this)
        {
            return;
        }
        SetPlayerNo(from.GetPlayerNo());

        SetRequestInfo(from.GetRequestInfo());

        foreach (KeyValuePair<short, string> pair in from.GetTextTable())
        {
            SetTextTable(pair.Key, pair.Value);
        }
    }

    /// <summary>
    /// Writes fields in the order Deserialize reads them and returns false at the first helper that
    /// reports failure; bytes already written stay in the stream. The BinaryWriter is never
    /// disposed, so it does not close the caller's stream.
    /// </summary>
    public Boolean Serialize(Stream stream)
    {
        BinaryWriter writer = new BinaryWriter(stream);
        if (!Internal.Serialize(writer, playerNo_))
        {
            return false;
        }

        if (!Internal.Serialize(writer, requestInfo_))
        {
            return false;
        }

        // Dictionary.Count is never negative, so the cast keeps its value. This count prefix is
        // the only thing that tells Deserialize how many pairs follow.
        uint textTable_Count = (uint)textTable_.Count;
        if (!Internal.Serialize(writer, textTable_Count))
        {
            return false;
        }
        // Pairs are written in the dictionary's enumeration order, which is not key order.
        foreach (KeyValuePair<short, string> pair in textTable_)
        {
            if (!Internal.Serialize(writer, pair.Key))
            {
                return false;
            }
            if (!Internal.SerializeUTF8String(writer, pair.Value))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Reads fields in the order Serialize wrote them and returns false at the first failed read.
    /// Any field read before the failure has already been updated, and the nested request info is
    /// filled in place.
    /// </summary>
    public Boolean Deserialize(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);
        if (!Internal.Deserialize(reader, out playerNo_))
        {
            return false;
        }

        if (!Internal.Deserialize(reader, requestInfo_))
        {
            return false;
        }

        uint textTable_Count = 0;
        if (!Internal.Deserialize(reader, out textTable_Count))
        {
            return false;
        }
        // The table is not cleared before this loop. Existing entries remain, and each decoded
        // pair goes through SetTextTable, so a key repeated in the stream keeps its last value.
        for (uint textTable_i = 0; textTable_i < textTable_Count; ++textTable_i)
        {
            short key;
            if (!Internal.Deserialize(reader, out key))
            {
                return false;
            }
            string value;
            if (!Internal.DeserializeUTF8String(reader, out value))
            {
                return false;
            }
            SetTextTable(key, value);
        }
        return true;
    }

    // playerNo
    public long GetPlayerNo()
    {
        return playerNo_;
    }

    public void SetPlayerNo(long value)
    {
        playerNo_ = value;
    }

    // requestInfo
    public player_request_info GetRequestInfo()
    {
        return requestInfo_;
    }

    public void SetRequestInfo(player_request_info value)
    {
        requestInfo_ = value;
    }

    // textTable
    public Dictionary<short, string> GetTextTable()
    {
        // Returns the live dictionary, not a copy, so changes made through it alter this message
        // and what Serialize writes.
        return textTable_;
    }

    public Boolean GetTextTable(short key, out string value)
    {
        // Returns false for a missing key; in that case TryGetValue sets the out value to null.
        return textTable_.TryGetValue(key, out value);
    }

    /// <summary>
    /// Returns string.Empty for a missing key instead of null. TryGetValue sets its out value to
    /// null when the key is absent, so the reassignment on the next line is what provides the empty
    /// result.
    /// </summary>
    public string GetTextTable(short key)
    {
        string value = string.Empty;
        if (!textTable_.TryGetValue(key, out value)) value = string.Empty;
        return value;
    }

    public void SetTextTable(short key, string value)
    {
        // Writing through the indexer adds a new key or overwrites an existing one; unlike
        // Dictionary.Add, it never throws for a duplicate key.
        textTable_[key] = value;
    }

    private long playerNo_;
    /// <summary>
    /// Created eagerly because Clear, Size, Serialize and Deserialize all use it with no null
    /// check.
    /// </summary>
    private player_request_info requestInfo_ = new player_request_info();
    /// <summary>
    /// Created eagerly for the same reason: every method above enumerates or writes it directly.
    /// </summary>
    private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
};  // public gc_as_player_login_req: IObjectBase {


/// <summary>
/// Holds a short result, a nested player_answer_info, a lobbyIp string and a short-keyed string
/// table. Unlike the table in the _req classes, this table's values are sized and written as
/// Unicode.
/// </summary>
public class gc_as_player_login_ans: IObjectBase {
    public gc_as_player_login_ans()
    {
    }

    public gc_as_player_login_ans(gc_as_player_login_ans from)
    {
        MergeFrom(from);
    }

    /// <summary>
    /// Has its own id and name, and is shared by every instance in the same way as the request's
    /// TypeInfo.
    /// </summary>
    static private TypeInfo gc_as_player_login_ansTypeInfo_ = new TypeInfo(0x7AF413u, 1, "tellalix.protocol.gc_as_player_login_ans");

    static public TypeInfo StaticTypeInfo()
    {
        return gc_as_player_login_ansTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo()
    {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance()
    {
        return new gc_as_player_login_ans();
    }

    public IObjectBase Clone()
    {
        return new gc_as_player_login_ans(this);
    }

    /// <summary>
    /// Resets lobbyIp_ to string.Empty, matching its initializer, so Size and Serialize see an
    /// empty string rather than null after a Clear.
    /// </summary>
    public void Clear()
    {
        result_ = 0;
        answerInfo_.Clear();
        lobbyIp_ = string.Empty;
        textTable_.Clear();
    }

    public Boolean Initialized()
    {
        return true;
    }

    /// <summary>
    /// Each size call must match the encoding Serialize uses for the same field: UTF8 for lobbyIp
    /// and Unicode for table values. With one entry, the table part is 4 + 2 = 6 bytes plus that
    /// value's Unicode size.
    /// </summary>
    public int Size()
    {
        int bodySize = 0;

        bodySize += Internal.Size(result_);

        bodySize += Internal.Size(answerInfo_);

        bodySize += Internal.SizeUTF8String(lobbyIp_);

        bodySize += sizeof(uint);
        bodySize += sizeof(short) * textTable_.Count;
        foreach (KeyValuePair<short, string> pair in textTable_)
        {
            bodySize += Internal.SizeUnicodeString(pair.Value);
        }

        return bodySize;
    }

    public void CopyFrom(IObjectBase from)
    {
        CopyFrom((gc_as_player_login_ans)from);
    }

    /// <summary>
    /// Clears first, so after the call this table holds only the source's keys, unlike a bare
    /// MergeFrom.
    /// </summary>
    public void CopyFrom(gc_as_player_login_ans from)
    {
        if (from == this)
        {
            return;
        }
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
        MergeFrom((gc_as_player_login_ans)from);
    }

    /// <summary>
    /// Replaces result, answer info and lobbyIp outright. Table entries are only added or
    /// overwritten, so keys present here but missing from the source survive.
    /// </summary>
    public void MergeFrom(gc_as_player_login_ans from)
    {
        if (from == this)
        {
            return;
        }
        SetResult(from.GetResult());

        SetAnswerInfo(from.GetAnswerInfo());

        SetLobbyIp(from.GetLobbyIp());

        foreach (KeyValuePair<short, string> pair in from.GetTextTable())
        {
            SetTextTable(pair.Key, pair.Value);
        }
    }

    /// <summary>
    /// Writes in this order: result, answer info, lobbyIp as UTF8, the uint count, then key and
    /// Unicode-value pairs. Deserialize reads exactly this order and these encodings.
    /// </summary>
    public Boolean Serialize(Stream stream)
    {
        BinaryWriter writer = new BinaryWriter(stream);
        if (!Internal.Serialize(writer, result_))
        {
            return false;
        }

        if (!Internal.Serialize(writer, answerInfo_))
        {
            return false;
        }

        if (!Internal.SerializeUTF8String(writer, lobbyIp_))
        {
            return false;
        }

        uint textTable_Count = (uint)textTable_.Count;
        if (!Internal.Serialize(writer, textTable_Count))
        {
            return false;
        }
        foreach (KeyValuePair<short, string> pair in textTable_)
        {
            if (!Internal.Serialize(writer, pair.Key))
            {
                return false;
            }
            if (!Internal.SerializeUnicodeString(writer, pair.Value))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// lobbyIp_ is overwritten through the out parameter, while answerInfo_ is filled in place. A
    /// false return can leave some of these fields already changed.
    /// </summary>
    public Boolean Deserialize(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);
        if (!Internal.Deserialize(reader, out result_))
        {
            return false;
        }

        if (!Internal.Deserialize(reader, answerInfo_))
        {
            return false;
        }

        if (!Internal.DeserializeUTF8String(reader, out lobbyIp_))
        {
            return false;
        }

        uint textTable_Count = 0;
        if (!Internal.Deserialize(reader, out textTable_Count))
        {
            return false;
        }
        for (uint textTable_i = 0; textTable_i < textTable_Count; ++textTable_i)
        {
            short key;
            if (!Internal.Deserialize(reader, out key))
            {
                return false;
            }
            string value;
            // Reads the value as Unicode to match SerializeUnicodeString, which Serialize uses for
            // this field.
            if (!Internal.DeserializeUnicodeString(reader, out value))
            {
                return false;
            }
            SetTextTable(key, value);
        }
        return true;
    }

    // result
    public short GetResult()
    {
        return result_;
    }

    public void SetResult(short value)
    {
        result_ = value;
    }

    // answerInfo
    public player_answer_info GetAnswerInfo()
    {
        return answerInfo_;
    }

    public void SetAnswerInfo(player_answer_info value)
    {
        answerInfo_ = value;
    }

    // lobbyIp
    public string GetLobbyIp()
    {
        return lobbyIp_;
    }

    public void SetLobbyIp(string value)
    {
        // Stores the value as given, with no null check; only the initializer and Clear set
        // string.Empty.
        lobbyIp_ = value;
    }

    // textTable
    public Dictionary<short, string> GetTextTable()
    {
        return textTable_;
    }

    public Boolean GetTextTable(short key, out string value)
    {
        return textTable_.TryGetValue(key, out value);
    }

    public string GetTextTable(short key)
    {
        string value = string.Empty;
        // Needed because TryGetValue leaves null in value for a missing key, and this overload
        // returns string.Empty instead.
        if (!textTable_.TryGetValue(key, out value)) value = string.Empty;
        return value;
    }

    public void SetTextTable(short key, string value)
    {
        textTable_[key] = value;
    }

    private short result_;
    private player_answer_info answerInfo_ = new player_answer_info();
    private string lobbyIp_ = string.Empty;
    private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
};  // public gc_as_player_login_ans: IObjectBase {


/// <summary>
/// Has the same fields, wire order and UTF8 table encoding as gc_as_player_login_req, so the two
/// byte layouts are identical; only the TypeInfo differs.
/// </summary>
public class gc_as_player_register_req: IObjectBase {
    public gc_as_player_register_req()
    {
    }

    public gc_as_player_register_req(gc_as_player_register_req from)
    {
        MergeFrom(from);
    }

    static private TypeInfo gc_as_player_register_reqTypeInfo_ = new TypeInfo(0x5E71C1u, 1, "tellalix.protocol.gc_as_player_register_req");

    static public TypeInfo StaticTypeInfo()
    {
        return gc_as_player_register_reqTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo()
    {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance()
    {
        return new gc_as_player_register_req();
    }

    public IObjectBase Clone()
    {
        return new gc_as_player_register_req(this);
    }

    /// <summary>
    /// Clears the nested request info and the table in place, keeping both objects.
    /// </summary>
    public void Clear()
    {
        playerNo_ = 0;
        requestInfo_.Clear();
        textTable_.Clear();
    }

    public Boolean Initialized()
    {
        return true;
    }

    /// <summary>
    /// Uses the same formula as the login request. For three entries the fixed table part is 4 +
    /// 3*2 = 10 bytes, plus each value's UTF8 size.
    /// </summary>
    public int Size()
    {
        int bodySize = 0;

        bodySize += Internal.Size(playerNo_);

        bodySize += Internal.Size(requestInfo_);

        bodySize += sizeof(uint);
        bodySize += sizeof(short) * textTable_.Count;
        foreach (KeyValuePair<short, string> pair in textTable_)
        {
            bodySize += Internal.SizeUTF8String(pair.Value);
        }

        return bodySize;
    }

    public void CopyFrom(IObjectBase from)
    {
        CopyFrom((gc_as_player_register_req)from);
    }

    public void CopyFrom(gc_as_player_register_req from)
    {
        // Returning early keeps Clear from wiping the source when it is this same object.
        if (from == this)
        {
            return;
        }
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
        MergeFrom((gc_as_player_register_req)from);
    }

    /// <summary>
    /// Adds the source's entries on top of existing ones; call CopyFrom instead for an exact copy.
    /// </summary>
    public void MergeFrom(gc_as_player_register_req from)
    {
        if (from == this)
        {
            return;
        }
        SetPlayerNo(from.GetPlayerNo());

        SetRequestInfo(from.GetRequestInfo());

        foreach (KeyValuePair<short, string> pair in from.GetTextTable())
        {
            SetTextTable(pair.Key, pair.Value);
        }
    }

    public Boolean Serialize(Stream stream)
    {
        BinaryWriter writer = new BinaryWriter(stream);
        // The player number comes first here, and Deserialize depends on that order.
        if (!Internal.Serialize(writer, playerNo_))
        {
            return false;
        }

        if (!Internal.Serialize(writer, requestInfo_))
        {
            return false;
        }

        uint textTable_Count = (uint)textTable_.Count;
        if (!Internal.Serialize(writer, textTable_Count))
        {
            return false;
        }
        foreach (KeyValuePair<short, string> pair in textTable_)
        {
            if (!Internal.Serialize(writer, pair.Key))
            {
                return false;
            }
            if (!Internal.SerializeUTF8String(writer, pair.Value))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Appends decoded pairs to whatever the table already holds, because nothing is cleared first.
    /// </summary>
    public Boolean Deserialize(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);
        if (!Internal.Deserialize(reader, out playerNo_))
        {
            return false;
        }

        if (!Internal.Deserialize(reader, requestInfo_))
        {
            return false;
        }

        uint textTable_Count = 0;
        if (!Internal.Deserialize(reader, out textTable_Count))
        {
            return false;
        }
        for (uint textTable_i = 0; textTable_i < textTable_Count; ++textTable_i)
        {
            short key;
            if (!Internal.Deserialize(reader, out key))
            {
                return false;
            }
            string value;
            if (!Internal.DeserializeUTF8String(reader, out value))
            {
                return false;
            }
            // Overwrites on a repeated key, so a stream that repeats key 7 twice leaves only the
            // second value.
            SetTextTable(key, value);
        }
        return true;
    }

    // playerNo
    public long GetPlayerNo()
    {
        return playerNo_;
    }

    public void SetPlayerNo(long value)
    {
        playerNo_ = value;
    }

    // requestInfo
    public player_request_info GetRequestInfo()
    {
        return requestInfo_;
    }

    public void SetRequestInfo(player_request_info value)
    {
        requestInfo_ = value;
    }

    // textTable
    public Dictionary<short, string> GetTextTable()
    {
        // Returns the same dictionary the message serializes, not a snapshot.
        return textTable_;
    }

    public Boolean GetTextTable(short key, out string value)
    {
        return textTable_.TryGetValue(key, out value);
    }

    public string GetTextTable(short key)
    {
        string value = string.Empty;
        if (!textTable_.TryGetValue(key, out value)) value = string.Empty;
        return value;
    }

    public void SetTextTable(short key, string value)
    {
        // Adds the key or overwrites its existing value.
        textTable_[key] = value;
    }

    private long playerNo_;
    private player_request_info requestInfo_ = new player_request_info();
    private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
};  // public gc_as_player_register_req: IObjectBase {


/// <summary>
/// Has the same layout as gc_as_player_login_ans: result, answer info, UTF8 lobbyIp, then a table
/// with Unicode values.
/// </summary>
public class gc_as_player_register_ans: IObjectBase {
    public gc_as_player_register_ans()
    {
    }

    public gc_as_player_register_ans(gc_as_player_register_ans from)
    {
        MergeFrom(from);
    }

    static private TypeInfo gc_as_player_register_ansTypeInfo_ = new TypeInfo(0x5E4F53u, 1, "tellalix.protocol.gc_as_player_register_ans");

    static public TypeInfo StaticTypeInfo()
    {
        return gc_as_player_register_ansTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo()
    {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance()
    {
        return new gc_as_player_register_ans();
    }

    public IObjectBase Clone()
    {
        return new gc_as_player_register_ans(this);
    }

    /// <summary>
    /// Sets the result back to 0 and lobbyIp back to string.Empty; the nested answer info and the
    /// table are cleared in place.
    /// </summary>
    public void Clear()
    {
        result_ = 0;
        answerInfo_.Clear();
        lobbyIp_ = string.Empty;
        textTable_.Clear();
    }

    public Boolean Initialized()
    {
        return true;
    }

    /// <summary>
    /// The table values use SizeUnicodeString, matching SerializeUnicodeString in Serialize;
    /// lobbyIp uses the UTF8 helper.
    /// </summary>
    public int Size()
    {
        int bodySize = 0;

        bodySize += Internal.Size(result_);

        bodySize += Internal.Size(answerInfo_);

        bodySize += Internal.SizeUTF8String(lobbyIp_);

        bodySize += sizeof(uint);
        bodySize += sizeof(short) * textTable_.Count;
        foreach (KeyValuePair<short, string> pair in textTable_)
        {
            bodySize += Internal.SizeUnicodeString(pair.Value);
        }

        return bodySize;
    }

    public void CopyFrom(IObjectBase from)
    {
        CopyFrom((gc_as_player_register_ans)from);
    }

    public void CopyFrom(gc_as_player_register_ans from)
    {
        if (from == this)
        {
            return;
        }
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
        MergeFrom((gc_as_player_register_ans)from);
    }

    /// <summary>
    /// Replaces the three scalar and nested fields, then merges the table key by key.
    /// </summary>
    public void MergeFrom(gc_as_player_register_ans from)
    {
        if (from == this)
        {
            return;
        }
        SetResult(from.GetResult());

        SetAnswerInfo(from.GetAnswerInfo());

        SetLobbyIp(from.GetLobbyIp());

        foreach (KeyValuePair<short, string> pair in from.GetTextTable())
        {
            SetTextTable(pair.Key, pair.Value);
        }
    }

    /// <summary>
    /// Stops at the first failed write, so a false return can leave a partial message in the
    /// stream.
    /// </summary>
    public Boolean Serialize(Stream stream)
    {
        BinaryWriter writer = new BinaryWriter(stream);
        if (!Internal.Serialize(writer, result_))
        {
            return false;
        }

        if (!Internal.Serialize(writer, answerInfo_))
        {
            return false;
        }

        if (!Internal.SerializeUTF8String(writer, lobbyIp_))
        {
            return false;
        }

        uint textTable_Count = (uint)textTable_.Count;
        if (!Internal.Serialize(writer, textTable_Count))
        {
            return false;
        }
        foreach (KeyValuePair<short, string> pair in textTable_)
        {
            if (!Internal.Serialize(writer, pair.Key))
            {
                return false;
            }
            if (!Internal.SerializeUnicodeString(writer, pair.Value))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Reads fields in the order Serialize wrote them, and reads table values as Unicode to match.
    /// </summary>
    public Boolean Deserialize(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);
        if (!Internal.Deserialize(reader, out result_))
        {
            return false;
        }

        if (!Internal.Deserialize(reader, answerInfo_))
        {
            return false;
        }

        if (!Internal.DeserializeUTF8String(reader, out lobbyIp_))
        {
            return false;
        }

        uint textTable_Count = 0;
        if (!Internal.Deserialize(reader, out textTable_Count))
        {
            return false;
        }
        for (uint textTable_i = 0; textTable_i < textTable_Count; ++textTable_i)
        {
            short key;
            if (!Internal.Deserialize(reader, out key))
            {
                return false;
            }
            string value;
            if (!Internal.DeserializeUnicodeString(reader, out value))
            {
                return false;
            }
            // A key that is already present is overwritten rather than rejected.
            SetTextTable(key, value);
        }
        return true;
    }

    // result
    public short GetResult()
    {
        return result_;
    }

    public void SetResult(short value)
    {
        result_ = value;
    }

    // answerInfo
    public player_answer_info GetAnswerInfo()
    {
        return answerInfo_;
    }

    public void SetAnswerInfo(player_answer_info value)
    {
        answerInfo_ = value;
    }

    // lobbyIp
    public string GetLobbyIp()
    {
        return lobbyIp_;
    }

    public void SetLobbyIp(string value)
    {
        lobbyIp_ = value;
    }

    // textTable
    public Dictionary<short, string> GetTextTable()
    {
        // Callers mutating this dictionary change the serialized message directly.
        return textTable_;
    }

    public Boolean GetTextTable(short key, out string value)
    {
        return textTable_.TryGetValue(key, out value);
    }

    public string GetTextTable(short key)
    {
        string value = string.Empty;
        // Converts the null that TryGetValue leaves for a missing key into string.Empty.
        if (!textTable_.TryGetValue(key, out value)) value = string.Empty;
        return value;
    }

    public void SetTextTable(short key, string value)
    {
        textTable_[key] = value;
    }

    private short result_;
    private player_answer_info answerInfo_ = new player_answer_info();
    private string lobbyIp_ = string.Empty;
    private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
};  // public gc_as_player_register_ans: IObjectBase {


/// <summary>
/// Holds only a game_request_info, so Serialize writes that nested object and nothing else.
/// </summary>
public class gc_ls_game_config_req: IObjectBase {
    public gc_ls_game_config_req()
    {
    }

    public gc_ls_game_config_req(gc_ls_game_config_req from)
    {
        MergeFrom(from);
    }

    static private TypeInfo gc_ls_game_config_reqTypeInfo_ = new TypeInfo(0x5BD3ED1u, 1, "tellalix.protocol.gc_ls_game_config_req");

    static public TypeInfo StaticTypeInfo()
    {
        return gc_ls_game_config_reqTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo()
    {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance()
    {
        return new gc_ls_game_config_req();
    }

    public IObjectBase Clone()
    {
        return new gc_ls_game_config_req(this);
    }

    public void Clear()
    {
        // The nested object is cleared in place; nothing else needs resetting.
        requestInfo_.Clear();
    }

    public Boolean Initialized()
    {
        return true;
    }

    public int Size()
    {
        int bodySize = 0;

        // The total is just the nested object's size, because no other field is written.
        bodySize += Internal.Size(requestInfo_);

        return bodySize;
    }

    public void CopyFrom(IObjectBase from)
    {
        CopyFrom((gc_ls_game_config_req)from);
    }

    public void CopyFrom(gc_ls_game_config_req from)
    {
        if (from == this)
        {
            return;
        }
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
        MergeFrom((gc_ls_game_config_req)from);
    }

    public void MergeFrom(gc_ls_game_config_req from)
    {
        if (from == this)
        {
            return;
        }
        // Merging is a single replacement of the request info.
        SetRequestInfo(from.GetRequestInfo());
    }

    public Boolean Serialize(Stream stream)
    {
        BinaryWriter writer = new BinaryWriter(stream);
        // Writes the single nested field; its success or failure is the whole result.
        if (!Internal.Serialize(writer, requestInfo_))
        {
            return false;
        }

        return true;
    }

    public Boolean Deserialize(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);
        // Fills the existing requestInfo_ in place rather than creating a new object.
        if (!Internal.Deserialize(reader, requestInfo_))
        {
            return false;
        }

        return true;
    }

    // requestInfo
    public game_request_info GetRequestInfo()
    {
        return requestInfo_;
    }

    public void SetRequestInfo(game_request_info value)
    {
        requestInfo_ = value;
    }

    /// <summary>
    /// Created eagerly because every method uses it without a null check.
    /// </summary>
    private game_request_info requestInfo_ = new game_request_info();
};  // public gc_ls_game_config_req: IObjectBase {


/// <summary>
/// Holds a short result followed by two nested objects, game_answer_info then game_config_info;
/// Size, Serialize and Deserialize all keep that order.
/// </summary>
public class gc_ls_game_config_ans: IObjectBase {
    public gc_ls_game_config_ans()
    {
    }

    public gc_ls_game_config_ans(gc_ls_game_config_ans from)
    {
        MergeFrom(from);
    }

    static private TypeInfo gc_ls_game_config_ansTypeInfo_ = new TypeInfo(0x5BD0243u, 1, "tellalix.protocol.gc_ls_game_config_ans");

    static public TypeInfo StaticTypeInfo()
    {
        return gc_ls_game_config_ansTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo()
    {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance()
    {
        return new gc_ls_game_config_ans();
    }

    public IObjectBase Clone()
    {
        return new gc_ls_game_config_ans(this);
    }

    public void Clear()
    {
        // The result goes back to 0, and both nested objects are cleared in place.
        result_ = 0;
        answerInfo_.Clear();
        configInfo_.Clear();
    }

    public Boolean Initialized()
    {
        return true;
    }

    public int Size()
    {
        int bodySize = 0;

        bodySize += Internal.Size(result_);

        bodySize += Internal.Size(answerInfo_);

        // The config info is counted last, matching its position in Serialize.
        bodySize += Internal.Size(configInfo_);

        return bodySize;
    }

    public void CopyFrom(IObjectBase from)
    {
        CopyFrom((gc_ls_game_config_ans)from);
    }

    public void CopyFrom(gc_ls_game_config_ans from)
    {
        if (from == this)
        {
            return;
        }
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
        MergeFrom((gc_ls_game_config_ans)from);
    }

    public void MergeFrom(gc_ls_game_config_ans from)
    {
        if (from == this)
        {
            return;
        }
        // Each field is replaced through its setter; this class has no collection to merge key by
        // key.
        SetResult(from.GetResult());

        SetAnswerInfo(from.GetAnswerInfo());

        SetConfigInfo(from.GetConfigInfo());
    }

    public Boolean Serialize(Stream stream)
    {
        BinaryWriter writer = new BinaryWriter(stream);
        if (!Internal.Serialize(writer, result_))
        {
            return false;
        }

        if (!Internal.Serialize(writer, answerInfo_))
        {
            return false;
        }

        // The config info is written after the answer info, and Deserialize reads it in the same
        // position.
        if (!Internal.Serialize(writer, configInfo_))
        {
            return false;
        }

        return true;
    }

    public Boolean Deserialize(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);
        if (!Internal.Deserialize(reader, out result_))
        {
            return false;
        }

        if (!Internal.Deserialize(reader, answerInfo_))
        {
            return false;
        }

        // The config info is filled in place. A false return here leaves result_ and answerInfo_
        // already updated.
        if (!Internal.Deserialize(reader, configInfo_))
        {
            return false;
        }

        return true;
    }

    // result
    public short GetResult()
    {
        return result_;
    }

    public void SetResult(short value)
    {
        result_ = value;
    }

    // answerInfo
    public game_answer_info GetAnswerInfo()
    {
        return answerInfo_;
    }

    public void SetAnswerInfo(game_answer_info value)
    {
        answerInfo_ = value;
    }

    // configInfo
    public game_config_info GetConfigInfo()
    {
        return configInfo_;
    }

    public void SetConfigInfo(game_config_info value)
    {
        configInfo_ = value;
    }

    private short result_;
    private game_answer_info answerInfo_ = new game_answer_info();
    /// <summary>
    /// Created eagerly so Clear and Deserialize can call into it directly.
    /// </summary>
    private game_config_info configInfo_ = new game_config_info();
};  // public gc_ls_game_config_ans: IObjectBase {


/// <summary>
/// Has the same shape as gc_ls_game_config_req, a single game_request_info; only its TypeInfo
/// differs.
/// </summary>
public class gc_ls_game_const_table_req: IObjectBase {
    public gc_ls_game_const_table_req()
    {
    }

    public gc_ls_game_const_table_req(gc_ls_game_const_table_req from)
    {
        MergeFrom(from);
    }

    static private TypeInfo gc_ls_game_const_table_reqTypeInfo_ = new TypeInfo(0x91507D1u, 1, "tellalix.protocol.gc_ls_game_const_table_req");

    static public TypeInfo StaticTypeInfo()
    {
        return gc_ls_game_const_table_reqTypeInfo_;
    }

    public TypeInfo RuntimeTypeInfo()
    {
        return StaticTypeInfo();
    }

    public IObjectBase NewInstance()
    {
        return new gc_ls_game_const_table_req();
    }

    public IObjectBase Clone()
    {
        return new gc_ls_game_const_table_req(this);
    }

    public void Clear()
    {
        // Clears the one nested field in place.
        requestInfo_.Clear();
    }

    public Boolean Initialized()
    {
        return true;
    }

    public int Size()
    {
        int bodySize = 0;

        // Returns exactly the nested request info's size, because no count or other field is
        // added.
        bodySize += Internal.Size(requestInfo_);

        return bodySize;
    }

    public void CopyFrom(IObjectBase from)
    {
        CopyFrom((gc_ls_game_const_table_req)from);
    }

    public void CopyFrom(gc_ls_game_const_table_req from)
    {
        if (from == this)
        {
            return;
        }
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
        MergeFrom((gc_ls_game_const_table_req)from);
    }

    public void MergeFrom(gc_ls_game_const_table_req from)
    {
        if (from == this)
        {
            return;
        }
        // Replaces the request info with the source's; there is nothing else to merge.
        SetRequestInfo(from.GetRequestInfo());
    }

    public Boolean Serialize(Stream stream)
    {
        BinaryWriter writer = new BinaryWriter(stream);
        if (!Internal.Serialize(writer, requestInfo_))
        {
            return false;
        }

        return true;
    }

    public Boolean Deserialize(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);
        // Fills requestInfo_ in place; a false return can leave it partly read.
        if (!Internal.Deserialize(reader, requestInfo_))
        {
            return false;
        }

        return true;
    }

    // requestInfo
    public game_request_info GetRequestInfo()
    {
        return requestInfo_;
    }

    public void SetRequestInfo(game_request_info value)
    {
        requestInfo_ = value;
    }

    /// <summary>
    /// Created eagerly because Clear, Size, Serialize and Deserialize use it with no null check.
    /// </summary>
    private game_request_info requestInfo_ = new game_request_info();
};  // public gc_ls_game_const_table_req: IObjectBase {

}
