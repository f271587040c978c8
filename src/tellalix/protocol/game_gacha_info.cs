/*
 * Describes one gacha entry in four parts: an int property table, two short lists and a string
 * table keyed by short. The nested enums name keys and values, but no member of this class refers
 * to them. Serialize writes the parts in a fixed order (properties, gradeList_, cardList_, text),
 * each prefixed by a uint count. Deserialize must read them in that same order, and Size sums the
 * same layout. MergeFrom overwrites table entries by key but appends list contents, so merging
 * twice duplicates list items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
public class game_gacha_info : IObjectBase
{
	/// <summary>
	/// Members mix constants from prop with literal numbers. Like any enum without a stated base
	/// type, their values are int, so using a member with the short-keyed accessors below needs an
	/// explicit cast.
	/// </summary>
	public enum PropType
	{
		AMOUNT = prop.cost_count,
		CLOVER_CASH = prop.with_clover,
		CURRENCY_TYPE = prop.cost_no,
		GACHAPON_TYPE = 25030,
		LUCKY_POINT = prop.lucky_point,
		TAG = 25031,
		TAG_EXPIRED = prop.expire_in_sec,
	}
	// Text keys.
	public enum TextType
	{
		BACKGROUND = prop.background_url,
		TAG = 25032,
	}
	// Values of PropType.CURRENCY_TYPE: the money key that pays for the draw.
	public enum CurrencyType
	{
		CURRENCY_CLOVER = prop.clover,
		CURRENCY_COIN = prop.coin,
		CURRENCY_COUPON = prop.gacha_point,
		CURRENCY_STAR = prop.trophy,
	}
	public enum KEYS
	{
		GACHA_COUPON_CONVERSION_KEY = 25033,
	}
	// constructor
	public game_gacha_info()
	{
	}

	// copy constructor
	public game_gacha_info(game_gacha_info from)
	{
		MergeFrom(from);
	}

	// RTTI
	private static TypeInfo game_gacha_infoTypeInfo_ = new TypeInfo(26001087, 1, "tellalix.protocol.game_gacha_info");
	public static TypeInfo StaticTypeInfo()
	{
		return game_gacha_infoTypeInfo_;
	}

	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}

	public IObjectBase NewInstance()
	{
		return new game_gacha_info();
	}

	public IObjectBase Clone()
	{
		return new game_gacha_info(this);
	}

	// fields
	private Dictionary<short, int> propTable_ = new Dictionary<short, int>();

	/// <summary>
	/// Starts as an empty array rather than null, so the Length-based code in Size and MergeFrom
	/// works on a new object.
	/// </summary>
	private short[] gradeList_ = new short[]{};

	private short[] cardList_ = new short[]{};

	private Dictionary<short, string> textTable_ = new Dictionary<short, string>();

	// methods
	public void Clear()
	{
		propTable_.Clear();
		// Resizing to zero gives an empty array and keeps the field non-null.
		Array.Resize(ref gradeList_, 0);
		Array.Resize(ref cardList_, 0);
		textTable_.Clear();
	}

	public bool Initialized()
	{
		return true;
	}

	public int Size()
	{
		int size = 0;
		size += 4; // length
		size += 2 * propTable_.Count;
		size += 4 * propTable_.Count;
		size += 4; // length
		// Example: with empty tables, no cards and two grades, Size is 16 bytes of counts plus 4
		// for the grades, 20 in all.
		size += 2 * gradeList_.Length;
		size += 4; // length
		size += 2 * cardList_.Length;
		size += 4; // length
		// Text values vary in length, so after adding 2 bytes per key, each value is measured with
		// SizeUnicodeString.
		size += 2 * textTable_.Count;
		foreach (KeyValuePair<short, string> textTable_in_loop in textTable_)
		{
			size += Internal.SizeUnicodeString(textTable_in_loop.Value);
		}
		return size;
	}

	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((game_gacha_info)from);
	}

	public void CopyFrom(game_gacha_info from)
	{
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}

	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((game_gacha_info)from);
	}

	public void MergeFrom(game_gacha_info from)
	{
		if (from == this) return;
		foreach (KeyValuePair<short, int> propTable_item in from.GetPropTable())
		{
			SetPropTable(propTable_item.Key, propTable_item.Value);
		}
		int gradeList__index = gradeList_.Length;
		// Lists are appended, not replaced: merging [1,2] into [3] gives gradeList_ = [3,1,2]. The
		// self-check above keeps a list from being appended to itself.
		Array.Resize(ref gradeList_, gradeList__index + from.gradeList_.Length);
		Array.Copy(from.gradeList_, 0, gradeList_, gradeList__index, from.gradeList_.Length);
		int cardList__index = cardList_.Length;
		Array.Resize(ref cardList_, cardList__index + from.cardList_.Length);
		Array.Copy(from.cardList_, 0, cardList_, cardList__index, from.cardList_.Length);
		foreach (KeyValuePair<short, string> textTable_item in from.GetTextTable())
		{
			SetTextTable(textTable_item.Key, textTable_item.Value);
		}
	}

	public bool Serialize(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		uint __propTable_count = (uint)propTable_.Count;
		if (!Internal.Serialize(writer, __propTable_count)) return false;
		foreach (KeyValuePair<short, int> propTable_item in propTable_)
		{
			if (!Internal.Serialize(writer, propTable_item.Key)) return false;
			if (!Internal.Serialize(writer, propTable_item.Value)) return false;
		}
		// The order of the sections here must match Deserialize exactly, because only counts and
		// values are written, with nothing to mark where one section ends.
		uint __gradeList_count = (uint)gradeList_.Length;
		if (!Internal.Serialize(writer, __gradeList_count)) return false;
		for (uint gradeList__index = 0u; gradeList__index < __gradeList_count; gradeList__index++)
		{
			if (!Internal.Serialize(writer, gradeList_[gradeList__index])) return false;
		}
		uint __cardList_count = (uint)cardList_.Length;
		if (!Internal.Serialize(writer, __cardList_count)) return false;
		for (uint cardList__index = 0u; cardList__index < __cardList_count; cardList__index++)
		{
			if (!Internal.Serialize(writer, cardList_[cardList__index])) return false;
		}
		uint __textTable_count = (uint)textTable_.Count;
		if (!Internal.Serialize(writer, __textTable_count)) return false;
		foreach (KeyValuePair<short, string> textTable_item in textTable_)
		{
			if (!Internal.Serialize(writer, textTable_item.Key)) return false;
			if (!Internal.SerializeUnicodeString(writer, textTable_item.Value)) return false;
		}

		return true;
	}

	public bool Deserialize(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		uint __propTable_count = 0u;
		if (!Internal.Deserialize(reader, out __propTable_count)) return false;
		for (uint __propTable_i = 0u; __propTable_i < __propTable_count; __propTable_i++)
		{
			short propTable_key = 0;
			if (!Internal.Deserialize(reader, out propTable_key)) return false;
			int propTable_value = 0;
			if (!Internal.Deserialize(reader, out propTable_value)) return false;
			SetPropTable(propTable_key, propTable_value);
		}
		uint __gradeList_count = 0u;
		if (!Internal.Deserialize(reader, out __gradeList_count)) return false;
		// Items are collected in a list and assigned only after the whole list is read, so a
		// failed read leaves gradeList_ as it was. Unlike the tables, the list is replaced rather
		// than appended to.
		List<short> gradeList__items = new List<short>();
		for (uint gradeList__index = 0u; gradeList__index < __gradeList_count; gradeList__index++)
		{
			short gradeList__item = 0;
			if (!Internal.Deserialize(reader, out gradeList__item)) return false;
			gradeList__items.Add(gradeList__item);
		}
		gradeList_ = gradeList__items.ToArray();
		uint __cardList_count = 0u;
		if (!Internal.Deserialize(reader, out __cardList_count)) return false;
		List<short> cardList__items = new List<short>();
		for (uint cardList__index = 0u; cardList__index < __cardList_count; cardList__index++)
		{
			short cardList__item = 0;
			if (!Internal.Deserialize(reader, out cardList__item)) return false;
			cardList__items.Add(cardList__item);
		}
		cardList_ = cardList__items.ToArray();
		uint __textTable_count = 0u;
		if (!Internal.Deserialize(reader, out __textTable_count)) return false;
		for (uint __textTable_i = 0u; __textTable_i < __textTable_count; __textTable_i++)
		{
			short textTable_key = 0;
			if (!Internal.Deserialize(reader, out textTable_key)) return false;
			string textTable_value = "";
			// A failed string read returns false after the property table and both lists have
			// already been updated.
			if (!Internal.DeserializeUnicodeString(reader, out textTable_value)) return false;
			SetTextTable(textTable_key, textTable_value);
		}

		return true;
	}

	public Dictionary<short, int> GetPropTable()
	{
		return propTable_;
	}

	public bool GetPropTable(short key, out int value)
	{
		return propTable_.TryGetValue(key, out value);
	}

	public int GetPropTable(short key)
	{
		int value = 0;
		propTable_.TryGetValue(key, out value);
		return value;
	}

	public void SetPropTable(short key, int value)
	{
		propTable_[key] = value;
	}

	public short[] GetGradeList()
	{
		return gradeList_;
	}

	public short GetGradeList(int index)
	{
		// Throws IndexOutOfRangeException for an index outside 0..Length-1.
		return gradeList_[index];
	}

	public void SetGradeList(int index, short value)
	{
		gradeList_[index] = value;
	}

	public void SetGradeList(short[] value)
	{
		// Stores the caller's array itself, so later changes to that array show here. Passing null
		// makes the Length reads in Size, Serialize and MergeFrom throw.
		gradeList_ = value;
	}

	public void AddGradeList(short value)
	{
		// Each call allocates an array one longer and copies the old items, so adding n items one
		// at a time copies about n²/2 elements.
		Array.Resize(ref gradeList_, gradeList_.Length + 1);
		gradeList_[gradeList_.Length - 1] = value;
	}

	public short[] GetCardList()
	{
		return cardList_;
	}

	public short GetCardList(int index)
	{
		return cardList_[index];
	}

	public void SetCardList(int index, short value)
	{
		cardList_[index] = value;
	}

	public void SetCardList(short[] value)
	{
		cardList_ = value;
	}

	public void AddCardList(short value)
	{
		Array.Resize(ref cardList_, cardList_.Length + 1);
		cardList_[cardList_.Length - 1] = value;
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
		// TryGetValue sets value to null on a miss, so it is reset here to make a missing key read
		// as an empty string.
		if (!textTable_.TryGetValue(key, out value)) value = string.Empty;
		return value;
	}

	public void SetTextTable(short key, string value)
	{
		textTable_[key] = value;
	}
}
}
