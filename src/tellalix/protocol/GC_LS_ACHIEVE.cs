/*
 * Defines four achievement messages. The two requests each carry player request info and player
 * money info. The two answers each carry a short result and player answer info: one adds an
 * achievement table, the other adds achievement info and money info. Size, Serialize and
 * Deserialize walk each class's fields in one fixed order through Internal helpers, and the stream
 * methods stop at the first helper that returns false. CopyFrom clears and then calls MergeFrom,
 * and the copy constructor, and so Clone, also goes through MergeFrom, which hands each value from
 * the source's getters to this object's setters.
 */
using SpringCat.NET.Wave;
using System.IO;
using tellalix;    











namespace tellalix.protocol {
/// <summary>
/// Request message whose two nested fields are created when the object is, so a fresh instance can
/// be cleared, sized, serialized or filled by Deserialize straight away.
/// </summary>
public class gc_ls_player_achieve_req : IObjectBase
{
	private player_request_info requestInfo_ = new player_request_info();
	private player_money_info moneyInfo_ = new player_money_info();

	public gc_ls_player_achieve_req() {
	}
	/// <summary>
	/// Copy constructor: the fields start as new objects, then MergeFrom replaces each with what
	/// the source's getter returns; Clone relies on this path.
	/// </summary>
	public gc_ls_player_achieve_req(gc_ls_player_achieve_req from) {
		MergeFrom(from);
	}
	
	/// <summary>
	/// One static TypeInfo per class, and RuntimeTypeInfo returns the same object, so every
	/// instance reports one identity; the name string is the class's full namespace-qualified name.
	/// </summary>
	private static TypeInfo gc_ls_player_achieve_reqTypeInfo_  = new TypeInfo(106811553, 1, "tellalix.protocol.gc_ls_player_achieve_req");
	public static TypeInfo StaticTypeInfo() {
		return gc_ls_player_achieve_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo() {
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance() {
		return new gc_ls_player_achieve_req();
	}
	public IObjectBase Clone() {
		return new gc_ls_player_achieve_req(this);
	}
	/// <summary>
	/// Calls Clear on the nested objects instead of allocating new ones.
	/// </summary>
	public void Clear() {
		requestInfo_.Clear();
		moneyInfo_.Clear();
	}
	public bool Initialized() {
		return true;
	}
	/// <summary>
	/// Adds up the size Internal reports for each field, in the same order Serialize writes them,
	/// so a new field needs an entry here, in Serialize and in Deserialize.
	/// </summary>
	public int Size() {
		int size = 0;
		size += Internal.Size(requestInfo_);
		size += Internal.Size(moneyInfo_);
		return size;
	}
	public void CopyFrom(IObjectBase from) {
		// A non-null argument of another IObjectBase type makes this cast throw
		// InvalidCastException.
		CopyFrom((gc_ls_player_achieve_req)from);
	}
	public void CopyFrom(gc_ls_player_achieve_req from) {
		// The self check matters here: without it the object would Clear itself and then merge
		// from its own emptied fields.
		if(ReferenceEquals(from, this))
		{
			return;
		}
		// Clearing first means a copy ends up holding only the source's values, whatever this
		// object held before.
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from) {
		MergeFrom((gc_ls_player_achieve_req)from);
	}	
	public void MergeFrom(gc_ls_player_achieve_req from) {
		// Merging an object into itself is a no-op.
		if(ReferenceEquals(from, this))
		{
			return;
		}
		// Each field is replaced by whatever the source's getter returns, through this class's own
		// setters.
		SetRequestInfo(from.GetRequestInfo());
		SetMoneyInfo(from.GetMoneyInfo());
	}
	/// <summary>
	/// Writes requestInfo_ then moneyInfo_; a false from the first write returns before the second,
	/// and any bytes the first wrote stay on the stream.
	/// </summary>
	public bool Serialize(Stream stream) {
		BinaryWriter binaryWriter = new BinaryWriter(stream);
		if(!Internal.Serialize(binaryWriter, requestInfo_))
		{
			return false;
		}
		if(!Internal.Serialize(binaryWriter, moneyInfo_))
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// Reads into the existing nested objects in the order Serialize wrote them; on a false return,
	/// requestInfo_ may already hold new data while moneyInfo_ keeps its old state.
	/// </summary>
	public bool Deserialize(Stream stream) {
		BinaryReader binaryReader = new BinaryReader(stream);
		if(!Internal.Deserialize(binaryReader, requestInfo_))
		{
			return false;
		}
		if(!Internal.Deserialize(binaryReader, moneyInfo_))
		{
			return false;
		}
		return true;
	}

		public player_request_info GetRequestInfo()
		{
			return requestInfo_;
		}
		/// <summary>
		/// The setter stores the given object as is; MergeFrom and CopyFrom depend on it.
		/// </summary>
		public void SetRequestInfo(player_request_info value)
		{
			requestInfo_ = value;
		}
		public player_money_info GetMoneyInfo()
		{
			return moneyInfo_;
		}
		public void SetMoneyInfo(player_money_info value)
		{
			moneyInfo_ = value;
		}
};
}





namespace tellalix.protocol {
/// <summary>
/// Answer message: a short result code, then answer info and an achievement table, always in that
/// order on the stream.
/// </summary>
public class gc_ls_player_achieve_ans : IObjectBase
{
	
	
	/// <summary>
	/// Plain short with no Clear of its own, so Clear sets it to 0 and Deserialize fills it through
	/// an out argument.
	/// </summary>
	private short result_;
	private player_answer_info answerInfo_ = new player_answer_info();
	private player_achieve_table_info achieveTable_ = new player_achieve_table_info();

	public gc_ls_player_achieve_ans() {
		
	}
	public gc_ls_player_achieve_ans(gc_ls_player_achieve_ans from) {
		MergeFrom(from);
	}
	
	private static TypeInfo gc_ls_player_achieve_ansTypeInfo_  = new TypeInfo(106819635, 1, "tellalix.protocol.gc_ls_player_achieve_ans");
	public static TypeInfo StaticTypeInfo() {
		return gc_ls_player_achieve_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo() {
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance() {
		return new gc_ls_player_achieve_ans();
	}
	public IObjectBase Clone() {
		return new gc_ls_player_achieve_ans(this);
	}
	public void Clear() {
		result_ = 0;
		answerInfo_.Clear();
		achieveTable_.Clear();
	}
	public bool Initialized() {
		return true;
	}
	public int Size() {
		int size = 0;
		// The result's size is counted first because Serialize writes result_ before the nested
		// objects.
		size += Internal.Size(result_);
		size += Internal.Size(answerInfo_);
		size += Internal.Size(achieveTable_);
		return size;
	}
	public void CopyFrom(IObjectBase from) {
		CopyFrom((gc_ls_player_achieve_ans)from);
	}
	public void CopyFrom(gc_ls_player_achieve_ans from) {
		if(ReferenceEquals(from, this))
		{
			return;
		}
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from) {
		MergeFrom((gc_ls_player_achieve_ans)from);
	}	
	public void MergeFrom(gc_ls_player_achieve_ans from) {
		if(ReferenceEquals(from, this))
		{
			return;
		}
		// The result is copied by value, the two nested fields through their setters.
		SetResult(from.GetResult());
		SetAnswerInfo(from.GetAnswerInfo());
		SetAchieveTable(from.GetAchieveTable());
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
		if(!Internal.Serialize(binaryWriter, achieveTable_))
		{
			return false;
		}
		return true;
	}
	public bool Deserialize(Stream stream) {
		BinaryReader binaryReader = new BinaryReader(stream);
		// Reading result_ through out means it is overwritten even if later steps fail.
		if(!Internal.Deserialize(binaryReader, out result_))
		{
			return false;
		}
		if(!Internal.Deserialize(binaryReader, answerInfo_))
		{
			return false;
		}
		if(!Internal.Deserialize(binaryReader, achieveTable_))
		{
			return false;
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
		public player_achieve_table_info GetAchieveTable()
		{
			return achieveTable_;
		}
		public void SetAchieveTable(player_achieve_table_info value)
		{
			achieveTable_ = value;
		}
};
}





namespace tellalix.protocol {
/// <summary>
/// Carries the same fields, sizes and stream order as gc_ls_player_achieve_req; only the TypeInfo
/// tells the two classes apart.
/// </summary>
public class gc_ls_player_achieve_confirm_req : IObjectBase
{
	private player_request_info requestInfo_ = new player_request_info();
	private player_money_info moneyInfo_ = new player_money_info();

	public gc_ls_player_achieve_confirm_req() {
	}
	public gc_ls_player_achieve_confirm_req(gc_ls_player_achieve_confirm_req from) {
		MergeFrom(from);
	}
	
	/// <summary>
	/// Own number and name, distinct from the other request's, even though the field layout
	/// matches.
	/// </summary>
	private static TypeInfo gc_ls_player_achieve_confirm_reqTypeInfo_  = new TypeInfo(225520225, 1, "tellalix.protocol.gc_ls_player_achieve_confirm_req");
	public static TypeInfo StaticTypeInfo() {
		return gc_ls_player_achieve_confirm_reqTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo() {
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance() {
		return new gc_ls_player_achieve_confirm_req();
	}
	public IObjectBase Clone() {
		return new gc_ls_player_achieve_confirm_req(this);
	}
	public void Clear() {
		requestInfo_.Clear();
		moneyInfo_.Clear();
	}
	public bool Initialized() {
		return true;
	}
	public int Size() {
		int size = 0;
		size += Internal.Size(requestInfo_);
		size += Internal.Size(moneyInfo_);
		return size;
	}
	public void CopyFrom(IObjectBase from) {
		CopyFrom((gc_ls_player_achieve_confirm_req)from);
	}
	public void CopyFrom(gc_ls_player_achieve_confirm_req from) {
		if(ReferenceEquals(from, this))
		{
			return;
		}
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from) {
		MergeFrom((gc_ls_player_achieve_confirm_req)from);
	}	
	public void MergeFrom(gc_ls_player_achieve_confirm_req from) {
		if(ReferenceEquals(from, this))
		{
			return;
		}
		SetRequestInfo(from.GetRequestInfo());
		SetMoneyInfo(from.GetMoneyInfo());
	}
	public bool Serialize(Stream stream) {
		BinaryWriter binaryWriter = new BinaryWriter(stream);
		if(!Internal.Serialize(binaryWriter, requestInfo_))
		{
			return false;
		}
		if(!Internal.Serialize(binaryWriter, moneyInfo_))
		{
			return false;
		}
		return true;
	}
	public bool Deserialize(Stream stream) {
		BinaryReader binaryReader = new BinaryReader(stream);
		if(!Internal.Deserialize(binaryReader, requestInfo_))
		{
			return false;
		}
		if(!Internal.Deserialize(binaryReader, moneyInfo_))
		{
			return false;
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
		public player_money_info GetMoneyInfo()
		{
			return moneyInfo_;
		}
		public void SetMoneyInfo(player_money_info value)
		{
			moneyInfo_ = value;
		}
};
}





namespace tellalix.protocol {
/// <summary>
/// Answer with four fields; Clear, Size, MergeFrom, Serialize and Deserialize each handle them in
/// the order result_, answerInfo_, achieveInfo_, moneyInfo_.
/// </summary>
public class gc_ls_player_achieve_confirm_ans : IObjectBase
{
	
	
	private short result_;
	private player_answer_info answerInfo_ = new player_answer_info();
	private player_achieve_info achieveInfo_ = new player_achieve_info();
	private player_money_info moneyInfo_ = new player_money_info();

	public gc_ls_player_achieve_confirm_ans() {
		
	}
	public gc_ls_player_achieve_confirm_ans(gc_ls_player_achieve_confirm_ans from) {
		MergeFrom(from);
	}
	
	private static TypeInfo gc_ls_player_achieve_confirm_ansTypeInfo_  = new TypeInfo(225515251, 1, "tellalix.protocol.gc_ls_player_achieve_confirm_ans");
	public static TypeInfo StaticTypeInfo() {
		return gc_ls_player_achieve_confirm_ansTypeInfo_;
	}
	public TypeInfo RuntimeTypeInfo() {
		return StaticTypeInfo();
	}
	public IObjectBase NewInstance() {
		return new gc_ls_player_achieve_confirm_ans();
	}
	public IObjectBase Clone() {
		return new gc_ls_player_achieve_confirm_ans(this);
	}
	/// <summary>
	/// Result goes back to 0 and the three nested objects are cleared in place.
	/// </summary>
	public void Clear() {
		result_ = 0;
		answerInfo_.Clear();
		achieveInfo_.Clear();
		moneyInfo_.Clear();
	}
	public bool Initialized() {
		return true;
	}
	public int Size() {
		int size = 0;
		size += Internal.Size(result_);
		size += Internal.Size(answerInfo_);
		size += Internal.Size(achieveInfo_);
		size += Internal.Size(moneyInfo_);
		return size;
	}
	public void CopyFrom(IObjectBase from) {
		CopyFrom((gc_ls_player_achieve_confirm_ans)from);
	}
	public void CopyFrom(gc_ls_player_achieve_confirm_ans from) {
		if(ReferenceEquals(from, this))
		{
			return;
		}
		Clear();
		MergeFrom(from);
	}
	public void MergeFrom(IObjectBase from) {
		MergeFrom((gc_ls_player_achieve_confirm_ans)from);
	}	
	public void MergeFrom(gc_ls_player_achieve_confirm_ans from) {
		if(ReferenceEquals(from, this))
		{
			return;
		}
		SetResult(from.GetResult());
		SetAnswerInfo(from.GetAnswerInfo());
		SetAchieveInfo(from.GetAchieveInfo());
		SetMoneyInfo(from.GetMoneyInfo());
	}
	/// <summary>
	/// Stream order result_, answerInfo_, achieveInfo_, moneyInfo_; any false ends the write at
	/// that field.
	/// </summary>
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
		if(!Internal.Serialize(binaryWriter, achieveInfo_))
		{
			return false;
		}
		if(!Internal.Serialize(binaryWriter, moneyInfo_))
		{
			return false;
		}
		return true;
	}
	public bool Deserialize(Stream stream) {
		BinaryReader binaryReader = new BinaryReader(stream);
		// Reading stops at the first failure, so later fields keep their previous contents.
		if(!Internal.Deserialize(binaryReader, out result_))
		{
			return false;
		}
		if(!Internal.Deserialize(binaryReader, answerInfo_))
		{
			return false;
		}
		if(!Internal.Deserialize(binaryReader, achieveInfo_))
		{
			return false;
		}
		if(!Internal.Deserialize(binaryReader, moneyInfo_))
		{
			return false;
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
		public player_achieve_info GetAchieveInfo()
		{
			return achieveInfo_;
		}
		public void SetAchieveInfo(player_achieve_info value)
		{
			achieveInfo_ = value;
		}
		public player_money_info GetMoneyInfo()
		{
			return moneyInfo_;
		}
		/// <summary>
		/// Like the other setters, stores the given object directly.
		/// </summary>
		public void SetMoneyInfo(player_money_info value)
		{
			moneyInfo_ = value;
		}
};
}
