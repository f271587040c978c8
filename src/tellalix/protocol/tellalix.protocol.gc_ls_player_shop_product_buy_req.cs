/*
 * Holds a message made of a player_request_info, a player_money_info and a table of short keys
 * mapped to strings, and turns it to and from bytes through SpringCat.NET.Wave.Internal. On the
 * wire the two nested objects come first, then a uint entry count, then each key followed by its
 * UTF-8 string, and Size counts those same bytes. MergeFrom adds or overwrites table entries
 * without removing any, so CopyFrom clears first to get an exact copy.
 */
namespace tellalix.protocol
{
	public class gc_ls_player_shop_product_buy_req : SpringCat.NET.Wave.IObjectBase
	{
		private player_request_info requestInfo_ = new player_request_info();
		private player_money_info moneyInfo_ = new player_money_info();
		/// <summary>
		/// Key-to-text table; SetTextTable replaces the value for a repeated key, so each key holds
		/// one string.
		/// </summary>
		private System.Collections.Generic.Dictionary<short, string> textTable_ = new System.Collections.Generic.Dictionary<short, string>();

		public gc_ls_player_shop_product_buy_req() {}
		public gc_ls_player_shop_product_buy_req(gc_ls_player_shop_product_buy_req from)
		{
			MergeFrom(from);
		}

		private static SpringCat.NET.Wave.TypeInfo gc_ls_player_shop_product_buy_reqTypeInfo_ = new SpringCat.NET.Wave.TypeInfo(24710529, 1, "tellalix.protocol.gc_ls_player_shop_product_buy_req");
		public static SpringCat.NET.Wave.TypeInfo StaticTypeInfo()
		{
			return gc_ls_player_shop_product_buy_reqTypeInfo_;
		}
		public SpringCat.NET.Wave.TypeInfo RuntimeTypeInfo()
		{
			return StaticTypeInfo();
		}
		public SpringCat.NET.Wave.IObjectBase NewInstance()
		{
			return new gc_ls_player_shop_product_buy_req();
		}
		public SpringCat.NET.Wave.IObjectBase Clone()
		{
			return new gc_ls_player_shop_product_buy_req(this);
		}

		/// <summary>
		/// Empties the table as well as clearing the nested objects, which CopyFrom relies on
		/// before merging.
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
		/// For a table with two entries: both nested sizes, plus 4 for the count, plus 2 * 2 = 4
		/// for the keys, plus the UTF-8 size of each of the two strings.
		/// </summary>
		public int Size()
		{
			int size=0;
			size += SpringCat.NET.Wave.Internal.Size(requestInfo_);
			size += SpringCat.NET.Wave.Internal.Size(moneyInfo_);
			// Four bytes for the uint entry count that Serialize writes before the entries.
			size += 4;
			// Each short key takes two bytes.
			size += 2 * textTable_.Count;
			foreach (System.Collections.Generic.KeyValuePair<short, string> pair in textTable_)
			{
				size += SpringCat.NET.Wave.Internal.SizeUTF8String(pair.Value);
			}

			return size;
		}

		public void CopyFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			CopyFrom((gc_ls_player_shop_product_buy_req)from);
		}
		public void CopyFrom(gc_ls_player_shop_product_buy_req from)
		{
			if(from == this) {
				return;
			}

			Clear();
			MergeFrom(from);
		}

		public void MergeFrom(SpringCat.NET.Wave.IObjectBase from)
		{
			MergeFrom((gc_ls_player_shop_product_buy_req)from);
		}
		/// <summary>
		/// Unlike the plain fields, the table is merged entry by entry: keys only in this object
		/// stay, and keys in both take from's value.
		/// </summary>
		public void MergeFrom(gc_ls_player_shop_product_buy_req from)
		{
			if(from == this) {
				return;
			}

			SetRequestInfo(from.GetRequestInfo());
			SetMoneyInfo(from.GetMoneyInfo());

			foreach (System.Collections.Generic.KeyValuePair<short, string> pair in from.GetTextTable())
			{
				SetTextTable(pair.Key, pair.Value);
			}
		}

		public bool Serialize(System.IO.Stream stream)
		{
			System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(stream);

			if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, requestInfo_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, moneyInfo_))
			{
				return false;
			}

			// The int count is cast to uint, because that is how the length is written and read
			// back.
			uint textTableSize = (uint)textTable_.Count;
			if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, textTableSize))
			{
				return false;
			}

			// Entries follow the dictionary's enumeration order; order does not matter on reading
			// because each entry is stored by its key.
			foreach (System.Collections.Generic.KeyValuePair<short, string> pair in textTable_)
			{
				if (!SpringCat.NET.Wave.Internal.Serialize(binaryWriter, pair.Key))
				{
					return false;
				}

				if (!SpringCat.NET.Wave.Internal.SerializeUTF8String(binaryWriter, pair.Value))
				{
					return false;
				}
			}


			return true;
		}

		/// <summary>
		/// Does not empty the table first, so entries already present whose keys are not in the
		/// stream remain after reading.
		/// </summary>
		public bool Deserialize(System.IO.Stream stream)
		{
			System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(stream);

			if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, requestInfo_))
			{
				return false;
			}

			if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, moneyInfo_))
			{
				return false;
			}

			// The count read here bounds the loop; each pass must read one key and one string, or
			// the method returns false with the entries read so far already stored.
			uint textTableSize = 0;
			if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, out textTableSize))
			{
				return false;
			}

			for (uint i = 0; i < textTableSize; ++i)
			{
				short key;
				if (!SpringCat.NET.Wave.Internal.Deserialize(binaryReader, out key))
				{
					return false;
				}

				string value;
				if (!SpringCat.NET.Wave.Internal.DeserializeUTF8String(binaryReader, out value))
				{
					return false;
				}

				// If a key appears twice in the stream, the later value wins.
				SetTextTable(key, value);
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

		/// <summary>
		/// Returns the live dictionary, so changes made through it change this message.
		/// </summary>
		public System.Collections.Generic.Dictionary<short, string> GetTextTable()
		{
			return textTable_;
		}

		/// <summary>
		/// Returns false and sets value to null when the key is absent, as TryGetValue does.
		/// </summary>
		public bool GetTextTable(short key, out string value)
		{
			return textTable_.TryGetValue(key, out value);
		}

		/// <summary>
		/// Returns an empty string for a missing key instead of null.
		/// </summary>
		public string GetTextTable(short key)
		{
			string value = string.Empty;
			// TryGetValue sets value to null on a miss, overwriting the earlier initial value, so
			// it has to be assigned again here.
			if (!textTable_.TryGetValue(key, out value)) value = string.Empty;
			return value;
		}

		/// <summary>
		/// The indexer adds a new key or replaces the value of an existing one, so this never
		/// throws on duplicates.
		/// </summary>
		public void SetTextTable(short key, string value)
		{
			textTable_[key] = value;
		}
	}
}
