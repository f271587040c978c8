/*
 * Defines three login and logout messages. Each carries a nested request or answer object and a
 * dictionary of strings keyed by short, and the answer also has a short result. Size, Serialize
 * and Deserialize share one layout for the dictionary: a uint entry count, then a short key and a
 * string for each entry. The login pair handles strings through the Internal Unicode helpers, the
 * logout request through the UTF8 helpers, and each Size uses the matching sizer. MergeFrom adds
 * or overwrites dictionary entries by key, so CopyFrom clears first to drop keys the source lacks.
 */
using SpringCat.NET.Wave;
using System.IO;
using tellalix;    
using System.Collections.Generic;














namespace tellalix.protocol {
public class gc_ls_player_login_req : IObjectBase
{
	private player_request_info requestInfo_ = new player_request_info();
	/// <summary>
	/// Text keyed by short; SetTextTable uses the indexer, so a later value for a key replaces the
	/// earlier one.
	/// </summary>
	private Dictionary<short, string> textTable_ = new Dictionary<short, string> ();

	public gc_ls_player_login_req() {
	}
	public gc_ls_player_login_req(gc_ls_player_login_req from) {
		MergeFrom(from);
	}
	
	private static TypeInfo gc_ls_player_login_reqTypeInfo_  = new TypeInfo(192597169, 1, "tellalix.protocol.gc_ls_player_login_req");
	public static TypeInfo StaticTypeInfo() {
		return gc_ls_player_login_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo() {
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance() {
		return new gc_ls_player_login_req();
	}
	public IObjectBase Clone() {
		return new gc_ls_player_login_req(this);
	}
	public void Clear() {
		requestInfo_.Clear();
		textTable_.Clear();
	}
	public bool Initialized() {
		return true;
	}
	public int Size() {
		int size = 0;
		size += Internal.Size(requestInfo_);
		// 4 bytes for the uint entry count written before the entries.
		size += 4;
		// 2 bytes per short key; with three entries the table costs 4 + 6 bytes plus the three
		// string sizes the Unicode sizer reports.
		size += 2 * textTable_.Count;
		foreach(var entry in textTable_)
		{
			size += Internal.SizeUnicodeString(entry.Value);
		}
		return size;
	}
	public void CopyFrom(IObjectBase from) {
		CopyFrom((gc_ls_player_login_req)from);
	}
	public void CopyFrom(gc_ls_player_login_req from) {
		if(ReferenceEquals(from, this))
		{
			return;
		}
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from) {
		MergeFrom((gc_ls_player_login_req)from);
	}	
	public void MergeFrom(gc_ls_player_login_req from) {
		if(ReferenceEquals(from, this))
		{
			return;
		}
		SetRequestInfo(from.GetRequestInfo());
		// Entries go in one at a time, so keys present here but absent in the source stay, and
		// shared keys take the source's value.
		foreach(var entry in from.GetTextTable())
		{
			SetTextTable(entry.Key, entry.Value);
		}
	}
	public bool Serialize(Stream stream) {
		BinaryWriter binaryWriter = new BinaryWriter(stream);
		if(!Internal.Serialize(binaryWriter, requestInfo_))
		{
			return false;
		}
		
		
		// The count goes first so Deserialize knows how many key/string pairs follow; an empty
		// table writes only this count.
		uint textTable_size = (uint)textTable_.Count;
		if(!Internal.Serialize(binaryWriter, textTable_size))
		{
			return false;
		}
		foreach(var entry in textTable_)
		{
			
			// Each entry is written key first, then string, in the dictionary's enumeration order.
			if(!Internal.Serialize(binaryWriter, entry.Key))
			{
				return false;
			}
			if(!Internal.SerializeUnicodeString(binaryWriter, entry.Value))
			{
				return false;
			}
		}
		
		return true;
	}
	public bool Deserialize(Stream stream) {
		BinaryReader binaryReader = new BinaryReader(stream);
		if(!Internal.Deserialize(binaryReader, requestInfo_))
		{
			return false;
		}
		
		
		uint textTable_size = 0;
		// The table is not cleared before reading, so entries read here are added to any already
		// present.
		if(!Internal.Deserialize(binaryReader, out textTable_size))
		{
			return false;
		}
		// Loops exactly the count read; zero reads nothing more, and a failed key or string read
		// returns false, keeping the entries added so far.
		for(uint textTable_i = 0; textTable_i < textTable_size; ++textTable_i)
		{
			short textTable_key;
			if(!Internal.Deserialize(binaryReader, out textTable_key))
			{
				return false;
			}
			string textTable_value;
			if(!Internal.DeserializeUnicodeString(binaryReader, out textTable_value))
			{
				return false;
			}
			// Duplicate keys in the stream collapse to the last value read.
			SetTextTable(textTable_key, textTable_value);
		}
		return true;
	}

		public player_request_info GetRequestInfo()
		{
			return requestInfo_;
		}
		public void SetRequestInfo(player_request_info value)
		{
			requestInfo_ = value;
		}
		public Dictionary<short, string> GetTextTable()
		{
			return textTable_;
		}
		/// <summary>
		/// Returns false and sets value to null when the key is absent.
		/// </summary>
		public bool GetTextTable(short key, out string value)
		{
			return textTable_.TryGetValue(key, out value);
		}
		public string GetTextTable(short key)
		{
			string value = string.Empty;
			// TryGetValue leaves value null on a miss, so this reassignment makes a missing key
			// give string.Empty rather than null.
			if (!textTable_.TryGetValue(key, out value)) value = string.Empty;
			return value;
		}
		/// <summary>
		/// The indexer adds or overwrites; MergeFrom and Deserialize both fill the table through
		/// this method.
		/// </summary>
		public void SetTextTable(short key, string value)
		{
			textTable_[key] = value;
		}
};
}





namespace tellalix.protocol {
/// <summary>
/// Answer message: a short result, answer info, then the same text table layout as the login
/// request.
/// </summary>
public class gc_ls_player_login_ans : IObjectBase
{
	
	
	private short result_;
	private player_answer_info answerInfo_ = new player_answer_info();
	private Dictionary<short, string> textTable_ = new Dictionary<short, string> ();

	public gc_ls_player_login_ans() {
		
	}
	public gc_ls_player_login_ans(gc_ls_player_login_ans from) {
		MergeFrom(from);
	}
	
	private static TypeInfo gc_ls_player_login_ansTypeInfo_  = new TypeInfo(192607267, 1, "tellalix.protocol.gc_ls_player_login_ans");
	public static TypeInfo StaticTypeInfo() {
		return gc_ls_player_login_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo() {
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance() {
		return new gc_ls_player_login_ans();
	}
	public IObjectBase Clone() {
		return new gc_ls_player_login_ans(this);
	}
	public void Clear() {
		result_ = 0;
		answerInfo_.Clear();
		textTable_.Clear();
	}
	public bool Initialized() {
		return true;
	}
	public int Size() {
		int size = 0;
		size += Internal.Size(result_);
		size += Internal.Size(answerInfo_);
		// The same table cost as the request: 4 for the count and 2 per key, after the result and
		// answer info sizes.
		size += 4;
		size += 2 * textTable_.Count;
		foreach(var entry in textTable_)
		{
			size += Internal.SizeUnicodeString(entry.Value);
		}
		return size;
	}
	public void CopyFrom(IObjectBase from) {
		CopyFrom((gc_ls_player_login_ans)from);
	}
	public void CopyFrom(gc_ls_player_login_ans from) {
		if(ReferenceEquals(from, this))
		{
			return;
		}
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from) {
		MergeFrom((gc_ls_player_login_ans)from);
	}	
	/// <summary>
	/// Result and answer info are replaced outright, while table entries merge by key as in the
	/// request.
	/// </summary>
	public void MergeFrom(gc_ls_player_login_ans from) {
		if(ReferenceEquals(from, this))
		{
			return;
		}
		SetResult(from.GetResult());
		SetAnswerInfo(from.GetAnswerInfo());
		foreach(var entry in from.GetTextTable())
		{
			SetTextTable(entry.Key, entry.Value);
		}
	}
	public bool Serialize(Stream stream) {
		BinaryWriter binaryWriter = new BinaryWriter(stream);
		if(!Internal.Serialize(binaryWriter, result_))
		{
			return false;
		}
		if(!Internal.Serialize(binaryWriter, answerInfo_))
		{
			return false;
		}
		
		
		uint textTable_size = (uint)textTable_.Count;
		if(!Internal.Serialize(binaryWriter, textTable_size))
		{
			return false;
		}
		foreach(var entry in textTable_)
		{
			
			if(!Internal.Serialize(binaryWriter, entry.Key))
			{
				return false;
			}
			if(!Internal.SerializeUnicodeString(binaryWriter, entry.Value))
			{
				return false;
			}
		}
		
		return true;
	}
	public bool Deserialize(Stream stream) {
		BinaryReader binaryReader = new BinaryReader(stream);
		// result_ is read before the nested answer and the table, matching the write order.
		if(!Internal.Deserialize(binaryReader, out result_))
		{
			return false;
		}
		if(!Internal.Deserialize(binaryReader, answerInfo_))
		{
			return false;
		}
		
		
		uint textTable_size = 0;
		if(!Internal.Deserialize(binaryReader, out textTable_size))
		{
			return false;
		}
		for(uint textTable_i = 0; textTable_i < textTable_size; ++textTable_i)
		{
			short textTable_key;
			if(!Internal.Deserialize(binaryReader, out textTable_key))
			{
				return false;
			}
			string textTable_value;
			if(!Internal.DeserializeUnicodeString(binaryReader, out textTable_value))
			{
				return false;
			}
			SetTextTable(textTable_key, textTable_value);
		}
		return true;
	}

		public short GetResult()
		{
			return result_;
		}
		public void SetResult(short value)
		{
			result_ = value;
		}
		public player_answer_info GetAnswerInfo()
		{
			return answerInfo_;
		}
		public void SetAnswerInfo(player_answer_info value)
		{
			answerInfo_ = value;
		}
		public Dictionary<short, string> GetTextTable()
		{
			return textTable_;
		}
		public bool GetTextTable(short key, out string value)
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
			textTable_[key] = value;
		}
};
}





namespace tellalix.protocol {
/// <summary>
/// Same fields and stream order as gc_ls_player_login_req, but strings go through the UTF8 helpers
/// instead of the Unicode ones.
/// </summary>
public class gc_ls_player_logout_req : IObjectBase
{
	private player_request_info requestInfo_ = new player_request_info();
	private Dictionary<short, string> textTable_ = new Dictionary<short, string> ();

	public gc_ls_player_logout_req() {
	}
	public gc_ls_player_logout_req(gc_ls_player_logout_req from) {
		MergeFrom(from);
	}
	
	private static TypeInfo gc_ls_player_logout_reqTypeInfo_  = new TypeInfo(258223873, 1, "tellalix.protocol.gc_ls_player_logout_req");
	public static TypeInfo StaticTypeInfo() {
		return gc_ls_player_logout_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo() {
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance() {
		return new gc_ls_player_logout_req();
	}
	public IObjectBase Clone() {
		return new gc_ls_player_logout_req(this);
	}
	public void Clear() {
		requestInfo_.Clear();
		textTable_.Clear();
	}
	public bool Initialized() {
		return true;
	}
	public int Size() {
		int size = 0;
		size += Internal.Size(requestInfo_);
		size += 4;
		size += 2 * textTable_.Count;
		foreach(var entry in textTable_)
		{
			// Uses the UTF8 sizer to stay paired with SerializeUTF8String and
			// DeserializeUTF8String in this class.
			size += Internal.SizeUTF8String(entry.Value);
		}
		return size;
	}
	public void CopyFrom(IObjectBase from) {
		CopyFrom((gc_ls_player_logout_req)from);
	}
	public void CopyFrom(gc_ls_player_logout_req from) {
		if(ReferenceEquals(from, this))
		{
			return;
		}
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from) {
		MergeFrom((gc_ls_player_logout_req)from);
	}	
	public void MergeFrom(gc_ls_player_logout_req from) {
		if(ReferenceEquals(from, this))
		{
			return;
		}
		SetRequestInfo(from.GetRequestInfo());
		foreach(var entry in from.GetTextTable())
		{
			SetTextTable(entry.Key, entry.Value);
		}
	}
	public bool Serialize(Stream stream) {
		BinaryWriter binaryWriter = new BinaryWriter(stream);
		if(!Internal.Serialize(binaryWriter, requestInfo_))
		{
			return false;
		}
		
		
		uint textTable_size = (uint)textTable_.Count;
		if(!Internal.Serialize(binaryWriter, textTable_size))
		{
			return false;
		}
		foreach(var entry in textTable_)
		{
			
			if(!Internal.Serialize(binaryWriter, entry.Key))
			{
				return false;
			}
			// The string encoding here must match the helper Deserialize uses below, since the two
			// read and write the same bytes.
			if(!Internal.SerializeUTF8String(binaryWriter, entry.Value))
			{
				return false;
			}
		}
		
		return true;
	}
	public bool Deserialize(Stream stream) {
		BinaryReader binaryReader = new BinaryReader(stream);
		if(!Internal.Deserialize(binaryReader, requestInfo_))
		{
			return false;
		}
		
		
		uint textTable_size = 0;
		if(!Internal.Deserialize(binaryReader, out textTable_size))
		{
			return false;
		}
		for(uint textTable_i = 0; textTable_i < textTable_size; ++textTable_i)
		{
			short textTable_key;
			if(!Internal.Deserialize(binaryReader, out textTable_key))
			{
				return false;
			}
			string textTable_value;
			// The UTF8 reader mirrors the writer above; each pair read adds or replaces one key.
			if(!Internal.DeserializeUTF8String(binaryReader, out textTable_value))
			{
				return false;
			}
			SetTextTable(textTable_key, textTable_value);
		}
		return true;
	}

		public player_request_info GetRequestInfo()
		{
			return requestInfo_;
		}
		public void SetRequestInfo(player_request_info value)
		{
			requestInfo_ = value;
		}
		public Dictionary<short, string> GetTextTable()
		{
			return textTable_;
		}
		public bool GetTextTable(short key, out string value)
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
			textTable_[key] = value;
		}
};
}
