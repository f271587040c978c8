/*
 * Defines eight wire message classes that implement IObjectBase: four hold a player_request_info
 * and a player_money_info, and four hold an Int16 result and a player_answer_info, with some
 * adding an extra payload. Every class follows one pattern. Clear resets fields in place, Size
 * adds up the encoded byte count, and MergeFrom copies fields through the setters. Serialize and
 * Deserialize walk the fields in one fixed order through the SpringCat.NET.Wave.Internal helpers.
 * A message written by one class's Serialize is read back only by the same class's Deserialize, so
 * the field order in the two methods must stay identical.
 */
using System.Collections.Generic;
using SpringCat.NET.Wave;
using System;
namespace tellalix
{
namespace protocol
{
/// <summary>
/// Request message with a player_request_info, a player_money_info and a table of strings keyed by
/// Int16; it is the only class here with a variable-length collection.
/// </summary>
public class gc_ls_player_clan_invite_req : IObjectBase {
	private player_request_info requestInfo_ = new player_request_info();
	private player_money_info moneyInfo_ = new player_money_info();
	/// <summary>
	/// Keys are unique because this is a dictionary, so at most one string is kept per Int16 key.
	/// </summary>
	private Dictionary<System.Int16, System.String> textTable_ = new Dictionary<System.Int16, System.String>();

	public gc_ls_player_clan_invite_req() {}
	/// <summary>
	/// The copy constructor goes through MergeFrom, so the new object holds the same nested
	/// player_request_info and player_money_info instances as the source, not copies of them.
	/// </summary>
	public gc_ls_player_clan_invite_req(gc_ls_player_clan_invite_req from) { MergeFrom(from); }

	/// <summary>
	/// Built once per class and shared by all instances; the numeric id and the name string
	/// identify this message type to the Wave runtime.
	/// </summary>
	private static TypeInfo gc_ls_player_clan_invite_reqTypeInfo_ = new TypeInfo((System.UInt32)35001361, 1, "tellalix.protocol.gc_ls_player_clan_invite_req");
	public static TypeInfo StaticTypeInfo() { return gc_ls_player_clan_invite_reqTypeInfo_; }
	/// <summary>
	/// Returns the same static object as StaticTypeInfo, so lookups through an instance and through
	/// the type agree.
	/// </summary>
	public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo();}
	public IObjectBase NewInstance() { return new gc_ls_player_clan_invite_req(); }
	/// <summary>
	/// Clone uses the copy constructor, so the clone's nested objects are the source's instances,
	/// while the text table is a separate dictionary filled with the same entries.
	/// </summary>
	public IObjectBase Clone() { return new gc_ls_player_clan_invite_req(this); }

	/// <summary>
	/// Empties the nested objects and the table in place instead of allocating new ones, so
	/// references handed out earlier by the getters see the reset.
	/// </summary>
	public void Clear() {
		requestInfo_.Clear();
		moneyInfo_.Clear();
		textTable_.Clear();
	}

	/// <summary>
	/// No field is required, so every instance counts as initialized.
	/// </summary>
	public bool Initialized() { return true; }
	/// <summary>
	/// Must match exactly the bytes Serialize writes: the two nested objects, a 4-byte count, then
	/// a 2-byte key and the encoded string for each entry. For example, with two entries the fixed
	/// part is 4 + 2 * 2 = 8 bytes, plus both nested sizes and both string sizes.
	/// </summary>
	public Int32 Size() {
		Int32 size = 0;
		size += SpringCat.NET.Wave.Internal.Size((IObjectBase)requestInfo_);
		size += SpringCat.NET.Wave.Internal.Size((IObjectBase)moneyInfo_);
		// Four bytes for the UInt32 entry count that Serialize writes before the entries.
		size += 4;
		// Each Int16 key takes two bytes.
		size += 2 * textTable_.Count;
		foreach(var t in textTable_) {
			size += SpringCat.NET.Wave.Internal.SizeUnicodeString(t.Value);
		}
		return size;
	}

	public void CopyFrom(IObjectBase from) { CopyFrom((gc_ls_player_clan_invite_req)from); }
	/// <summary>
	/// The self check matters here: without it, Clear would empty this object's own table and
	/// nested objects before MergeFrom could read them, and MergeFrom would then return early and
	/// leave the object blank.
	/// </summary>
	public void CopyFrom(gc_ls_player_clan_invite_req from) {
		if(ReferenceEquals(from, this)) return;
		Clear();
		MergeFrom(from);
	}

	public void MergeFrom(IObjectBase from) { MergeFrom((gc_ls_player_clan_invite_req)from); }
	/// <summary>
	/// Replaces the nested objects by reference and adds the source's table entries on top of the
	/// existing ones. Keys present in both take the source's string, and keys only present here are
	/// kept, which is why CopyFrom clears first.
	/// </summary>
	public void MergeFrom(gc_ls_player_clan_invite_req from) {
		if(ReferenceEquals(from, this)) return;
		SetRequestInfo(from.GetRequestInfo());
		SetMoneyInfo(from.GetMoneyInfo());
		foreach(var t in from.GetTextTable()) {
			SetTextTable(t.Key, t.Value);
		}
	}

	/// <summary>
	/// Writes requestInfo_, moneyInfo_, the entry count, then each key and string pair, and stops
	/// with false at the first helper that reports failure, leaving the stream partly written.
	/// </summary>
	public Boolean Serialize(System.IO.Stream stream) {
		// The BinaryWriter only wraps the caller's stream and is not disposed here, so the stream
		// stays owned and open by the caller.
		var stream_ = new System.IO.BinaryWriter(stream);
		if(!SpringCat.NET.Wave.Internal.Serialize(stream_, (IObjectBase)requestInfo_)) return false;
		if(!SpringCat.NET.Wave.Internal.Serialize(stream_, (IObjectBase)moneyInfo_)) return false;
		// The count goes on the wire as UInt32, which is the 4 bytes that Size reserves.
		var textTable_Count = (System.UInt32)textTable_.Count;
		if(!SpringCat.NET.Wave.Internal.Serialize(stream_, textTable_Count)) return false;
		// Entries are written in the dictionary's enumeration order; the reader does not depend on
		// that order because it rebuilds a keyed table.
		foreach(var t_ in textTable_) {
			if(!SpringCat.NET.Wave.Internal.Serialize(stream_, (System.Int16)t_.Key)) return false;
			if(!SpringCat.NET.Wave.Internal.SerializeUnicodeString(stream_, t_.Value)) return false;
		}
		return true;
	}

	/// <summary>
	/// Reads the fields in exactly the order Serialize wrote them, filling the existing nested
	/// objects rather than new ones; a false return can leave the message partly filled.
	/// </summary>
	public Boolean Deserialize(System.IO.Stream stream) {
		var stream_ = new System.IO.BinaryReader(stream);
		if(!SpringCat.NET.Wave.Internal.Deserialize(stream_, (IObjectBase)requestInfo_)) return false;
		if(!SpringCat.NET.Wave.Internal.Deserialize(stream_, (IObjectBase)moneyInfo_)) return false;
		System.UInt32 textTable_Count = 0;
		// The count comes from the stream, and the loop below runs that many times unless a read
		// fails first.
		if(!SpringCat.NET.Wave.Internal.Deserialize(stream_, out textTable_Count)) return false;
		for(UInt32 i_ = 0; i_ < textTable_Count; ++i_) {
			System.Int16 key ;
			if(!SpringCat.NET.Wave.Internal.Deserialize(stream_, out key)) return false;
			System.String value;
			if(!SpringCat.NET.Wave.Internal.DeserializeUnicodeString(stream_, out value)) return false;
			// Entries are added to whatever the table already holds, because Deserialize does not
			// clear it; if the stream repeats a key, the later string replaces the earlier one.
			SetTextTable(key, value);
		}
		return true;
	}

	public tellalix.protocol.player_request_info GetRequestInfo() {
		return requestInfo_;
	}

	public void SetRequestInfo(tellalix.protocol.player_request_info value) {
		requestInfo_ = value;
	}

	public tellalix.protocol.player_money_info GetMoneyInfo() {
		return moneyInfo_;
	}

	public void SetMoneyInfo(tellalix.protocol.player_money_info value) {
		moneyInfo_ = value;
	}

	/// <summary>
	/// Returns the live dictionary, so changes made through it change what Size and Serialize see.
	/// </summary>
	public System.Collections.Generic.Dictionary<System.Int16, System.String> GetTextTable() {
		return textTable_;
	}

	/// <summary>
	/// Returns false on a missing key, and value is then null, as Dictionary.TryGetValue sets it to
	/// the default.
	/// </summary>
	public Boolean GetTextTable(System.Int16 key, out System.String value) {
		return textTable_.TryGetValue(key, out value);
	}

	/// <summary>
	/// Never returns null for a missing key: TryGetValue sets out_ to null on a miss, and the next
	/// line resets it to String.Empty. For example, asking for key 7 in an empty table yields "".
	/// </summary>
	public System.String GetTextTable(System.Int16 key) {
		var out_ = System.String.Empty;
		if (!textTable_.TryGetValue(key, out out_)) out_ = System.String.Empty;
		return out_;
	}

	/// <summary>
	/// The indexer adds a new key or overwrites an existing one, so setting a key twice keeps only
	/// the second string.
	/// </summary>
	public void SetTextTable(System.Int16 key, System.String value) {
		textTable_[key] = value;
	}


}

/// <summary>
/// Answer message carrying an Int16 result followed by a player_answer_info.
/// </summary>
public class gc_ls_player_clan_invite_ans : IObjectBase {
	/// <summary>
	/// Holds 0 after construction and after Clear.
	/// </summary>
	private Int16 result_;
	private player_answer_info answerInfo_ = new player_answer_info();

	public gc_ls_player_clan_invite_ans() {}
	public gc_ls_player_clan_invite_ans(gc_ls_player_clan_invite_ans from) { MergeFrom(from); }

	private static TypeInfo gc_ls_player_clan_invite_ansTypeInfo_ = new TypeInfo((System.UInt32)35007619, 1, "tellalix.protocol.gc_ls_player_clan_invite_ans");
	public static TypeInfo StaticTypeInfo() { return gc_ls_player_clan_invite_ansTypeInfo_; }
	public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo();}
	public IObjectBase NewInstance() { return new gc_ls_player_clan_invite_ans(); }
	public IObjectBase Clone() { return new gc_ls_player_clan_invite_ans(this); }

	public void Clear() {
		result_ = 0;
		answerInfo_.Clear();
	}

	public bool Initialized() { return true; }
	/// <summary>
	/// Adds the helper's size for the Int16 result to the nested answer size, in the same order
	/// that Serialize writes them.
	/// </summary>
	public Int32 Size() {
		Int32 size = 0;
		size += SpringCat.NET.Wave.Internal.Size(result_);
		size += SpringCat.NET.Wave.Internal.Size((IObjectBase)answerInfo_);
		return size;
	}

	public void CopyFrom(IObjectBase from) { CopyFrom((gc_ls_player_clan_invite_ans)from); }
	public void CopyFrom(gc_ls_player_clan_invite_ans from) {
		if(ReferenceEquals(from, this)) return;
		Clear();
		MergeFrom(from);
	}

	public void MergeFrom(IObjectBase from) { MergeFrom((gc_ls_player_clan_invite_ans)from); }
	/// <summary>
	/// The result is copied by value, while the answer object is shared by reference with the
	/// source.
	/// </summary>
	public void MergeFrom(gc_ls_player_clan_invite_ans from) {
		if(ReferenceEquals(from, this)) return;
		SetResult(from.GetResult());
		SetAnswerInfo(from.GetAnswerInfo());
	}

	/// <summary>
	/// The result goes first and answerInfo_ second; Deserialize must keep this order.
	/// </summary>
	public Boolean Serialize(System.IO.Stream stream) {
		var stream_ = new System.IO.BinaryWriter(stream);
		if(!SpringCat.NET.Wave.Internal.Serialize(stream_, result_)) return false;
		if(!SpringCat.NET.Wave.Internal.Serialize(stream_, (IObjectBase)answerInfo_)) return false;
		return true;
	}

	/// <summary>
	/// Reads the result straight into result_ through out, so a failure on the nested read still
	/// leaves the new result in place.
	/// </summary>
	public Boolean Deserialize(System.IO.Stream stream) {
		var stream_ = new System.IO.BinaryReader(stream);
		if(!SpringCat.NET.Wave.Internal.Deserialize(stream_, out result_)) return false;
		if(!SpringCat.NET.Wave.Internal.Deserialize(stream_, (IObjectBase)answerInfo_)) return false;
		return true;
	}

	public System.Int16 GetResult() {
		return result_;
	}

	public void SetResult(System.Int16 value) {
		result_ = value;
	}

	public tellalix.protocol.player_answer_info GetAnswerInfo() {
		return answerInfo_;
	}

	public void SetAnswerInfo(tellalix.protocol.player_answer_info value) {
		answerInfo_ = value;
	}


}

/// <summary>
/// Request message holding only a player_request_info and a player_money_info, encoded one after
/// the other with no count or extra field.
/// </summary>
public class gc_ls_player_clan_invite_message_req : IObjectBase {
	private player_request_info requestInfo_ = new player_request_info();
	private player_money_info moneyInfo_ = new player_money_info();

	public gc_ls_player_clan_invite_message_req() {}
	public gc_ls_player_clan_invite_message_req(gc_ls_player_clan_invite_message_req from) { MergeFrom(from); }

	private static TypeInfo gc_ls_player_clan_invite_message_reqTypeInfo_ = new TypeInfo((System.UInt32)31879233, 1, "tellalix.protocol.gc_ls_player_clan_invite_message_req");
	public static TypeInfo StaticTypeInfo() { return gc_ls_player_clan_invite_message_reqTypeInfo_; }
	public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo();}
	public IObjectBase NewInstance() { return new gc_ls_player_clan_invite_message_req(); }
	public IObjectBase Clone() { return new gc_ls_player_clan_invite_message_req(this); }

	public void Clear() {
		requestInfo_.Clear();
		moneyInfo_.Clear();
	}

	public bool Initialized() { return true; }
	/// <summary>
	/// The total is simply the two nested sizes, since no other field is written.
	/// </summary>
	public Int32 Size() {
		Int32 size = 0;
		size += SpringCat.NET.Wave.Internal.Size((IObjectBase)requestInfo_);
		size += SpringCat.NET.Wave.Internal.Size((IObjectBase)moneyInfo_);
		return size;
	}

	public void CopyFrom(IObjectBase from) { CopyFrom((gc_ls_player_clan_invite_message_req)from); }
	public void CopyFrom(gc_ls_player_clan_invite_message_req from) {
		if(ReferenceEquals(from, this)) return;
		Clear();
		MergeFrom(from);
	}

	public void MergeFrom(IObjectBase from) { MergeFrom((gc_ls_player_clan_invite_message_req)from); }
	/// <summary>
	/// Both nested objects become the source's instances, so later changes through either message's
	/// getters affect both.
	/// </summary>
	public void MergeFrom(gc_ls_player_clan_invite_message_req from) {
		if(ReferenceEquals(from, this)) return;
		SetRequestInfo(from.GetRequestInfo());
		SetMoneyInfo(from.GetMoneyInfo());
	}

	/// <summary>
	/// Writes requestInfo_ then moneyInfo_, and returns false as soon as either write fails.
	/// </summary>
	public Boolean Serialize(System.IO.Stream stream) {
		var stream_ = new System.IO.BinaryWriter(stream);
		if(!SpringCat.NET.Wave.Internal.Serialize(stream_, (IObjectBase)requestInfo_)) return false;
		if(!SpringCat.NET.Wave.Internal.Serialize(stream_, (IObjectBase)moneyInfo_)) return false;
		return true;
	}

	public Boolean Deserialize(System.IO.Stream stream) {
		var stream_ = new System.IO.BinaryReader(stream);
		if(!SpringCat.NET.Wave.Internal.Deserialize(stream_, (IObjectBase)requestInfo_)) return false;
		if(!SpringCat.NET.Wave.Internal.Deserialize(stream_, (IObjectBase)moneyInfo_)) return false;
		return true;
	}

	public tellalix.protocol.player_request_info GetRequestInfo() {
		return requestInfo_;
	}

	public void SetRequestInfo(tellalix.protocol.player_request_info value) {
		requestInfo_ = value;
	}

	public tellalix.protocol.player_money_info GetMoneyInfo() {
		return moneyInfo_;
	}

	public void SetMoneyInfo(tellalix.protocol.player_money_info value) {
		moneyInfo_ = value;
	}


}

/// <summary>
/// Answer message with an Int16 result, a player_answer_info and a clan_info, written in that
/// order.
/// </summary>
public class gc_ls_player_clan_invite_message_ans : IObjectBase {
	private Int16 result_;
	private player_answer_info answerInfo_ = new player_answer_info();
	private clan_info clanInfo_ = new clan_info();

	public gc_ls_player_clan_invite_message_ans() {}
	public gc_ls_player_clan_invite_message_ans(gc_ls_player_clan_invite_message_ans from) { MergeFrom(from); }

	private static TypeInfo gc_ls_player_clan_invite_message_ansTypeInfo_ = new TypeInfo((System.UInt32)31871187, 1, "tellalix.protocol.gc_ls_player_clan_invite_message_ans");
	public static TypeInfo StaticTypeInfo() { return gc_ls_player_clan_invite_message_ansTypeInfo_; }
	public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo();}
	public IObjectBase NewInstance() { return new gc_ls_player_clan_invite_message_ans(); }
	public IObjectBase Clone() { return new gc_ls_player_clan_invite_message_ans(this); }

	/// <summary>
	/// Resets the result to 0 and empties both nested objects in place.
	/// </summary>
	public void Clear() {
		result_ = 0;
		answerInfo_.Clear();
		clanInfo_.Clear();
	}

	public bool Initialized() { return true; }
	public Int32 Size() {
		Int32 size = 0;
		size += SpringCat.NET.Wave.Internal.Size(result_);
		size += SpringCat.NET.Wave.Internal.Size((IObjectBase)answerInfo_);
		// The clan_info size is counted last because Serialize writes it last.
		size += SpringCat.NET.Wave.Internal.Size((IObjectBase)clanInfo_);
		return size;
	}

	public void CopyFrom(IObjectBase from) { CopyFrom((gc_ls_player_clan_invite_message_ans)from); }
	public void CopyFrom(gc_ls_player_clan_invite_message_ans from) {
		if(ReferenceEquals(from, this)) return;
		Clear();
		MergeFrom(from);
	}

	public void MergeFrom(IObjectBase from) { MergeFrom((gc_ls_player_clan_invite_message_ans)from); }
	public void MergeFrom(gc_ls_player_clan_invite_message_ans from) {
		if(ReferenceEquals(from, this)) return;
		SetResult(from.GetResult());
		SetAnswerInfo(from.GetAnswerInfo());
		// After this the clan_info is shared with the source; clearing either message empties that
		// same object.
		SetClanInfo(from.GetClanInfo());
	}

	public Boolean Serialize(System.IO.Stream stream) {
		var stream_ = new System.IO.BinaryWriter(stream);
		if(!SpringCat.NET.Wave.Internal.Serialize(stream_, result_)) return false;
		if(!SpringCat.NET.Wave.Internal.Serialize(stream_, (IObjectBase)answerInfo_)) return false;
		if(!SpringCat.NET.Wave.Internal.Serialize(stream_, (IObjectBase)clanInfo_)) return false;
		return true;
	}

	/// <summary>
	/// Reads the result, the answer and the clan_info into the existing fields in the written
	/// order.
	/// </summary>
	public Boolean Deserialize(System.IO.Stream stream) {
		var stream_ = new System.IO.BinaryReader(stream);
		if(!SpringCat.NET.Wave.Internal.Deserialize(stream_, out result_)) return false;
		if(!SpringCat.NET.Wave.Internal.Deserialize(stream_, (IObjectBase)answerInfo_)) return false;
		if(!SpringCat.NET.Wave.Internal.Deserialize(stream_, (IObjectBase)clanInfo_)) return false;
		return true;
	}

	public System.Int16 GetResult() {
		return result_;
	}

	public void SetResult(System.Int16 value) {
		result_ = value;
	}

	public tellalix.protocol.player_answer_info GetAnswerInfo() {
		return answerInfo_;
	}

	public void SetAnswerInfo(tellalix.protocol.player_answer_info value) {
		answerInfo_ = value;
	}

	public tellalix.protocol.clan_info GetClanInfo() {
		return clanInfo_;
	}

	public void SetClanInfo(tellalix.protocol.clan_info value) {
		clanInfo_ = value;
	}


}

/// <summary>
/// Request message with the same two-field layout as the other request classes, but its own
/// TypeInfo, so it is a distinct type on the wire.
/// </summary>
public class gc_ls_player_clan_invite_reply_req : IObjectBase {
	private player_request_info requestInfo_ = new player_request_info();
	private player_money_info moneyInfo_ = new player_money_info();

	public gc_ls_player_clan_invite_reply_req() {}
	public gc_ls_player_clan_invite_reply_req(gc_ls_player_clan_invite_reply_req from) { MergeFrom(from); }

	private static TypeInfo gc_ls_player_clan_invite_reply_reqTypeInfo_ = new TypeInfo((System.UInt32)86605009, 1, "tellalix.protocol.gc_ls_player_clan_invite_reply_req");
	public static TypeInfo StaticTypeInfo() { return gc_ls_player_clan_invite_reply_reqTypeInfo_; }
	public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo();}
	public IObjectBase NewInstance() { return new gc_ls_player_clan_invite_reply_req(); }
	public IObjectBase Clone() { return new gc_ls_player_clan_invite_reply_req(this); }

	public void Clear() {
		requestInfo_.Clear();
		moneyInfo_.Clear();
	}

	public bool Initialized() { return true; }
	public Int32 Size() {
		Int32 size = 0;
		size += SpringCat.NET.Wave.Internal.Size((IObjectBase)requestInfo_);
		size += SpringCat.NET.Wave.Internal.Size((IObjectBase)moneyInfo_);
		return size;
	}

	public void CopyFrom(IObjectBase from) { CopyFrom((gc_ls_player_clan_invite_reply_req)from); }
	public void CopyFrom(gc_ls_player_clan_invite_reply_req from) {
		if(ReferenceEquals(from, this)) return;
		Clear();
		MergeFrom(from);
	}

	public void MergeFrom(IObjectBase from) { MergeFrom((gc_ls_player_clan_invite_reply_req)from); }
	public void MergeFrom(gc_ls_player_clan_invite_reply_req from) {
		if(ReferenceEquals(from, this)) return;
		SetRequestInfo(from.GetRequestInfo());
		SetMoneyInfo(from.GetMoneyInfo());
	}

	/// <summary>
	/// The field order is requestInfo_ then moneyInfo_, matching Deserialize below.
	/// </summary>
	public Boolean Serialize(System.IO.Stream stream) {
		var stream_ = new System.IO.BinaryWriter(stream);
		if(!SpringCat.NET.Wave.Internal.Serialize(stream_, (IObjectBase)requestInfo_)) return false;
		if(!SpringCat.NET.Wave.Internal.Serialize(stream_, (IObjectBase)moneyInfo_)) return false;
		return true;
	}

	public Boolean Deserialize(System.IO.Stream stream) {
		var stream_ = new System.IO.BinaryReader(stream);
		if(!SpringCat.NET.Wave.Internal.Deserialize(stream_, (IObjectBase)requestInfo_)) return false;
		if(!SpringCat.NET.Wave.Internal.Deserialize(stream_, (IObjectBase)moneyInfo_)) return false;
		return true;
	}

	public tellalix.protocol.player_request_info GetRequestInfo() {
		return requestInfo_;
	}

	public void SetRequestInfo(tellalix.protocol.player_request_info value) {
		requestInfo_ = value;
	}

	public tellalix.protocol.player_money_info GetMoneyInfo() {
		return moneyInfo_;
	}

	public void SetMoneyInfo(tellalix.protocol.player_money_info value) {
		moneyInfo_ = value;
	}


}

/// <summary>
/// Answer message with only the Int16 result and a player_answer_info, laid out like the invite
/// answer.
/// </summary>
public class gc_ls_player_clan_invite_reply_ans : IObjectBase {
	private Int16 result_;
	private player_answer_info answerInfo_ = new player_answer_info();

	public gc_ls_player_clan_invite_reply_ans() {}
	public gc_ls_player_clan_invite_reply_ans(gc_ls_player_clan_invite_reply_ans from) { MergeFrom(from); }

	private static TypeInfo gc_ls_player_clan_invite_reply_ansTypeInfo_ = new TypeInfo((System.UInt32)86590531, 1, "tellalix.protocol.gc_ls_player_clan_invite_reply_ans");
	public static TypeInfo StaticTypeInfo() { return gc_ls_player_clan_invite_reply_ansTypeInfo_; }
	public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo();}
	public IObjectBase NewInstance() { return new gc_ls_player_clan_invite_reply_ans(); }
	public IObjectBase Clone() { return new gc_ls_player_clan_invite_reply_ans(this); }

	public void Clear() {
		result_ = 0;
		answerInfo_.Clear();
	}

	public bool Initialized() { return true; }
	public Int32 Size() {
		Int32 size = 0;
		size += SpringCat.NET.Wave.Internal.Size(result_);
		size += SpringCat.NET.Wave.Internal.Size((IObjectBase)answerInfo_);
		return size;
	}

	public void CopyFrom(IObjectBase from) { CopyFrom((gc_ls_player_clan_invite_reply_ans)from); }
	public void CopyFrom(gc_ls_player_clan_invite_reply_ans from) {
		if(ReferenceEquals(from, this)) return;
		Clear();
		MergeFrom(from);
	}

	public void MergeFrom(IObjectBase from) { MergeFrom((gc_ls_player_clan_invite_reply_ans)from); }
	public void MergeFrom(gc_ls_player_clan_invite_reply_ans from) {
		if(ReferenceEquals(from, this)) return;
		SetResult(from.GetResult());
		SetAnswerInfo(from.GetAnswerInfo());
	}

	/// <summary>
	/// Writes the result before the nested answer, as Size counts them.
	/// </summary>
	public Boolean Serialize(System.IO.Stream stream) {
		var stream_ = new System.IO.BinaryWriter(stream);
		if(!SpringCat.NET.Wave.Internal.Serialize(stream_, result_)) return false;
		if(!SpringCat.NET.Wave.Internal.Serialize(stream_, (IObjectBase)answerInfo_)) return false;
		return true;
	}

	/// <summary>
	/// A false return after the first read leaves result_ updated while answerInfo_ may be only
	/// partly read.
	/// </summary>
	public Boolean Deserialize(System.IO.Stream stream) {
		var stream_ = new System.IO.BinaryReader(stream);
		if(!SpringCat.NET.Wave.Internal.Deserialize(stream_, out result_)) return false;
		if(!SpringCat.NET.Wave.Internal.Deserialize(stream_, (IObjectBase)answerInfo_)) return false;
		return true;
	}

	public System.Int16 GetResult() {
		return result_;
	}

	public void SetResult(System.Int16 value) {
		result_ = value;
	}

	public tellalix.protocol.player_answer_info GetAnswerInfo() {
		return answerInfo_;
	}

	public void SetAnswerInfo(tellalix.protocol.player_answer_info value) {
		answerInfo_ = value;
	}


}

/// <summary>
/// Request message with the same requestInfo_ and moneyInfo_ layout, distinguished from the others
/// only by its TypeInfo.
/// </summary>
public class gc_ls_player_notice_message_req : IObjectBase {
	private player_request_info requestInfo_ = new player_request_info();
	private player_money_info moneyInfo_ = new player_money_info();

	public gc_ls_player_notice_message_req() {}
	public gc_ls_player_notice_message_req(gc_ls_player_notice_message_req from) { MergeFrom(from); }

	private static TypeInfo gc_ls_player_notice_message_reqTypeInfo_ = new TypeInfo((System.UInt32)111043681, 1, "tellalix.protocol.gc_ls_player_notice_message_req");
	public static TypeInfo StaticTypeInfo() { return gc_ls_player_notice_message_reqTypeInfo_; }
	public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo();}
	public IObjectBase NewInstance() { return new gc_ls_player_notice_message_req(); }
	public IObjectBase Clone() { return new gc_ls_player_notice_message_req(this); }

	public void Clear() {
		requestInfo_.Clear();
		moneyInfo_.Clear();
	}

	public bool Initialized() { return true; }
	public Int32 Size() {
		Int32 size = 0;
		size += SpringCat.NET.Wave.Internal.Size((IObjectBase)requestInfo_);
		size += SpringCat.NET.Wave.Internal.Size((IObjectBase)moneyInfo_);
		return size;
	}

	public void CopyFrom(IObjectBase from) { CopyFrom((gc_ls_player_notice_message_req)from); }
	public void CopyFrom(gc_ls_player_notice_message_req from) {
		if(ReferenceEquals(from, this)) return;
		Clear();
		MergeFrom(from);
	}

	public void MergeFrom(IObjectBase from) { MergeFrom((gc_ls_player_notice_message_req)from); }
	public void MergeFrom(gc_ls_player_notice_message_req from) {
		if(ReferenceEquals(from, this)) return;
		SetRequestInfo(from.GetRequestInfo());
		SetMoneyInfo(from.GetMoneyInfo());
	}

	/// <summary>
	/// Stops at the first failed write, so a false result means the stream may hold only
	/// requestInfo_.
	/// </summary>
	public Boolean Serialize(System.IO.Stream stream) {
		var stream_ = new System.IO.BinaryWriter(stream);
		if(!SpringCat.NET.Wave.Internal.Serialize(stream_, (IObjectBase)requestInfo_)) return false;
		if(!SpringCat.NET.Wave.Internal.Serialize(stream_, (IObjectBase)moneyInfo_)) return false;
		return true;
	}

	public Boolean Deserialize(System.IO.Stream stream) {
		var stream_ = new System.IO.BinaryReader(stream);
		if(!SpringCat.NET.Wave.Internal.Deserialize(stream_, (IObjectBase)requestInfo_)) return false;
		if(!SpringCat.NET.Wave.Internal.Deserialize(stream_, (IObjectBase)moneyInfo_)) return false;
		return true;
	}

	public tellalix.protocol.player_request_info GetRequestInfo() {
		return requestInfo_;
	}

	public void SetRequestInfo(tellalix.protocol.player_request_info value) {
		requestInfo_ = value;
	}

	public tellalix.protocol.player_money_info GetMoneyInfo() {
		return moneyInfo_;
	}

	public void SetMoneyInfo(tellalix.protocol.player_money_info value) {
		moneyInfo_ = value;
	}


}

/// <summary>
/// Answer message with an Int16 result, a player_answer_info and a game_notice_info_list; the
/// list's own encoding is handled by its Size and Serialize.
/// </summary>
public class gc_ls_player_notice_message_ans : IObjectBase {
	private Int16 result_;
	private player_answer_info answerInfo_ = new player_answer_info();
	/// <summary>
	/// Starts as an empty list object, and Clear empties this same instance rather than replacing
	/// it.
	/// </summary>
	private game_notice_info_list noticeInfoList_ = new game_notice_info_list();

	public gc_ls_player_notice_message_ans() {}
	public gc_ls_player_notice_message_ans(gc_ls_player_notice_message_ans from) { MergeFrom(from); }

	private static TypeInfo gc_ls_player_notice_message_ansTypeInfo_ = new TypeInfo((System.UInt32)111041779, 1, "tellalix.protocol.gc_ls_player_notice_message_ans");
	public static TypeInfo StaticTypeInfo() { return gc_ls_player_notice_message_ansTypeInfo_; }
	public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo();}
	public IObjectBase NewInstance() { return new gc_ls_player_notice_message_ans(); }
	public IObjectBase Clone() { return new gc_ls_player_notice_message_ans(this); }

	public void Clear() {
		result_ = 0;
		answerInfo_.Clear();
		noticeInfoList_.Clear();
	}

	public bool Initialized() { return true; }
	public Int32 Size() {
		Int32 size = 0;
		size += SpringCat.NET.Wave.Internal.Size(result_);
		size += SpringCat.NET.Wave.Internal.Size((IObjectBase)answerInfo_);
		// The list's size comes from the nested object, so any count prefix it writes is included
		// there, not here.
		size += SpringCat.NET.Wave.Internal.Size((IObjectBase)noticeInfoList_);
		return size;
	}

	public void CopyFrom(IObjectBase from) { CopyFrom((gc_ls_player_notice_message_ans)from); }
	public void CopyFrom(gc_ls_player_notice_message_ans from) {
		if(ReferenceEquals(from, this)) return;
		Clear();
		MergeFrom(from);
	}

	public void MergeFrom(IObjectBase from) { MergeFrom((gc_ls_player_notice_message_ans)from); }
	public void MergeFrom(gc_ls_player_notice_message_ans from) {
		if(ReferenceEquals(from, this)) return;
		SetResult(from.GetResult());
		SetAnswerInfo(from.GetAnswerInfo());
		// Takes the source's list object by reference, so both messages then hold one list.
		SetNoticeInfoList(from.GetNoticeInfoList());
	}

	/// <summary>
	/// Writes the result, the answer and the notice list in that order, and returns false at the
	/// first failure.
	/// </summary>
	public Boolean Serialize(System.IO.Stream stream) {
		var stream_ = new System.IO.BinaryWriter(stream);
		if(!SpringCat.NET.Wave.Internal.Serialize(stream_, result_)) return false;
		if(!SpringCat.NET.Wave.Internal.Serialize(stream_, (IObjectBase)answerInfo_)) return false;
		if(!SpringCat.NET.Wave.Internal.Serialize(stream_, (IObjectBase)noticeInfoList_)) return false;
		return true;
	}

	/// <summary>
	/// Reads the notice list last into the existing list object, the same order as Serialize.
	/// </summary>
	public Boolean Deserialize(System.IO.Stream stream) {
		var stream_ = new System.IO.BinaryReader(stream);
		if(!SpringCat.NET.Wave.Internal.Deserialize(stream_, out result_)) return false;
		if(!SpringCat.NET.Wave.Internal.Deserialize(stream_, (IObjectBase)answerInfo_)) return false;
		if(!SpringCat.NET.Wave.Internal.Deserialize(stream_, (IObjectBase)noticeInfoList_)) return false;
		return true;
	}

	public System.Int16 GetResult() {
		return result_;
	}

	public void SetResult(System.Int16 value) {
		result_ = value;
	}

	public tellalix.protocol.player_answer_info GetAnswerInfo() {
		return answerInfo_;
	}

	public void SetAnswerInfo(tellalix.protocol.player_answer_info value) {
		answerInfo_ = value;
	}

	public tellalix.protocol.game_notice_info_list GetNoticeInfoList() {
		return noticeInfoList_;
	}

	/// <summary>
	/// Replaces the held list with the caller's instance; later edits to that instance show up in
	/// this message's Size and Serialize.
	/// </summary>
	public void SetNoticeInfoList(tellalix.protocol.game_notice_info_list value) {
		noticeInfoList_ = value;
	}


}

} // namespace protocol

} // namespace tellalix
