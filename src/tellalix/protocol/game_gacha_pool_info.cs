/*
 * Describes a gacha pool: an int property table, a string text table, a table of
 * game_card_ratio_info keyed by short, and two short lists for cards and grades. Serialize writes
 * these five sections in that order, each starting with a uint count, and Deserialize reads them
 * back in the same order. This section order differs from game_gacha_info, so the two layouts
 * cannot be swapped for each other. Size adds up the same sections, calling Internal.Size for each
 * nested ratio table. CopyFrom clears and then merges; MergeFrom overwrites table entries by key
 * and appends to the lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
public class game_gacha_pool_info : IObjectBase
{
	// constructor
	public game_gacha_pool_info()
	{
	}

	// copy constructor
	public game_gacha_pool_info(game_gacha_pool_info from)
	{
		MergeFrom(from);
	}

	// RTTI
	private static TypeInfo game_gacha_pool_infoTypeInfo_ = new TypeInfo(52236751, 1, "tellalix.protocol.game_gacha_pool_info");
	public static TypeInfo StaticTypeInfo()
	{
		return game_gacha_pool_infoTypeInfo_;
	}

	public TypeInfo RuntimeTypeInfo()
	{
		return StaticTypeInfo();
	}

	public IObjectBase NewInstance()
	{
		return new game_gacha_pool_info();
	}

	public IObjectBase Clone()
	{
		// The copy shares its game_card_ratio_info values with this object, because MergeFrom does
		// not clone them; the two lists, however, end up in fresh arrays.
		return new game_gacha_pool_info(this);
	}

	// fields
	private Dictionary<short, int> propTable_ = new Dictionary<short, int>();

	private Dictionary<short, string> textTable_ = new Dictionary<short, string>();

	/// <summary>
	/// Each value adds its own serialized size, so the size of the pool depends on the contents of
	/// every entry.
	/// </summary>
	private Dictionary<short, game_card_ratio_info> cardRatioTable_ = new Dictionary<short, game_card_ratio_info>();

	/// <summary>
	/// Both lists start empty rather than null, so the Length reads in Size and MergeFrom work on a
	/// new object.
	/// </summary>
	private short[] cardList_ = new short[]{};

	private short[] gradeList_ = new short[]{};

	// methods
	public void Clear()
	{
		propTable_.Clear();
		textTable_.Clear();
		cardRatioTable_.Clear();
		// Resizing to zero keeps the arrays non-null.
		Array.Resize(ref cardList_, 0);
		Array.Resize(ref gradeList_, 0);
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
		size += 2 * textTable_.Count;
		foreach (KeyValuePair<short, string> textTable_in_loop in textTable_)
		{
			size += Internal.SizeUnicodeString(textTable_in_loop.Value);
		}
		size += 4; // length
		size += 2 * cardRatioTable_.Count;
		foreach (KeyValuePair<short, game_card_ratio_info> cardRatioTable_in_loop in cardRatioTable_)
		{
			// Example: two ratio entries holding 3 pairs each take 4 + 6 + 12 = 22 bytes apiece.
			// With the 4-byte count and 2 bytes per key, this section comes to 4 + 4 + 44 = 52
			// bytes.
			size += Internal.Size(cardRatioTable_in_loop.Value);
		}
		size += 4; // length
		size += 2 * cardList_.Length;
		size += 4; // length
		size += 2 * gradeList_.Length;
		return size;
	}

	public void CopyFrom(IObjectBase from)
	{
		CopyFrom((game_gacha_pool_info)from);
	}

	public void CopyFrom(game_gacha_pool_info from)
	{
		if (from == this) return;
		Clear();
		MergeFrom(from);
	}

	public void MergeFrom(IObjectBase from)
	{
		MergeFrom((game_gacha_pool_info)from);
	}

	public void MergeFrom(game_gacha_pool_info from)
	{
		if (from == this) return;
		foreach (KeyValuePair<short, int> propTable_item in from.GetPropTable())
		{
			SetPropTable(propTable_item.Key, propTable_item.Value);
		}
		foreach (KeyValuePair<short, string> textTable_item in from.GetTextTable())
		{
			SetTextTable(textTable_item.Key, textTable_item.Value);
		}
		foreach (KeyValuePair<short, game_card_ratio_info> cardRatioTable_item in from.GetCardRatioTable())
		{
			// The ratio objects are stored as they come from the source, without Clone, so after a
			// merge both pools refer to the same game_card_ratio_info instances.
			SetCardRatioTable(cardRatioTable_item.Key, cardRatioTable_item.Value);
		}
		int cardList__index = cardList_.Length;
		Array.Resize(ref cardList_, cardList__index + from.cardList_.Length);
		// Lists are appended: merging cardList_ [7,8] into [5] gives [5,7,8].
		Array.Copy(from.cardList_, 0, cardList_, cardList__index, from.cardList_.Length);
		int gradeList__index = gradeList_.Length;
		Array.Resize(ref gradeList_, gradeList__index + from.gradeList_.Length);
		Array.Copy(from.gradeList_, 0, gradeList_, gradeList__index, from.gradeList_.Length);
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
		uint __textTable_count = (uint)textTable_.Count;
		if (!Internal.Serialize(writer, __textTable_count)) return false;
		foreach (KeyValuePair<short, string> textTable_item in textTable_)
		{
			if (!Internal.Serialize(writer, textTable_item.Key)) return false;
			if (!Internal.SerializeUnicodeString(writer, textTable_item.Value)) return false;
		}
		uint __cardRatioTable_count = (uint)cardRatioTable_.Count;
		if (!Internal.Serialize(writer, __cardRatioTable_count)) return false;
		foreach (KeyValuePair<short, game_card_ratio_info> cardRatioTable_item in cardRatioTable_)
		{
			if (!Internal.Serialize(writer, cardRatioTable_item.Key)) return false;
			if (!Internal.Serialize(writer, cardRatioTable_item.Value)) return false;
		}
		uint __cardList_count = (uint)cardList_.Length;
		if (!Internal.Serialize(writer, __cardList_count)) return false;
		for (uint cardList__index = 0u; cardList__index < __cardList_count; cardList__index++)
		{
			if (!Internal.Serialize(writer, cardList_[cardList__index])) return false;
		}
		uint __gradeList_count = (uint)gradeList_.Length;
		if (!Internal.Serialize(writer, __gradeList_count)) return false;
		for (uint gradeList__index = 0u; gradeList__index < __gradeList_count; gradeList__index++)
		{
			if (!Internal.Serialize(writer, gradeList_[gradeList__index])) return false;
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
		uint __textTable_count = 0u;
		if (!Internal.Deserialize(reader, out __textTable_count)) return false;
		for (uint __textTable_i = 0u; __textTable_i < __textTable_count; __textTable_i++)
		{
			short textTable_key = 0;
			if (!Internal.Deserialize(reader, out textTable_key)) return false;
			string textTable_value = "";
			if (!Internal.DeserializeUnicodeString(reader, out textTable_value)) return false;
			SetTextTable(textTable_key, textTable_value);
		}
		uint __cardRatioTable_count = 0u;
		if (!Internal.Deserialize(reader, out __cardRatioTable_count)) return false;
		for (uint __cardRatioTable_i = 0u; __cardRatioTable_i < __cardRatioTable_count; __cardRatioTable_i++)
		{
			short cardRatioTable_key = 0;
			if (!Internal.Deserialize(reader, out cardRatioTable_key)) return false;
			// A fresh game_card_ratio_info is created for each entry, so deserialized entries
			// share no objects; a repeated key replaces the earlier object.
			game_card_ratio_info cardRatioTable_value = new game_card_ratio_info();
			if (!Internal.Deserialize(reader, cardRatioTable_value)) return false;
			SetCardRatioTable(cardRatioTable_key, cardRatioTable_value);
		}
		uint __cardList_count = 0u;
		if (!Internal.Deserialize(reader, out __cardList_count)) return false;
		// The lists are built aside and assigned only after all their items are read, so a failure
		// inside a list leaves that field unchanged. The three tables, by contrast, keep any
		// entries already read.
		List<short> cardList__items = new List<short>();
		for (uint cardList__index = 0u; cardList__index < __cardList_count; cardList__index++)
		{
			short cardList__item = 0;
			if (!Internal.Deserialize(reader, out cardList__item)) return false;
			cardList__items.Add(cardList__item);
		}
		// Unlike the tables, which are merged into, each list is replaced by what was read.
		cardList_ = cardList__items.ToArray();
		uint __gradeList_count = 0u;
		if (!Internal.Deserialize(reader, out __gradeList_count)) return false;
		List<short> gradeList__items = new List<short>();
		for (uint gradeList__index = 0u; gradeList__index < __gradeList_count; gradeList__index++)
		{
			short gradeList__item = 0;
			if (!Internal.Deserialize(reader, out gradeList__item)) return false;
			gradeList__items.Add(gradeList__item);
		}
		gradeList_ = gradeList__items.ToArray();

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
		// A missing key returns 0, which looks the same as a stored 0; the out overload reports
		// whether the key is present.
		propTable_.TryGetValue(key, out value);
		return value;
	}

	public void SetPropTable(short key, int value)
	{
		propTable_[key] = value;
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
		// TryGetValue leaves null on a miss; resetting it gives an empty string instead.
		if (!textTable_.TryGetValue(key, out value)) value = string.Empty;
		return value;
	}

	public void SetTextTable(short key, string value)
	{
		textTable_[key] = value;
	}

	public Dictionary<short, game_card_ratio_info> GetCardRatioTable()
	{
		// Returns the live dictionary, so entries added or removed through it change this pool
		// directly.
		return cardRatioTable_;
	}

	public bool GetCardRatioTable(short key, out game_card_ratio_info value)
	{
		// On a miss, value is null and the result is false.
		return cardRatioTable_.TryGetValue(key, out value);
	}

	public void SetCardRatioTable(short key, game_card_ratio_info value)
	{
		cardRatioTable_[key] = value;
	}

	public short[] GetCardList()
	{
		return cardList_;
	}

	public short GetCardList(int index)
	{
		// An index outside 0..Length-1 throws IndexOutOfRangeException.
		return cardList_[index];
	}

	public void SetCardList(int index, short value)
	{
		cardList_[index] = value;
	}

	public void SetCardList(short[] value)
	{
		// Keeps the caller's array itself, so later writes to that array show in this pool. Null
		// would make the Length reads in Size, MergeFrom and Serialize throw.
		cardList_ = value;
	}

	public void AddCardList(short value)
	{
		// Grows the array by one on each call and copies all existing items every time.
		Array.Resize(ref cardList_, cardList_.Length + 1);
		cardList_[cardList_.Length - 1] = value;
	}

	public short[] GetGradeList()
	{
		return gradeList_;
	}

	public short GetGradeList(int index)
	{
		return gradeList_[index];
	}

	public void SetGradeList(int index, short value)
	{
		gradeList_[index] = value;
	}

	public void SetGradeList(short[] value)
	{
		// The same sharing and null rules as SetCardList apply.
		gradeList_ = value;
	}

	public void AddGradeList(short value)
	{
		Array.Resize(ref gradeList_, gradeList_.Length + 1);
		gradeList_[gradeList_.Length - 1] = value;
	}
}
}
